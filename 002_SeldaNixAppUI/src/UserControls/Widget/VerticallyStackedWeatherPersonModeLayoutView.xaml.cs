/*
 * Code-behind for a layout view that shows a first-time tooltip until the user closes it, then
 * stores that choice in the application's user settings so it stays off.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace SeldaNix.AppUI.UserControls.Widget
{
    /// <summary>
    /// Interaction logic for VerticallyStackedWeatherPersonModeLayoutView.xaml
    /// </summary>
    public partial class VerticallyStackedWeatherPersonModeLayoutView : UserControl
    {
        public VerticallyStackedWeatherPersonModeLayoutView()
        {
            InitializeComponent();
            this.Loaded += OnLoaded;
            this.Unloaded += OnUnloaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The persisted flag decides whether the tooltip starts active.
            FirstTimeUserToolTip.IsActive = Properties.Settings.Default.FirstTimeUserToolTipAnimationEnabled;
            // Subscribed on each load and removed on unload, so repeated load cycles don't stack
            // handlers.
            FirstTimeUserToolTip.OnPopupClosed += OnFirstTimeUserToolTipOnPopupClosed;
        }

        private void OnFirstTimeUserToolTipOnPopupClosed(object sender, EventArgs e)
        {
            FirstTimeUserToolTip.IsActive = false;
            Properties.Settings.Default.FirstTimeUserToolTipAnimationEnabled = false;
            // Save writes the setting to storage so it survives restarts.
            Properties.Settings.Default.Save(); 
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            FirstTimeUserToolTip.OnPopupClosed -= OnFirstTimeUserToolTipOnPopupClosed;
        } 
    }
}
