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

        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out int processId);
    }
}
