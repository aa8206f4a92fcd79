namespace SeldaNix.MediaClient.Utilities
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Region types returned by the GDI region functions.
    /// </summary>
    internal enum RegionFlag
    {
        ERROR = 0,
        NULLREGION = 1,
        SIMPLEREGION = 2,
        COMPLEXREGION = 3
    }

    /// <summary>
    /// Modes of CombineRgn.
    /// </summary>
    internal enum CombineRgnMode
    {
        RGN_AND = 1,
        RGN_OR = 2,
        RGN_XOR = 3,
        RGN_DIFF = 4,
        RGN_COPY = 5
    }

    /// <summary>
    /// Header of the GDI RGNDATA structure; the rectangles follow it in memory.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct RGNDATAHEADER
    {
        public uint dwSize;
        public uint iType;
        public uint nCount;
        public uint nRgnSize;
        public RECT rcBound;
    }

    /// <summary>
    /// The gdi32 and user32 region functions used by <see cref="HRGNWrapper"/>.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("gdi32.dll", SetLastError = true)]
        internal static extern IntPtr CreateRectRgn(int left, int top, int right, int bottom);

        [DllImport("gdi32.dll", SetLastError = true)]
        internal static extern IntPtr CreateRectRgnIndirect([In] ref RECT rect);

        [DllImport("gdi32.dll", SetLastError = true)]
        internal static extern IntPtr ExtCreateRegion(IntPtr xform, int count, IntPtr data);

        [DllImport("gdi32.dll", SetLastError = true)]
        internal static extern RegionFlag CombineRgn(IntPtr dest, IntPtr src1, IntPtr src2, CombineRgnMode mode);

        [DllImport("gdi32.dll", SetLastError = true)]
        internal static extern RegionFlag OffsetRgn(IntPtr hrgn, int x, int y);

        [DllImport("gdi32.dll", SetLastError = true)]
        internal static extern int GetRegionData(IntPtr hrgn, int count, IntPtr data);

        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool DeleteObject(IntPtr handle);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern RegionFlag GetWindowRgn(IntPtr hwnd, IntPtr hrgn);
    }
}
