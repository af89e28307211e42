/*
 * Exercises Translator.QueryAboutChangingSystemLocale under WinForms by counting the
 * MessageBoxWithCheckbox dialogs it raises and answering each one with Cancel. The constructor
 * sets LANG to en_US.UTF-8 and clears the saved answer. Dispose clears it again, so an answer
 * ticked as remembered in one test cannot suppress a dialog in the next.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SapsCommonResources;
using Xunit;

namespace SapsCommonResources.Tests
{
    // Runs under Xvfb. No test answers OK: OK starts Windows' control panel and ends the process.
    public class SystemLocaleDialogTests : IDisposable
    {
        public SystemLocaleDialogTests()
        {
            // LC_ALL is emptied so that LANG is the locale setting the query sees.
            Environment.SetEnvironmentVariable("LC_ALL", "");
            Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
            Translator.ClearQueryAboutChangingSystemLocaleMessageSaved();
        }

        public void Dispose()
        {
            Translator.ClearQueryAboutChangingSystemLocaleMessageSaved();
        }

        [Fact]
        public void AsksWhenTheChosenLanguageNeedsAnotherSystemLocale()
        {
            bool answer;
            // With an English locale, "ja" raises exactly one dialog, and Cancel makes the query
            // return false.
            Assert.Equal(1, CancelDialogs(false, () => Translator.QueryAboutChangingSystemLocale("ja"), out answer));
            Assert.False(answer);

            // The test expects no dialog for "de" while LANG is still en_US.
            Assert.Equal(0, CancelDialogs(false, () => Translator.QueryAboutChangingSystemLocale("de"), out answer));
            // The query rereads LANG on every call, so changing it here affects the next call.
            Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
            Assert.Equal(0, CancelDialogs(false, () => Translator.QueryAboutChangingSystemLocale("ru"), out answer));
            Assert.False(answer);
        }

        [Fact]
        public void RemembersTheAnswerUntilCleared()
        {
            bool answer;
            // The checkbox is ticked before Cancel, so the "zh" answer is saved and the later "ko"
            // query returns false without asking.
            Assert.Equal(1, CancelDialogs(true, () => Translator.QueryAboutChangingSystemLocale("zh"), out answer));
            Assert.False(answer);
            Assert.Equal(0, CancelDialogs(false, () => Translator.QueryAboutChangingSystemLocale("ko"), out answer));
            Assert.False(answer);

            // Once the saved answer is cleared, "ko" raises its dialog again.
            Translator.ClearQueryAboutChangingSystemLocaleMessageSaved();
            Assert.Equal(1, CancelDialogs(false, () => Translator.QueryAboutChangingSystemLocale("ko"), out answer));
        }

        // Answers Cancel to every dialog shown while query runs, ticking its checkbox where asked; returns how many were shown.
        private static int CancelDialogs(bool remember, Func<bool> query, out bool answer)
        {
            int shown = 0;
            // A WinForms Timer ticks on the UI thread, and the modal dialog's message loop keeps
            // it ticking while query blocks, so no second thread is needed.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // ToList takes a copy before DialogResult is set, because closing a form
                    // changes OpenForms during enumeration.
                    foreach (MessageBoxWithCheckbox box in Application.OpenForms.OfType<MessageBoxWithCheckbox>().Where(f => f.Visible).ToList())
                    {
                        shown++;
                        // Single throws unless the dialog has exactly one checkbox.
                        box.Controls.OfType<CheckBox>().Single().Checked = remember;
                        box.DialogResult = DialogResult.Cancel;
                    }
                };
                timer.Start();
                answer = query();
            }
            return shown;
        }
    }
}
