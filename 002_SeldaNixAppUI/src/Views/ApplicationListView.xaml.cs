/*
 * Sets up the content-sharing application list when it loads: it rounds the border, fills the
 * footer text, and starts the pulse hints for audio, video and weather-person mode from saved
 * settings. Dismissing a hint switches it off and saves that choice, so the hint stays off on
 * later loads. Keyboard handlers let Return or Space run a list item's button command. They also
 * show a popup when the video-clip link gets focus while it has no command.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.AppUI.Properties;
using SeldaNix.AppUI.UserControls;
using SeldaNix.MediaClient.Utilities;
using SeldaNix.AppUI.ViewModels.ContentSharing;
using SeldaNix.AppUI.Utilities;
using System;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// Interaction logic for ApplicationListView.xaml
    /// </summary>
    public partial class ApplicationListView
    {
        /// <summary>
        /// Passed with the footer resource text to SetTextWithBoldSubstring, so the footer can
        /// single out the Esc key.
        /// </summary>
        private const string EscText = "Esc"; 
        /// <summary>
        /// Ctor this will be used for DataTemplate as it does not have any parameter.
        /// </summary>
        public ApplicationListView()
        {
            InitializeComponent();
            this.Loaded += ApplicationListView_Loaded;
        }

        /// <summary>
        /// Ctor used to set the view model on data context.
        /// </summary>
        /// <param name="viewModel">ApplicationListViewModel</param>
        public ApplicationListView(ApplicationListViewModel viewModel)
        {
            // Setting DataContext before InitializeComponent means bindings declared in XAML
            // resolve against this view model from the start.
            DataContext = viewModel;
            InitializeComponent();
            this.Loaded += ApplicationListView_Loaded;
        }

        private void ApplicationListView_Loaded(object sender, RoutedEventArgs e)
        {
            // The radius comes from a resource and is applied to all four corners of the named
            // Border.
            double cornerRaduis = (double)FindResource("ContentShare.BorderRaduis");
            this.Border.CornerRadius = new CornerRadius(cornerRaduis);

            FooterBlock.SetTextWithBoldSubstring(Properties.Resources.ContentShareOverlayWindow_FooterText, EscText);

            // Each hint pulses only while its saved flag is still true, which stays so until the
            // user closes that hint's popup once.
            ShareAudioHintControl.IsActive = Settings.Default.ShareAudioPulseAnimationEnabled;
            ShareVideoHintControl.IsActive = Settings.Default.ShareVideoPulseAnimationEnabled;
            SelectWeatherPersonModeHintControl.IsActive = Settings.Default.SelectWeatherPersonModeAnimationEnabled;

            // Each popup-closed handler below turns its hint off and saves the cleared flag right
            // away.
            ShareAudioHintControl.OnPopupClosed += ShareAudioHintControl_OnPopupClosed;
            ShareVideoHintControl.OnPopupClosed += ShareVideoHintControl_OnPopupClosed;
            SelectWeatherPersonModeHintControl.OnPopupClosed += SelectWeatherPersonModeHintControl_OnPopupClosed;

            ShareVideoClipLink.LostKeyboardFocus += ShareVideoClipLink_LostKeyboardFocus;
            ShareVideoClipLink.GotKeyboardFocus += ShareVideoClipLink_GotKeyboardFocus;
            ShareThisScreenButton.MouseEnter += OnShareThisScreenButtonMouseEnter;
            // Gives this button keyboard focus when the view loads.
            ShareThisScreenButton.Focus();
        }

        private void SelectWeatherPersonModeHintControl_OnPopupClosed(object sender, EventArgs e)
        {
            SelectWeatherPersonModeHintControl.IsActive = false;
            Settings.Default.SelectWeatherPersonModeAnimationEnabled = false;
            Settings.Default.Save();
        }

        /// <summary>
        /// Replaces the button's style with the application-level "SelectScreenButtonStyle.Primary"
        /// resource on the first mouse hover; nothing here restores the earlier style.
        /// </summary>
        private void OnShareThisScreenButtonMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ShareThisScreenButton.Style = (Style)System.Windows.Application.Current.TryFindResource("SelectScreenButtonStyle.Primary");
        }

        private void ShareAudioHintControl_OnPopupClosed(object sender, EventArgs e)
        {
            ShareAudioHintControl.IsActive = false;
            Settings.Default.ShareAudioPulseAnimationEnabled = false;
            Settings.Default.Save();
        }

        private void ShareVideoHintControl_OnPopupClosed(object sender, EventArgs e)
        {
            ShareVideoHintControl.IsActive = false;
            Settings.Default.ShareVideoPulseAnimationEnabled = false;
            Settings.Default.Save();
        }

        /// <summary>
        /// A link with no Command has no action, so focusing it opens DisabledLinkButtonPopup
        /// instead.
        /// </summary>
        private void ShareVideoClipLink_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (ShareVideoClipLink.Command == null)
            {
                DisabledLinkButtonPopup.IsOpen = true;
            }
        }

        /// <summary>
        /// Closes that popup when focus leaves, but only if the Command is still null at that
        /// moment.
        /// </summary>
        private void ShareVideoClipLink_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (ShareVideoClipLink.Command == null)
            {
                DisabledLinkButtonPopup.IsOpen = false;
            }
        }

        /// <summary>
        /// Any key other than Return or Space is ignored.
        /// </summary>
        private void ApplicationListItem_OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return && e.Key != Key.Space)
            {
                return;
            }

            if (sender is ListBoxItem listBoxItem)
            {
                // Uses the Button that FindChild returns from the item's visual tree; if there is
                // no button or it has no Command, the null checks make this do nothing.
                var button = VisualTreeUtilities.FindChild<Button>(listBoxItem);
                button?.Command?.Execute(button.CommandParameter);
            }
        }
    }
}
