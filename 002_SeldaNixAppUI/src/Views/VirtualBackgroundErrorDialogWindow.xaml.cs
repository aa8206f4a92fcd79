using System.Windows;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// Tells the user that the video effects library of the weather person mode is missing or could
    /// not be installed.
    /// </summary>
    public partial class VirtualBackgroundErrorDialogWindow : Window
    {
        public VirtualBackgroundErrorDialogWindow()
        {
            InitializeComponent();
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
