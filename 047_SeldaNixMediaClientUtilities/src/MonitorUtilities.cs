namespace SeldaNix.MediaClient.Utilities
{
    using System;

    /// <summary>
    /// A display monitor: its device name and bounds.
    /// </summary>
    public class MonitorInfo
    {
        public MonitorInfo(string deviceName, RECT bounds, RECT workArea, bool isPrimary)
        {
            DeviceName = deviceName;
            Bounds = bounds;
            WorkArea = workArea;
            IsPrimary = isPrimary;
        }

        public string DeviceName { get; }

        public RECT Bounds { get; }

        public RECT WorkArea { get; }

        public bool IsPrimary { get; }

        public override string ToString()
        {
            return $"DeviceName: {DeviceName}, Bounds: {Bounds}, WorkArea: {WorkArea}, IsPrimary: {IsPrimary}";
        }
    }

    /// <summary>
    /// Finds the monitor that shows a rectangle or a window (the nearest one when none does).
    /// </summary>
    public static class MonitorUtilities
    {
        private const uint MONITOR_DEFAULTTONEAREST = 2;
        private const uint MONITORINFOF_PRIMARY = 1;

        public static MonitorInfo GetMonitorFromRect(RECT rect)
        {
            return GetMonitorInfo(WindowNativeMethods.MonitorFromRect(ref rect, MONITOR_DEFAULTTONEAREST));
        }

        public static MonitorInfo GetMonitorFromWindow(IntPtr hwnd)
        {
            return GetMonitorInfo(WindowNativeMethods.MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST));
        }

        /// <summary>
        /// The monitor of a window, where <paramref name="flags"/> says what to answer when the
        /// window is on none (MONITOR_DEFAULTTONULL 0, PRIMARY 1, NEAREST 2).
        /// </summary>
        public static MonitorInfo GetMonitorFromWindow(IntPtr hwnd, uint flags)
        {
            return GetMonitorInfo(WindowNativeMethods.MonitorFromWindow(hwnd, flags));
        }

        private static MonitorInfo GetMonitorInfo(IntPtr monitor)
        {
            var info = new WindowNativeMethods.MONITORINFOEX();
            info.cbSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(WindowNativeMethods.MONITORINFOEX));
            if (monitor == IntPtr.Zero || !WindowNativeMethods.GetMonitorInfo(monitor, ref info))
            {
                return null;
            }

            return new MonitorInfo(info.szDevice, info.rcMonitor, info.rcWork, (info.dwFlags & MONITORINFOF_PRIMARY) != 0);
        }
    }
}
