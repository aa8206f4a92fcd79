using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace SeldaNix.Windows.Common.Utilities
{
    /// <summary>
    /// Native helpers for WPF windows.
    /// </summary>
    public static class WindowUtilities
    {
        private const uint WDA_EXCLUDEFROMCAPTURE = 0x11;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SetWindowDisplayAffinity(IntPtr hWnd, uint dwAffinity);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Keeps the window out of screen captures, so it is not sent in a video share.
        /// Returns false when the window has no handle yet or the system refuses.
        /// </summary>
        public static bool ExcludeWindowFromCapture(Window window)
        {
            var hwnd = window == null ? IntPtr.Zero : new WindowInteropHelper(window).Handle;
            return hwnd != IntPtr.Zero && SetWindowDisplayAffinity(hwnd, WDA_EXCLUDEFROMCAPTURE);
        }

        /// <summary>
        /// Shows the window above the others and gives it the input focus.
        /// </summary>
        public static void BringWindowToTop(this Window window)
        {
            if (window == null)
            {
                return;
            }

            window.Topmost = true;
            window.Topmost = false;
            window.Activate();
            var hwnd = new WindowInteropHelper(window).Handle;
            if (hwnd != IntPtr.Zero)
            {
                SetForegroundWindow(hwnd);
            }
        }
    }
}
