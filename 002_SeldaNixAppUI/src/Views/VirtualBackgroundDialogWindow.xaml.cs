using System.Windows;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// Asks the user whether to install the video effects library of the weather person mode:
    /// <see cref="Window.DialogResult"/> is true to install, false to cancel.
    /// </summary>
    public partial class VirtualBackgroundDialogWindow : Window
    {
        public VirtualBackgroundDialogWindow()
        {
            InitializeComponent();
        }

        private void InstallClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
