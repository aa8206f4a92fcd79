namespace SeldaNix.WindowTracking.Events
{
    using System;

    using SeldaNix.MediaClient.Utilities;

    /// <summary>
    /// Represents the event arguments for the add trackable event.
    /// </summary>
    public class AddTrackableEventArgs
    {
        #region Public Properties

        /// <summary>
        /// Gets the new window.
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
