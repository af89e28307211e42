/*
 * Shows an about window for a program. ShowWindow builds the view, gives it a fresh AboutViewModel
 * as its DataContext, and copies in the legal link and hidden title and text only when they are
 * not null, so the view model keeps its own values otherwise. The view closes itself when the view
 * model raises RequestClose; pressing Escape runs RequestCloseCommand, which reaches that same
 * handler. Mouse presses on plain layout or text elements drag the window, and a press on the text
 * block shows the hidden text when both hidden strings are set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SapsCommonResources
{
    public partial class AboutView : Window
    {
        /// <summary>
        /// Backing store for the view's own ProgramName, which is separate from the view model's
        /// ProgramName; ShowWindow never sets it.
        /// </summary>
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
            var view = new AboutView();
            var viewModel = new AboutViewModel(programName);
            view.DataContext = viewModel;
            if (legalLink != null)
            {
                viewModel.LegalLink = legalLink;
            }
            if (hiddenTitle != null)
            {
                viewModel.HiddenTitle = hiddenTitle;
            }
            if (hiddenText != null)
            {
                viewModel.HiddenText = hiddenText;
            }
            // The subscription links the view model's close request to this particular window, so
            // running the command closes the view that ShowWindow created.
            viewModel.RequestClose += () => { view.Close(); };
            view.Show();
        }

        private void StartDragMove(object sender, MouseButtonEventArgs e)
        {
            var target = e.MouseDevice.Target;
            // Only presses that land on a Border, Grid or TextBlock start a drag, so presses on
            // other elements are not turned into window moves.
            if (target is Border || target is Grid || target is TextBlock)
            {
                DragMove();
            }
        }

        private void TextBlock_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var context = DataContext as AboutViewModel;

            // Both strings must be set; if only one of them is given to ShowWindow, clicking does
            // nothing.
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
