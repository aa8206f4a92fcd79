namespace SeldaNix.MediaClient.Utilities
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.InteropServices;

    /// <summary>
    /// DPI awareness values of a process (shcore.dll).
    /// </summary>
    public enum PROCESS_DPI_AWARENESS
    {
        PROCESS_DPI_UNAWARE = 0,
        PROCESS_SYSTEM_DPI_AWARE = 1,
        PROCESS_PER_MONITOR_DPI_AWARE = 2
    }

    /// <summary>
    /// Process lookups and process DPI awareness.
    /// </summary>
    public static class ProcessUtilities
    {
        /// <summary>
        /// Returns the first running process named <paramref name="processName"/>, or null when none runs.
        /// </summary>
        public static Process FindProcess(string processName)
        {
            return Process.GetProcessesByName(processName).FirstOrDefault();
        }

        /// <summary>
        /// Reads the DPI awareness of the process <paramref name="processHandle"/>; throws on failure.
        /// </summary>
        public static void GetProcessDpiAwareness(IntPtr processHandle, out PROCESS_DPI_AWARENESS awareness)
        {
            Marshal.ThrowExceptionForHR(NativeGetProcessDpiAwareness(processHandle, out awareness));
        }

        /// <summary>
        /// Sets the DPI awareness of the current process; throws on failure.
        /// </summary>
        public static void SetProcessDpiAwareness(PROCESS_DPI_AWARENESS awareness)
        {
            Marshal.ThrowExceptionForHR(NativeSetProcessDpiAwareness(awareness));
        }

        [DllImport("shcore.dll", EntryPoint = "GetProcessDpiAwareness")]
        private static extern int NativeGetProcessDpiAwareness(IntPtr hprocess, out PROCESS_DPI_AWARENESS value);

        [DllImport("shcore.dll", EntryPoint = "SetProcessDpiAwareness")]
        private static extern int NativeSetProcessDpiAwareness(PROCESS_DPI_AWARENESS value);
    }
}
