using System.Windows;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// Interaction logic for InstallingAudioDriverWindow.xaml
    /// </summary>
    public partial class InstallingAudioDriverWindow
    {
        /// <summary>
        /// Static variable for IsDriverInstallFinished
        /// </summary>
        public static readonly DependencyProperty IsDriverInstallFinishedProperty =
            DependencyProperty.Register(nameof(IsDriverInstallFinished), typeof(bool), typeof(InstallingAudioDriverWindow));

        /// <summary>
        /// Default constructor
        /// </summary>
        public InstallingAudioDriverWindow()
        {
            // The install-finished flag is a dependency property, so the XAML can bind or trigger
            // on it as it changes.
            InitializeComponent();
        }

        /// <summary>
        /// Get or sets the driver is finished or not.
        /// </summary>
        public bool IsDriverInstallFinished
        {
            get { return (bool)GetValue(IsDriverInstallFinishedProperty); }
            // Writes go through SetValue, so bound elements update without any extra notification
            // code.
            set { SetValue(IsDriverInstallFinishedProperty, value); }
        }
    }
}
