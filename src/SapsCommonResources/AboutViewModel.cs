using System;
using System.Windows;
using System.Windows.Input;
using System.Diagnostics;
using System.ComponentModel;
using System.Resources;

namespace SapsCommonResources
{
    class AboutViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Minimal ICommand wrapper: CanExecute returns true for every parameter and
        /// CanExecuteChanged is never raised, so bound controls stay enabled.
        /// </summary>
        private class DelegateCommand : ICommand
        {
            Action<object> executeAction;

            public event EventHandler CanExecuteChanged;

            public DelegateCommand(Action<object> executeAction)
            {
                this.executeAction = executeAction;
            }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                executeAction(parameter);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private string legalLink;
        private string programName;
        private string hiddenTitle;
        private string hiddenText;

        public string WindowTitle
        {
            get
            {
                return AssemblyInfo.GetAssemblyInfo(AssemblyInfoEnum.ProgramName);
            }
        }

        public AboutViewModel(string programName)
        {
            this.programName = programName;
        }

        /// <summary>
        /// Derived from legalLink alone: null or "" gives Collapsed, and any other text gives
        /// Visible.
        /// </summary>
        public Visibility IsLegalLinkVisible
        {
            get
            {
                if (!string.IsNullOrEmpty(this.legalLink)) {return Visibility.Visible;}
                return Visibility.Collapsed;
            }
        }

        public string LegalLink
        {
            get
            {
                return this.legalLink;
            }

            set
            {
                // An unchanged value returns early and raises no PropertyChanged events.
                if (this.legalLink == value) return;

                this.legalLink = value;
                this.NotifyPropertyChanged("LegalLink");
                // IsLegalLinkVisible has no setter of its own, so this notification is the only
                // way a binding learns that its value changed.
                this.NotifyPropertyChanged("IsLegalLinkVisible");
            }
        }

        public string ProgramName
        {
            get
            {
                return programName;
            }

            // Unlike the other setters, this one raises PropertyChanged even when the value is the
            // same.
            set
            {
                programName = value;
                NotifyPropertyChanged("ProgramName");
            }
        }

        public string HiddenTitle
        {
            get
            {
                return hiddenTitle;
            }
            set
            {
                if (this.hiddenTitle == value) return;

                this.hiddenTitle = value;
                this.NotifyPropertyChanged("HiddenTitle");
                this.NotifyPropertyChanged("IsHiddenTitleVisible");
            }
        }

        public string HiddenText
        {
            get
            {
                return hiddenText;
            }
            set
            {
                if (this.hiddenText == value) return;

                this.hiddenText = value;
                this.NotifyPropertyChanged("HiddenText");
                this.NotifyPropertyChanged("IsHiddenTextVisible");
            }
        }

        public string Title
        {
            get
            {
                return AssemblyInfo.GetAssemblyInfo(AssemblyInfoEnum.ProgramName);
            }
        }

        public string Version
        {
            get
            {
                return AssemblyInfo.GetAssemblyInfo(AssemblyInfoEnum.Version);
            }
        }

        public string Description
        {
            get
            {
                return Translator.gettextTranslate(AssemblyInfo.GetAssemblyInfo(AssemblyInfoEnum.Description));
            }
        }

        public string Copyright
        {
            get
            {
                return GUITranslations.CopyrightNotice;
            }
        }

        public event Action RequestClose;

        public ICommand RequestCloseCommand
        {
            get
            {
                // When nothing is subscribed to RequestClose, running the command does nothing and
                // throws nothing.
                return new DelegateCommand((o) => { if (RequestClose != null) RequestClose(); });
            }
        }

        private void OpenLegalLink()
        {
            if (LegalLink != null)
            {
                // Every ".html" in the link gets the two-letter locale put in front of it; for
                // example, "terms.html" with Locale "de" becomes "terms.de.html".
                var localizedLink = LegalLink.Replace(".html", "." + Translator.Locale + ".html");
                // If starting the localized link throws, the plain link is tried instead; an
                // exception from that second attempt is not caught here.
                try
                {
                    Process.Start(localizedLink);
                }
                catch
                {
                    Process.Start(LegalLink);
                }
            }
        }

        public ICommand LegalLinkCommand
        {
            get
            {
                return new DelegateCommand((o) => { this.OpenLegalLink(); });
            }
        }
    }
}
