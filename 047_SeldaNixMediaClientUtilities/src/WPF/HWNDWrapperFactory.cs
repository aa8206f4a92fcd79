namespace SeldaNix.MediaClient.Utilities
{
    using System.Windows;
    using System.Windows.Interop;

    /// <summary>
    /// Creates window handle wrappers for WPF windows.
    /// </summary>
    public static class HWNDWrapperFactory
    {
        /// <summary>
        /// Wraps the window's handle, creating the handle when the window has none yet.
        /// </summary>
        public static HWNDWrapper Create(Window window)
        {
            return new HWNDWrapper(new WindowInteropHelper(window).EnsureHandle());
        }
    }
}
