/*
 * Declares P/Invoke signatures for user32 functions that find, inspect, activate, message and
 * position top-level windows. Declarations with SetLastError let callers read the Win32 error
 * through Marshal.GetLastWin32Error after a failed call. The Bool return marshalling maps the
 * native BOOL to a managed bool.
 */
using System;
using System.Runtime.InteropServices;

namespace SeldaNix.Windows.Common.Native
{
    /// <summary>
    /// Win32 imports about top-level windows.
    /// </summary>
    public static class WindowNativeMethods
    {
        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// Returns the id of the thread that created the window and gives the process id through
        /// the out parameter.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out int processId);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// A null for either argument matches any class or title; IntPtr.Zero means no window
        /// matched.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        /// <summary>
        /// Copies at most nMaxCount characters, including the terminating null, into the builder
        /// and returns the copied length, which is zero for an empty title or a failure.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int GetWindowText(IntPtr hWnd, System.Text.StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// The SWP flags combine; for example, NOSIZE with NOMOVE changes only the Z order.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, SWP uFlags);
    }
}
