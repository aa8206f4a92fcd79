namespace SeldaNix.MediaClient.Utilities
{
    using System;

    /// <summary>
    /// System-wide settings.
    /// </summary>
    public static class SystemUtilities
    {
        private const uint SPI_SETSCREENREADER = 0x0047;
        private const uint SPIF_SENDCHANGE = 0x0002;

        /// <summary>
        /// Tells the system whether a screen reader is running.
        /// </summary>
        public static void SetScreenReader(bool running)
        {
            WindowNativeMethods.SystemParametersInfo(SPI_SETSCREENREADER, running ? 1u : 0u, IntPtr.Zero, SPIF_SENDCHANGE);
        }
    }
}
