using System;
using System.Runtime.InteropServices;

namespace SeldaNix.Detector.TrayMenu
{
    /// <summary>
    /// Win32 imports for the shell's notification area (Shell_NotifyIcon).
    /// </summary>
    internal static class NotifyIconNativeMethods
    {
        public const int NOTIFYICON_VERSION_4 = 4;

        public enum NotifyCommand
        {
            NIM_ADD = 0,
            NIM_MODIFY = 1,
            NIM_DELETE = 2,
            NIM_SETFOCUS = 3,
            NIM_SETVERSION = 4
        }

        [Flags]
        public enum NotifyFlags
        {
            Message = 0x01,
            Icon = 0x02,
            Tip = 0x04,
            State = 0x08,
            Info = 0x10,
            Guid = 0x20,
            RealTime = 0x40,
            ShowTip = 0x80
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct NOTIFYICONDATA
        {
            public int cbSize;
            public IntPtr hWnd;
            public int uID;
            public NotifyFlags uFlags;
            public int uCallbackMessage;
            public IntPtr hIcon;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szTip;
            public int dwState;
            public int dwStateMask;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string szInfo;
            /// <summary>
            /// Shares its place with the balloon timeout.
            /// </summary>
            public int uVersion;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string szInfoTitle;
            public int dwInfoFlags;
            public Guid guidItem;
            public IntPtr hBalloonIcon;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern bool Shell_NotifyIcon(NotifyCommand dwMessage, ref NOTIFYICONDATA lpData);
    }
}
