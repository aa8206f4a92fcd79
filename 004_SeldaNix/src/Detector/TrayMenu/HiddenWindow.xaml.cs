/*
 * Keeps an invisible WPF window whose native handle owns the tray icon and receives its callback
 * messages. Loaded hides the window, stores its handle and hooks WndProc, after which tray
 * callbacks toggle the context menu. SetTrayWindowVisible adds or removes the icon from any
 * thread, and Closing removes it.
 */
using SeldaNix.Logging;
using SeldaNix.Logging.Attributes;
using SeldaNix.Windows.Common.Native;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;

namespace SeldaNix.Detector.TrayMenu
{
    /// <summary>
    /// Interaction logic for HiddenWindow.xaml
    /// </summary>
    [Logger(Name = "Application Tray")]
    public partial class HiddenWindow : Window
    {
        private const int TrayCallbackMessage = 0x8000;
        private const int ContextMenuNotification = 0x007B;
        private const int SelectNotification = 0x0400;

        private readonly LazyLogger<HiddenWindow> logger = new LazyLogger<HiddenWindow>();
        /// <summary>
        /// Stays zero until Loaded runs, so icon calls made before that pass a zero handle.
        /// </summary>
        private IntPtr wndHandle = IntPtr.Zero;

        public HiddenWindow()
        {
            InitializeComponent();
            this.Loaded += HiddenWindow_Loaded;
            this.Closing += HiddenWindow_Closing;
        }

        void HiddenWindow_Closing(object sender, CancelEventArgs e)
        {
            TrayNotifyIcon.DeleteIcon(wndHandle);
        }

        void HiddenWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Hidden;

            // Without an HwndSource there is no handle and no hook, so tray messages never reach
            // WndProc.
            if (!(PresentationSource.FromVisual(this) is HwndSource source))
            {
                logger.Error("Failed to load application tray icon");
                return;
            }

            wndHandle = source.Handle;
            source.AddHook(WndProc);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case TrayCallbackMessage:
                    // The notification code is carried in the low 16 bits of lParam.
                    var wmTrayCallback = (int)lParam & 0xFFFF;
                    switch (wmTrayCallback)
                    {
                        case ContextMenuNotification:
                        case SelectNotification:
                            ContextMenu contextMenu = this.NotifyContextMenu;

                            if (contextMenu == null)
                            {
                                return IntPtr.Zero;
                            }

                            // A new TrayMenu is set as the data context on every toggle, so the
                            // bindings are rebuilt each time.
                            contextMenu.DataContext = new TrayMenu();

                            if (contextMenu.IsOpen)
                            {
                                contextMenu.IsOpen = false;
                            }
                            else
                            {
                                // Bringing the window to the foreground first lets the menu close
                                // when the user clicks elsewhere.
                                WindowNativeMethods.SetForegroundWindow(hwnd);
                                contextMenu.IsOpen = true;
                            }
                            break;
                    }

                    break;
            }

            // handled is never set, so default processing still sees every message.
            return IntPtr.Zero;
        }

        private void HideShowTrayIcon(bool visible)
        {
            if (visible)
            {
                TrayNotifyIcon.AddIcon(wndHandle);
                return;
            }

            TrayNotifyIcon.DeleteIcon(wndHandle);
        }

        /// <summary>
        /// Calls from other threads are marshalled with a blocking Dispatcher.Invoke, so the icon
        /// change finishes on the UI thread before this returns.
        /// </summary>
        public void SetTrayWindowVisible(bool visible)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(delegate ()
                {
                    HideShowTrayIcon(visible);
                });

                return;
            }

            HideShowTrayIcon(visible);
        }
    }
}
