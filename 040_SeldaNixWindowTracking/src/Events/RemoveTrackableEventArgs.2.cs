namespace SeldaNix.WindowTracking.Events
{
    using System;

    using SeldaNix.MediaClient.Utilities;

    /// <summary>
    /// Represents the event arguments for the remove trackable event.
    /// </summary>
    public class RemoveTrackableEventArgs
    {
        #region Public Properties

        /// <summary>
        /// Gets the window associated with this event.
        /// </summary>
        public HWNDWrapper Window { get; set; }

        /// <summary>
        /// Gets or sets the window tracking identifier
        /// </summary>
        public Guid TrackingID { get; set; }

        /// <summary>
        /// Gets or sets the window tracking name
        /// </summary>
        public string TrackingName { get; set; }

        #endregion
    }
}
