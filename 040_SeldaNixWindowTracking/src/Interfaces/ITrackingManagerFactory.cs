namespace SeldaNix.WindowTracking.Interfaces
{
    using SeldaNix.WindowTracking.DTOs;
    using SeldaNix.WindowTracking.WindowTracking;

    /// <summary>
    /// Represents an interface that all tracking managers must implement
    /// </summary>
    public interface ITrackingManagerFactory
    {
        /// <summary>
        /// Creates a new instance of <see cref="TrackingManager"/>
        /// </summary>
        TrackingManager Create(TrackingSettings trackingSettings);
    }
}
