using SeldaNix.WindowTracking.Events;
using SeldaNix.WindowTracking.Interfaces;

namespace SeldaNix.WindowTracking.WindowTracking
{
    /// <summary>
    /// Receives the add, update and remove notifications. The raise methods are internal, so only
    /// this assembly can call them.
    /// </summary>
    public abstract class Tracking
    {
        internal abstract void RaiseAddTrackableEvent(ITrackableElement trackableElement, AddTrackableEventArgs eventArgs);
        internal abstract void RaiseRemoveTrackableEvent(ITrackableElement trackableElement, RemoveTrackableEventArgs eventArgs);
        internal abstract void RaiseUpdateTrackableEvent(ITrackableElement trackableElement, UpdateTrackableEventArgs eventArgs);
    }
}
