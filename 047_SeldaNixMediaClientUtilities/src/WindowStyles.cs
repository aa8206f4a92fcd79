namespace SeldaNix.MediaClient.Utilities
{
    using System;

    /// <summary>
    /// The Win32 window style bits (GWL_STYLE) as read by <see cref="HWNDWrapper.Style"/>.
    /// </summary>
    [Flags]
    public enum WindowStyles : uint
    {
        None = 0,
    }

    /// <summary>
    /// The Win32 extended window style bits (GWL_EXSTYLE) as read by <see cref="HWNDWrapper.ExStyle"/>.
    /// </summary>
    [Flags]
    public enum WindowStylesEx : uint
    {
        None = 0,
        TopMost = 0x00000008,
        Transparent = 0x00000020,
        Layered = 0x00080000,
        NoRedirectionBitmap = 0x00200000,
    }
}
