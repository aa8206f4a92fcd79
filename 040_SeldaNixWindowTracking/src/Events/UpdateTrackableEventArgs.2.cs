using SeldaNix.WindowTracking.Interfaces;

namespace SeldaNix.WindowTracking.Events
{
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
