using System.Windows;
using SeldaNix.AppUI.DTOs.Collaboration;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// Interaction logic for ErrorDialogWindow.xaml
    /// </summary>
    public partial class ErrorDialogWindow : Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Window"/> class.
        /// </summary>
        /// <param name="showErrorCase2">showErrorCase2</param>
        public ErrorDialogWindow(bool showErrorCase2)
        {
            // Assigned before InitializeComponent because the property is get-only and raises no
            // change notification, so bindings must see its final value on first load.
            ShowErrorCase2 = showErrorCase2;
            InitializeComponent();
        }

        private void Continue(object sender, RoutedEventArgs e)
        {
            // Sets the app's own result, then closes. Window.DialogResult is never set, so
            // ShowDialog does not report this choice.
            this.DialogResult = DialogResult.Continue;
            this.Close();
        }

        private void TryAgain(object sender, RoutedEventArgs e)
        {
            this.DialogResult = DialogResult.TryAgain;
            this.Close();
        }

        /// <summary>
        /// Gets a value indicating whether<see cref="ShowErrorCase2"/> true/false
        /// </summary>
        public bool ShowErrorCase2 { get; }

        /// <summary>
        /// Gets or sets the Dialog result property
        /// </summary>
        public new DialogResult DialogResult { get; private set; }
    }
}
