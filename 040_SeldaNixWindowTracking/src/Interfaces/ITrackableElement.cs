/*
 * Trackable elements expose a read-only Guid identity, name, enabled flag and untyped data.
 */
using System;

namespace SeldaNix.WindowTracking.Interfaces
{
    public interface ITrackableElement
    {
        Guid TrackingID { get; }
        string TrackingName { get; }

        bool TrackingEnabled { get; }
        object TrackingData { get; }
    }
}
