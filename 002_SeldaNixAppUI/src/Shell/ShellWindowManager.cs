/*
 * Manages the main shell window, which must be a BlueWindow. It creates the branding manager and
 * the account, issue-report and what's-new command proxies for that window, and registers the help
 * command. Setters for the secure icon, title-bar text and title overlay are run through
 * ExecuteOnDispatcher. Two frozen theme brushes serve as the selectable backgrounds, and the menu
 * manager is built from the first item of the first Menu found in the visual tree.
 */
using SeldaNix.AppUI.Commands;
using SeldaNix.AppUI.Shell.Interfaces;
using SeldaNix.AppUI.Themes;
using SeldaNix.Common.UI.Controls;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.ApplicationCore.Managers;

using SeldaNix.Windows.Common.Utilities;
using SeldaNix.MediaClient.Utilities;

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SeldaNix.AppUI.Shell
{
    public class ShellWindowManager : WindowManager, IShellWindowManager
    {
        /// <summary>
        /// Resolved during field initialisation, before the constructor body runs, with black used
        /// when the theme resource is missing.
        /// </summary>
        private readonly Brush gradientBackground = ThemeResourceLocator.FindBrushResource("MainWindow.PrimaryBackgroundBrush", Colors.Black);
        private readonly Brush letterBoxBackground = ThemeResourceLocator.FindBrushResource("MainWindow.LetterboxBackgroundBrush", Colors.Black);

        public ShellWindowManager(Window window) : base(window)
        {
            // The base constructor has already run with the window by the time this type check
            // throws.
            var blueWindow = window as BlueWindow ?? 
                throw new ArgumentException("Window is not of expected type. Expected BlueWindow", nameof(window));

            // Frozen brushes are immutable and can be shared across threads.
            gradientBackground.Freeze();
            letterBoxBackground.Freeze();

            // The branding manager subscribes to the window's Loaded event, so stored branding is
            // applied once the window loads.
            BrandingManager = new BrandingManager(window);
            OpenAccountProfileCommand = new OpenAccountProfileCommandProxy(blueWindow);
            ReportAnIssueCommand = new ReportAnIssueCommandProxy(blueWindow);
            WhatIsNewCommand = new WhatIsNewCommandProxy(blueWindow);

            this.RegisterHelpCommand();
        }

        public BlueWindow BlueWindow => Window as BlueWindow;

        public IBrandingManager BrandingManager { get; }

        public bool ShowSecureIcon
        {
            // Unlike the setter, the getter reads the window directly rather than through
            // ExecuteOnDispatcher.
            get => BlueWindow.IsSecureIconVisible;
            set
            {
                ExecuteOnDispatcher(() =>
                {
                    BlueWindow.IsSecureIconVisible = value;
                });
            }
        }

        public IReportAnIssueCommandProxy ReportAnIssueCommand { get; }
        public IWhatIsNewCommandProxy WhatIsNewCommand { get; }

        public IOpenAccountProfileCommandProxy OpenAccountProfileCommand { get; }

        /// <summary>
        /// The match ignores case, so "Gradient" selects the gradient brush; any other value,
        /// including null, leaves Background unchanged.
        /// </summary>
        public void SetBackgroundByType(string type)
        {
            if (string.Equals(type, "gradient", StringComparison.OrdinalIgnoreCase))
            {
                Background = gradientBackground;
            }
            else if (string.Equals(type, "letterbox", StringComparison.OrdinalIgnoreCase))
            {
                Background= letterBoxBackground;
            }
        }

        public void ShowTitleBarText(bool show)
        {
            ExecuteOnDispatcher(() =>
            {
                // Hidden rather than Collapsed, so the title text keeps its layout space while
                // invisible.
                Visibility titleBarTextVisibility = show ? Visibility.Visible : Visibility.Hidden;
                BlueWindow.TitleBarTextVisibility = titleBarTextVisibility;
            });
        }

        public void SetTitleOverlayVisibility(bool visible)
        {
            ExecuteOnDispatcher(() =>
            {
                BlueWindow.IsTitleOverlayContentVisible = visible;
            });
        }

        public void SetTitleOverlayContent(object content, bool visible)
        {
            ExecuteOnDispatcher(() =>
            {
                BlueWindow.TitleOverlayContent = content;
                BlueWindow.IsTitleOverlayContentVisible = visible;
            });
        }

        /// <summary>
        /// Returns null when the window has no Menu and throws when the menu's first item is not a
        /// MenuItem. The result is set only if ExecuteOnDispatcher has finished the delegate by the
        /// time it returns.
        /// </summary>
        protected override IMenuManager CreateMenuManager()
        {
            IMenuManager menuManager = null;

            // Find the menu anywhere within the window
            ExecuteOnDispatcher(() =>
            {
                Menu menu = VisualTreeUtilities.FindChild<Menu>(Window);

                // Begin our new menu construction
                if (menu != null)
                {
                    MenuItem menuItem = menu.Items[0] as MenuItem;
                    if (menuItem == null)
                    {
                        throw new ArgumentException("Menu structure is not of expected form");
                    }

                    menuManager = new MenuManager(menuItem);
                }
            });

            return menuManager;
        }
    }
}
