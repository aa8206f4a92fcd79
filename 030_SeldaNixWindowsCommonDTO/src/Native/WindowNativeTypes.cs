using System;
using System.Runtime.InteropServices;

namespace SeldaNix.Windows.Common.Native
{
    /// <summary>
    /// Flags of <see cref="WindowNativeMethods.SetWindowPos"/>.
    /// </summary>
    [Flags]
    public enum SWP : uint
    {
        NOSIZE = 0x0001,
        NOMOVE = 0x0002,
        NOZORDER = 0x0004,
        NOACTIVATE = 0x0010,
        SHOWWINDOW = 0x0040
    }

    /// <summary>
    /// A Win32 rectangle (left, top, right, bottom).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        /// <summary>
        /// A rectangle from its top left corner and its size.
        /// </summary>
        public RECT(int x, int y, int width, int height)
        {
            Left = x;
            Top = y;
            Right = x + width;
            Bottom = y + height;
        }

        public int Width => Right - Left;

        public int Height => Bottom - Top;
    }
}

namespace SeldaNix.Windows.Common.Native.Enums
{
    /// <summary>
    /// What MonitorFromRect / MonitorFromWindow answer when no monitor shows the rectangle or window.
    /// </summary>
    public enum MONITOR : uint
    {
        MONITOR_DEFAULTTONULL = 0,
        MONITOR_DEFAULTTOPRIMARY = 1,
        MONITOR_DEFAULTTONEAREST = 2
    }
}
