/*
 * Code-behind for a WPF toolbar button whose command, label, colors, icon, visibility and UI
 * Automation properties come from a ToolBarElementSettings object. The constructor stores the
 * settings, and the Loaded handler applies them; UpdateSettings swaps in new settings and applies
 * them again. Hover colors are set by the mouse enter and leave handlers, and also on reapply when
 * the pointer is already over the control. A missing color falls back to its non-hover counterpart
 * or to a system brush.
 */
using SeldaNix.AppUI.DTOs.Collaboration;
using SeldaNix.AppUI.DTOs.ContentSharing;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;

namespace SeldaNix.AppUI.UserControls
{
    /// <summary>
    /// Interaction logic for ToolBarElement.xaml
    /// </summary>
    public partial class ToolBarElement : UserControl
    {
        private ToolBarElementSettings settings;

        public ToolBarElement(ToolBarElementSettings settings)
        {
            this.settings = settings;
            // Settings are applied on Loaded, not here, and WPF can raise Loaded again each time
            // the control is re-added to the visual tree.
            this.Loaded += ToolBarElement_Loaded;
            InitializeComponent();
        }

        /// <summary>
        /// With null settings or a null value, these resolve down a chain: hover background falls
        /// back to Background, then to SystemColors.ControlBrush.
        /// </summary>
        private Brush SettingsBackgroundColor => settings?.Background ?? SystemColors.ControlBrush;
        /// <summary>
        /// Creates a new transparent brush on each access when no border color is given.
        /// </summary>
        private Brush SettingsBorderColor => settings?.BorderColor ?? new SolidColorBrush(Colors.Transparent);
        private Brush SettingsTextColor => settings?.TextColor ?? SystemColors.ControlTextBrush;
        private Brush SettingsHoverBackgroundColor => settings?.HoverBackground ?? SettingsBackgroundColor;
        private Brush SettingsHoverBorderColor => settings?.HoverBorderColor ?? SettingsBorderColor;
        private Brush SettingsHoverTextColor => settings?.HoverTextColor ?? SettingsTextColor;

        private void ToolBarElement_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateSettingsInternal();
        }

        /// <summary>
        /// Update the settings based off some criteria.
        /// This currently supports the following:
        /// - Changing the command to execute
        /// - Changing the text displayed
        /// - Changing the background color
        /// - Changing the border color
        /// - Changing the text color
        /// </summary>
        public void UpdateSettings(ToolBarElementSettings newSettings)
        {
            settings = newSettings;
            UpdateSettingsInternal();
        }

        /// <summary>
        /// Dereferences settings directly, so it needs non-null settings, unlike the brush
        /// properties above.
        /// </summary>
        private void UpdateSettingsInternal()
        {
            // Assign command
            if (settings.Command != null)
            {
                ActionButton.IsEnabled = true;
                ActionButton.Command = settings.Command;
            }
            else
            {
                // A null command leaves the button disabled, and then the mouse enter handler
                // skips hover colors.
                ActionButton.IsEnabled = false;
            }

            // Lets a reapply while the pointer is already inside keep hover colors instead of
            // reverting until the next enter event.
            bool isHoveredAndEnabled = this.IsMouseOver && this.IsEnabled;

            Background = isHoveredAndEnabled ? SettingsHoverBackgroundColor : SettingsBackgroundColor;
            ActionButton.BorderBrush = isHoveredAndEnabled ? SettingsHoverBorderColor : SettingsBorderColor;
            ActionButton.Foreground = isHoveredAndEnabled ? SettingsHoverTextColor : SettingsTextColor;

            // Set text
            ActionTextBlock.Text = settings.Text ?? string.Empty;
            // Collapsed also frees the element's layout space.
            Visibility = settings.IsVisible ? Visibility.Visible : Visibility.Collapsed;

            // For example, Name "Share" gives the AutomationId "Action-Share".
            AutomationProperties.SetAutomationId(ActionButton, $"Action-{settings.Name}");
            AutomationProperties.SetName(ActionButton, settings.Text);


            // Set icon if necessary
            if (settings.IconName != null)
            {
                try
                {
                    // Looks up IconName only in the first merged dictionary whose Source contains
                    // "Icons.xaml"; if there is none, Content becomes null.
                    var icon = this.Resources.MergedDictionaries
                        .FirstOrDefault(x => x.Source.ToString().Contains("Icons.xaml"))?
                        [settings.IconName];
                    
                    ActionIcon.Content = icon;
                }
                catch (Exception) { }

                // Gives a 5-unit left margin when an icon is named and zero otherwise, even if the
                // lookup failed.
                ActionIcon.Margin = new Thickness(5, 0, 0, 0);
            }
            else
            {
                ActionIcon.Margin = new Thickness(0, 0, 0, 0);
            }
        }

        private void ActionButton_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Only an enabled button shows hover colors.
            if (ActionButton.IsEnabled)
            {
                Background = SettingsHoverBackgroundColor;
                ActionButton.BorderBrush = SettingsHoverBorderColor;
                ActionButton.Foreground = SettingsHoverTextColor;
            }
        }

        private void ActionButton_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Restores normal colors unconditionally, so leaving a disabled button is harmless.
            Background = SettingsBackgroundColor;
            ActionButton.BorderBrush = SettingsBorderColor;
            ActionButton.Foreground = SettingsTextColor;
        }
    }
}
