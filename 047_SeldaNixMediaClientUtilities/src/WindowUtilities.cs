namespace SeldaNix.MediaClient.Utilities
{
    using System;
    using System.Text;

    /// <summary>
    /// Window queries made on a plain window handle.
    /// </summary>
    public static class WindowUtilities
    {
        public static bool IsWindow(IntPtr hwnd)
        {
            return WindowNativeMethods.IsWindow(hwnd);
        }

        /// <summary>
        /// Gets the window title, or an empty string.
        /// </summary>
        public static string GetWindowText(IntPtr hwnd)
        {
            var length = WindowNativeMethods.GetWindowTextLength(hwnd);
            if (length <= 0)
            {
                return string.Empty;
            }

            var builder = new StringBuilder(length + 1);
            WindowNativeMethods.GetWindowText(hwnd, builder, builder.Capacity);
            return builder.ToString();
        }
    }
}
