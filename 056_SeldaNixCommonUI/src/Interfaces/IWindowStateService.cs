using System;

namespace SeldaNix.Common.UI.Interfaces
{
    /// <summary>
    /// A window that tells its native handle (zero until the window has loaded), so that its
    /// monitor and its content share settings can be worked out.
    /// </summary>
    public interface IWindowStateService
    {
        /// <summary>
        /// Gets the native window handle.
        /// </summary>
        IntPtr Handle { get; }
    }
}
