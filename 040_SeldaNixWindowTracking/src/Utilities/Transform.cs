namespace SeldaNix.WindowTracking
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Media;

    using SeldaNix.MediaClient.Utilities;

    /// <summary>
    /// Maps rectangles from a visual's or a window's client coordinates to screen pixels.
    /// </summary>
    public static class Transform
    {
        /// <summary>
        /// Maps a rectangle in the visual's own coordinates to the screen.
        /// </summary>
        public static RECT VisualToScreen(Visual visual, Rect rect)
        {
            var topLeft = visual.PointToScreen(rect.TopLeft);
            var bottomRight = visual.PointToScreen(rect.BottomRight);
            return new RECT(topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y);
        }

        /// <summary>
        /// Maps a rectangle in the window's client coordinates to the screen.
        /// </summary>
        public static RECT ClientToScreen(HWNDWrapper window, RECT rect)
        {
            var topLeft = new POINT(rect.Left, rect.Top);
            var bottomRight = new POINT(rect.Right, rect.Bottom);
            NativeClientToScreen(window.HWND, ref topLeft);
            NativeClientToScreen(window.HWND, ref bottomRight);
            return new RECT(topLeft, bottomRight);
        }

        [DllImport("user32.dll", EntryPoint = "ClientToScreen")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool NativeClientToScreen(IntPtr hwnd, ref POINT point);
    }
}
