namespace SeldaNix.WindowTracking.Events
{
    using System;

    using SeldaNix.MediaClient.Utilities;
    using SeldaNix.WindowTracking.Interfaces;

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

    /// <summary>
    /// Passed when <see cref="ITrackableElement"/> already has associated <see cref="TrackingID" /> in
    /// "<see cref="ITrackableElement.TrackingEnabled" />" container. Containing TrackingID, Window handle and Rectangle Bounds.
    /// </summary>
    public class UpdateTrackableEventArgs<TElement> : UpdateTrackableEventArgs
        where TElement : ITrackableElement
    {
        /// <summary>
        /// Not copied from the base event args. It is the only field set from the first constructor
        /// argument.
        /// </summary>
        public TElement Trackable { get; set; }

        /// <summary>
        /// eventArgs must not be null. Any field later added to the base class stays unset here
        /// unless it is copied below as well.
        /// </summary>
        public UpdateTrackableEventArgs(TElement trackableElement, UpdateTrackableEventArgs eventArgs)
        {
            this.Trackable = trackableElement;
            this.Window = eventArgs.Window;
            this.TrackingID = eventArgs.TrackingID;
            this.TrackingName = eventArgs.TrackingName;
            this.DesktopBounds = eventArgs.DesktopBounds;
            this.Bounds = eventArgs.Bounds;
            this.ClipBounds = eventArgs.ClipBounds;
            this.ClipRects = eventArgs.ClipRects;
        }
    }
}
