/*
 * Code-behind for the screen-share dialog. On load it fills the footer with resource text in which
 * Esc is shown in bold, and it shows a hint control while a saved setting allows it. When the
 * hint's popup closes, the hint is turned off and the setting is cleared and saved, so later loads
 * don't show it.
 */
using System.Windows;
using SeldaNix.AppUI.Properties;
using System.Windows.Controls;
using SeldaNix.AppUI.Utilities;

namespace SeldaNix.AppUI.Views
{
    public partial class ScreenShareDialog
    {
        private const string EscText = "Esc";
        
        public ScreenShareDialog()
        {
            Loaded += OnLoaded;

            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            FooterBlock.SetTextWithBoldSubstring(Properties.Resources.ContentShareOverlayWindow_FooterText, EscText);

            SelectWeatherPersonModeHintControl.IsActive = Settings.Default.SelectWeatherPersonModeAnimationEnabled;
            SelectWeatherPersonModeHintControl.OnPopupClosed += SelectWeatherPersonModeHintControl_OnPopupClosed;
        }

        private void SelectWeatherPersonModeHintControl_OnPopupClosed(object sender, System.EventArgs e)
        {
            SelectWeatherPersonModeHintControl.IsActive = false;
            Settings.Default.SelectWeatherPersonModeAnimationEnabled = false;
            Settings.Default.Save();
        }
    }
}
