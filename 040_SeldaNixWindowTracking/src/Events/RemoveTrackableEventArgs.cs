namespace SeldaNix.WindowTracking.Events
{
    using System;

    using SeldaNix.MediaClient.Utilities;
    using SeldaNix.WindowTracking.Interfaces;
    using SeldaNix.WindowTracking.WindowTracking;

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

    /// <summary>
    /// Represents the event args for the Remove Trackable event.
    /// </summary>
    public class RemoveTrackableEventArgs<TElement> : RemoveTrackableEventArgs
        where TElement : ITrackableElement
    {
        #region Constructors and Destructors

        /// <summary>
        /// Creates a new instance of the <see cref="RemoveTrackableEventArgs"/> class.
        /// </summary>
        /// <param name="trackableElement">The new trackable element</param>
        public RemoveTrackableEventArgs(TElement trackableElement, RemoveTrackableEventArgs eventArgs)
        {
            // Copies the base event data and adds the typed element. The window, id and name
            // fields are copied one by one, so any field added to the base class needs its own
            // line here.
            this.Trackable = trackableElement;
            this.Window = eventArgs.Window;
            this.TrackingID = eventArgs.TrackingID;
            this.TrackingName = eventArgs.TrackingName;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the <see cref="TElement"/> for which this event was raised
        /// </summary>
        public TElement Trackable { get; set; }

        #endregion
    }
}
