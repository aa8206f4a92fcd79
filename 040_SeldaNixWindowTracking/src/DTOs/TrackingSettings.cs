namespace SeldaNix.WindowTracking.DTOs
{
    using System;

    /// <summary>
    /// Represents the tracking settings used by the window tracking
    /// </summary>
    public sealed class TrackingSettings
    {
        /// <summary>
        /// Gets or sets the refresh timeout. If not specified, default value is 100ms.
        /// </summary>
        public TimeSpan RefreshTimeout { get; set; } = TimeSpan.FromMilliseconds(100);
    }
}
