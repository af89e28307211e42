/*
 * Shows a modal OK/Cancel dialog whose answer can be remembered per name in the current user's
 * registry, so later calls return that answer without showing anything. Callers build it with an
 * owner and a name, fill its texts and icon with set, then call showMeModal; clearAllRegKeys
 * forgets every remembered answer at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SapsCommonResources
{
    /// <summary>
    /// A message box with OK, Cancel and a checkbox that remembers the answer under a name
    /// (HKEY_CURRENT_USER\Software\Zalrevel\MessageBoxWithCheckbox, one value per name).
    /// </summary>
    public class MessageBoxWithCheckbox : Form
    {
        /// <summary>
        /// All instances share this subkey of HKEY_CURRENT_USER. Each remembered answer is one
        /// string value in it, named by the constructor's name, so dialogs built with the same name
        /// share one answer.
        /// </summary>
        private const string RegistryPath = @"Software\Zalrevel\MessageBoxWithCheckbox";

        private Form parent;
        private string name;
        private PictureBox iconBox = new PictureBox();
        private Label textLabel = new Label();
        private CheckBox rememberCheckBox = new CheckBox();
        private Button okButton = new Button();
        private Button cancelButton = new Button();

        public MessageBoxWithCheckbox(Form parent, string name)
        {
            this.parent = parent;
            this.name = name;

            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = parent == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
            this.ClientSize = new Size(420, 170);

            this.iconBox.SetBounds(12, 12, 32, 32);
            this.textLabel.SetBounds(56, 12, 352, 80);
            this.rememberCheckBox.SetBounds(56, 96, 352, 24);
            this.okButton.SetBounds(108, 130, 146, 28);
            // Cancel ends at 262 + 146 = 408, like the label (56 + 352), which leaves the same
            // 12-pixel right margin in the 420-wide client area.
            this.cancelButton.SetBounds(262, 130, 146, 28);
            this.okButton.DialogResult = DialogResult.OK;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.okButton;
            // Enter clicks OK and Escape clicks Cancel, and each button's DialogResult then closes
            // the modal dialog with that result.
            this.CancelButton = this.cancelButton;

            this.Controls.AddRange(new Control[] { this.iconBox, this.textLabel, this.rememberCheckBox, this.okButton, this.cancelButton });
        }

        public void set(string title, string text, string okText, string cancelText, string checkboxText, Icon icon)
        {
            this.Text = title;
            this.textLabel.Text = text;
            this.okButton.Text = okText;
            this.cancelButton.Text = cancelText;
            this.rememberCheckBox.Text = checkboxText;
            this.iconBox.Image = icon.ToBitmap();
        }

        public DialogResult showMeModal()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath))
            {
                object savedAnswer = key == null ? null : key.GetValue(this.name);
                if (savedAnswer != null)
                {
                    // The value was saved as the result's name, such as "OK", which Enum.Parse
                    // turns back into the enum, so the dialog is never shown.
                    return (DialogResult)Enum.Parse(typeof(DialogResult), savedAnswer.ToString());
                }
            }

            DialogResult result = this.ShowDialog(this.parent);
            // The box is read after the dialog has closed, and only a checked box stores the
            // answer.
            if (this.rememberCheckBox.Checked)
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
                {
                    key.SetValue(this.name, result.ToString());
                }
            }
            return result;
        }

        public static void clearAllRegKeys()
        {
            // Passing false makes this do nothing when no answer has ever been stored.
            Registry.CurrentUser.DeleteSubKeyTree(RegistryPath, false);
        }
    }
}
