namespace SeldaNix.WindowTracking.Interfaces
{
    using SeldaNix.WindowTracking.DTOs;
    using SeldaNix.WindowTracking.WindowTracking;

    /// <summary>
    /// Represent the base interface <see cref="ITracker"/>. All trackers must implement thi interface.
    /// </summary>
    public interface ITracker
    {
        /// <summary>
        /// Called by the <see cref="TrackingManager"/> to track all the attached <see cref="Tracking"/>
        /// </summary>
        void Track(TrackingContext context);

        /// <summary>
        /// Called by the <see cref="TrackingManager"/> to attach a <see cref="Tracking"/> to this tracker
        /// </summary>
        void AttachTracking<TElement>(Tracking tracking);


        /// <summary>
        /// Called by the <see cref="TrackingManager"/> to detach the <see cref="Tracking"/> to this tracker
        /// </summary>
        void DetachTracking<TElement>(Tracking tracking);
    }
}
