using System.Windows;
using SeldaNix.AppUI.DTOs.Collaboration;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// Interaction logic for AudioShareDriverDialogWindow.xaml
    /// </summary>
    public partial class AudioShareDriverDialogWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Window"/> class.
        /// </summary>
        public AudioShareDriverDialogWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// initializes a new instance of the <see cref="Window"/> class with extra parameter displayInstallTExt
        /// </summary>
        /// <param name="displayInstallText"></param>
        public AudioShareDriverDialogWindow(bool displayInstallText)
        {
            // Set before InitializeComponent so bindings to DisplayInstallText read the value
            // passed in, because this get-only property raises no change notification.
            this.DisplayInstallText = displayInstallText;
            InitializeComponent();
        }

        private void RemindMeLaterClick(object sender, RoutedEventArgs e)
        {
            // Hides Window.DialogResult with the app's own result type. Callers must read this
            // property on the window, not the bool? returned by ShowDialog.
            this.DialogResult = DialogResult.RemindMeLater;
            this.Close();
        }

        private void InstallNowClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = DialogResult.InstallNow;
            this.Close();
        }

        /// <summary>
        /// Gets a value indicating whether true/false
        /// </summary>
        public bool DisplayInstallText { get; }


        /// <summary>
        /// Gets or sets the Dialog result property
        /// </summary>
        public new DialogResult DialogResult { get; private set; }
    }
}
