using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SapsCommonResources
{
    public partial class AboutView : Window
    {
        private string programName;

        public AboutView()
        {
            InitializeComponent();
        }

        public string ProgramName
        {
            get { return programName; }
            set { programName = value; }
        }

        public static void ShowWindow(string programName, string legalLink = null, string hiddenTitle = null, string hiddenText = null)
        {
            var v = new AboutView();
            var c = new AboutViewModel(programName);
            v.DataContext = c;
            if (legalLink != null)
            {
                c.LegalLink = legalLink;
            }
            if (hiddenTitle != null)
            {
                c.HiddenTitle = hiddenTitle;
            }
            if (hiddenText != null)
            {
                c.HiddenText = hiddenText;
            }
            c.RequestClose += () => { v.Close(); };
            v.Show();
        }

        private void StartDragMove(object sender, MouseButtonEventArgs e)
        {
            var des = e.MouseDevice.Target;
            if (des is Border || des is Grid || des is TextBlock)
            {
                DragMove();
            }
        }

        private void TextBlock_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var context = DataContext as AboutViewModel;

            if (context.HiddenText != null && context.HiddenTitle != null)
            {
                MessageBox.Show(context.HiddenText, context.HiddenTitle);
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                var context = DataContext as AboutViewModel;
                context.RequestCloseCommand.Execute(null);
            }

            base.OnPreviewKeyDown(e);
        }
    }
}
