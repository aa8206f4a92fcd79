using System.Windows;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// Shows the progress of the video effects library installation, then that it has finished.
    /// </summary>
    public partial class InstallingVirtualBackgroundWindow : Window
    {
        public static readonly DependencyProperty IsDriverInstallFinishedProperty =
            DependencyProperty.Register(nameof(IsDriverInstallFinished), typeof(bool), typeof(InstallingVirtualBackgroundWindow));

        public InstallingVirtualBackgroundWindow()
        {
            InitializeComponent();
        }

        public bool IsDriverInstallFinished
        {
            get { return (bool)GetValue(IsDriverInstallFinishedProperty); }
            set { SetValue(IsDriverInstallFinishedProperty, value); }
        }
    }
}
