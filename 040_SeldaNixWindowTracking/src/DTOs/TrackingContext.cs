namespace SeldaNix.WindowTracking.DTOs
{
    using System.Collections.Generic;

    using SeldaNix.MediaClient.Utilities;

    /// <summary>
    /// Represents the tracking context of the current active application that is shared with all trackings for faster processing
    /// </summary>
    public struct TrackingContext
    {
        /// <summary>
        /// Gets or sets the virtual desktop bounds(combined bounds of all screens)
        /// </summary>
        public RECT DesktopBounds;

        /// <summary>
        /// Gets or sets the list of bounds that are occluded by other foreground windows
        /// </summary>
        public List<NamedRect> ForegroundRects;

        /// <summary>
        /// Gets or sets a flag indidicating whether to always update
        /// even if the window or the region hasn't changed
        /// </summary>
        public bool ForceUpdate;
    }
}
