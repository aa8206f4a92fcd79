using System;
using System.Windows;
using System.Windows.Interop;
using SeldaNix.AppUI.Interfaces.TeleHealth;
using SeldaNix.AppUI.ViewModels.TeleHealth;
using SeldaNix.Common.UI.Interfaces;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// The main window of the TeleHealth client
    /// </summary>
    public partial class TeleHealthWindow : ITeleHealthWindow, IWindowStateService
    {
        /// <summary>
        /// Pointer to the native window of the client;
        /// </summary>
        public IntPtr Handle
        {
            // Zero until the window has loaded, because it is filled in only by the Loaded
            // handler.
            get; set;
        }

        /// <summary>
        /// Opens confirmation dialog to ask the user if they are sure that they want to start content share
        /// </summary>
        /// <returns>bool depending on whether the user accepted content share or not.</returns>
        public bool ShowStartSharingConfirmation()
        {
            // Owned by this window, so the dialog stays above it. ShowDialog blocks until the user
            // answers.
            var dialog = new ConfirmationDialog
            {
                Owner = this,
            };

            // A null result, such as closing without choosing, counts as declining to share.
            return dialog.ShowDialog() ?? false;
        }

        public TeleHealthWindow(TeleHealthViewModel dataContext)
        {
            InitializeComponent();

            // A null view model leaves DataContext as it is, rather than throwing.
            if (dataContext != null)
            {
                DataContext = dataContext;
            }

            Loaded += OnTeleHealthWindowLoaded;
            Closed += OnTeleHealthWindowClosed;
        }

        /// <summary>
        /// Removes both handlers so the window holds no subscriptions to its own events after
        /// closing.
        /// </summary>
        private void OnTeleHealthWindowClosed(object sender, EventArgs e)
        {
            Loaded -= OnTeleHealthWindowLoaded;
            Closed -= OnTeleHealthWindowClosed;
        }

        private void OnTeleHealthWindowLoaded(object sender, RoutedEventArgs e)
        {
            this.Handle = this.GetWindowHandle();
        }

        /// <summary>
        /// Gets the native window handle of the client.
        /// </summary>
        /// <returns>IntPtr representing the window handle.</returns>
        private IntPtr GetWindowHandle()
        {
            // Returns zero if the control is not hosted in a window.
            var window = Window.GetWindow(this);

            // Sanity check
            if (window == null)
            {
                return IntPtr.Zero;
            }
            return new WindowInteropHelper(window).Handle;
        }
    }
}
