/*
 * Holds a lock-guarded set of trackings and fans each element notification out to all of them.
 * Every raise method copies the set under the lock and then calls the trackings outside it.
 * Handlers can therefore add or remove trackings during dispatch without deadlocking or changing
 * the set mid-iteration. Those changes take effect on the next notification.
 */
using System.Collections.Generic;
using System.Linq;

using SeldaNix.WindowTracking.Events;
using SeldaNix.WindowTracking.Interfaces;

namespace SeldaNix.WindowTracking.WindowTracking
{
    public class TrackingCollection
    {
        /// <summary>
        /// Guards every read and write of trackings; the raise methods hold it only long enough to
        /// take a copy.
        /// </summary>
        private readonly object locker = new object();
        private HashSet<Tracking> trackings = new HashSet<Tracking>();

        /// <summary>
        /// The set keeps one entry per instance, so adding the same tracking twice is harmless.
        /// </summary>
        public void Add(Tracking tracking)
        {
            lock (locker)
            {
                trackings.Add(tracking);
            }
        }

        /// <summary>
        /// Removing a tracking that is not in the set does nothing.
        /// </summary>
        public void Remove(Tracking tracking)
        {
            lock (locker)
            {
                trackings.Remove(tracking);
            }
        }

        public bool IsEmpty
        {
            get
            {
                lock (locker)
                {
                    return trackings.Count == 0;
                }
            }
        }

        /// <summary>
        /// The snapshot is taken under the lock and the calls run outside it. Each tracking then
        /// filters by its own element type, so passing the same element to every entry is expected.
        /// </summary>
        public void RaiseAddTrackableEvent(ITrackableElement trackableElement, AddTrackableEventArgs eventArgs)
        {
            List<Tracking> trackingsCopy;
            lock (locker)
            {
                trackingsCopy = trackings.ToList();
            }

            trackingsCopy.ForEach(t => t.RaiseAddTrackableEvent(trackableElement, eventArgs));
        }

        public void RaiseRemoveTrackableEvent(ITrackableElement trackableElement, RemoveTrackableEventArgs eventArgs)
        {
            List<Tracking> trackingsCopy;
            lock (locker)
            {
                trackingsCopy = trackings.ToList();
            }

            trackingsCopy.ForEach(t => t.RaiseRemoveTrackableEvent(trackableElement, eventArgs));
        }

        public void RaiseUpdateTrackableEvent(ITrackableElement trackableElement, UpdateTrackableEventArgs eventArgs)
        {
            List<Tracking> trackingsCopy;
            lock (locker)
            {
                trackingsCopy = trackings.ToList();
            }

            trackingsCopy.ForEach(t => t.RaiseUpdateTrackableEvent(trackableElement, eventArgs));
        }
    }
}
