namespace SeldaNix.WindowTracking.Events
{
    using System;

    using SeldaNix.MediaClient.Utilities;

    /// <summary>
    /// Represents the event arguments for the Update Trackable event.
    /// </summary>
    public class UpdateTrackableEventArgs
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the window tracking identifier
        /// </summary>
        public Guid TrackingID { get; set; }

        /// <summary>
        /// Gets or sets the window tracking name
        /// </summary>
        public string TrackingName { get; set; }

        /// <summary>
        /// Gets the new window.
        /// </summary>
        public HWNDWrapper Window { get; set; }

        /// <summary>
        /// Gets the desktop bounds of the current screen.
        /// </summary>
        public RECT DesktopBounds { get; set; }

        /// <summary>
        /// Gets the new element <c>RECT</c>
        /// </summary>
        public RECT Bounds { get; set; }

        /// <summary>
        /// Gets the new clipping <c>RECT</c>
        /// </summary>
        public RECT ClipBounds { get; set; }

        /// <summary>
        /// Gets the high level regions that makes up the element's clipped region
        /// </summary>
        public RegionData ClipRects { get; set; }

        #endregion
    }
}
