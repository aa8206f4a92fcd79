using System.Windows;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// Asks the user to consent before the TeleHealth window is shared: OK gives true, Cancel or
    /// closing gives false.
    /// </summary>
    public partial class ConfirmationDialog : Window
    {
        public ConfirmationDialog()
        {
            InitializeComponent();
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
