/*
 * Broadcasts notifications about trackable elements being added, removed or updated to typed
 * subscribers, and keeps an on/off state for each tracking. The abstract base exposes untyped
 * internal raise methods, so callers can hold many differently typed trackings together and notify
 * them all alike. The generic subclass passes on only elements that are a TElement, wrapping the
 * untyped arguments in typed ones. Start and Stop change IsActive and fire the internal
 * StartTracking or StopTracking event only when the state actually changes. UnsubscribeForcibly
 * detaches every handler from all five events.
 */
using SeldaNix.WindowTracking.Events;
using SeldaNix.WindowTracking.Interfaces;

using System;
using System.Linq;

namespace SeldaNix.WindowTracking.WindowTracking
{
    /// <summary>
    /// Non-generic base so trackings of different element types can share one collection and be
    /// notified through the same three calls.
    /// </summary>
    public abstract class Tracking
    {
        internal abstract void RaiseAddTrackableEvent(ITrackableElement trackableElement, AddTrackableEventArgs eventArgs);
        internal abstract void RaiseRemoveTrackableEvent(ITrackableElement trackableElement, RemoveTrackableEventArgs eventArgs);
        internal abstract void RaiseUpdateTrackableEvent(ITrackableElement trackableElement, UpdateTrackableEventArgs eventArgs);
    }

    public class Tracking<TElement> : Tracking where TElement : ITrackableElement
    {
        public event EventHandler<AddTrackableEventArgs<TElement>> AddTrackable;

        public event EventHandler<RemoveTrackableEventArgs<TElement>> RemoveTrackable;

        public event EventHandler<UpdateTrackableEventArgs<TElement>> UpdateTrackable;

        internal event TrackingEventHandler<TElement> StartTracking;

        internal event TrackingEventHandler<TElement> StopTracking;

        public bool IsActive { get; private set; } = false;

        /// <summary>
        /// Calling Start on an active tracking does nothing, so StartTracking fires once per
        /// inactive-to-active transition. IsActive is set before the event, so handlers already see
        /// true.
        /// </summary>
        public void Start()
        {
            if (IsActive == false)
            {
                IsActive = true;
                StartTracking?.Invoke(this);
            }
        }

        /// <summary>
        /// Mirrors Start: StopTracking fires only on an active-to-inactive transition, and handlers
        /// already see IsActive as false.
        /// </summary>
        public void Stop()
        {
            if (IsActive == true)
            {
                IsActive = false;
                StopTracking?.Invoke(this);
            }
        }

        /// <summary>
        /// An element that is not a TElement is silently dropped, so a tracking only hears about
        /// its own element type. When nobody is subscribed, no typed event args are allocated.
        /// </summary>
        internal override void RaiseAddTrackableEvent(ITrackableElement trackableElement, AddTrackableEventArgs eventArgs)
        {
            if (AddTrackable != null && trackableElement is TElement element)
            {
                AddTrackable.Invoke(this, new AddTrackableEventArgs<TElement>(element, eventArgs));
            }
        }

        internal override void RaiseRemoveTrackableEvent(ITrackableElement trackableElement, RemoveTrackableEventArgs eventArgs)
        {
            if (RemoveTrackable != null && trackableElement is TElement element)
            {
                RemoveTrackable.Invoke(this, new RemoveTrackableEventArgs<TElement>(element, eventArgs));
            }
        }

        internal override void RaiseUpdateTrackableEvent(ITrackableElement trackableElement, UpdateTrackableEventArgs eventArgs)
        {
            if (UpdateTrackable != null && trackableElement is TElement element)
            {
                UpdateTrackable.Invoke(this, new UpdateTrackableEventArgs<TElement>(element, eventArgs));
            }
        }

        /// <summary>
        /// Each event is emptied by removing every delegate from its invocation list. The list is
        /// an array copy, so removing while looping is fine. The null checks matter because a
        /// field-like event with no handlers is null, and calling GetInvocationList on it would
        /// throw.
        /// </summary>
        internal void UnsubscribeForcibly()
        {
            if (AddTrackable != null)
            {
                foreach (var invocation in AddTrackable.GetInvocationList().Cast<EventHandler<AddTrackableEventArgs<TElement>>>())
                {
                    AddTrackable -= invocation;
                }
            }
            
            if (RemoveTrackable != null)
            {
                foreach (var invocation in RemoveTrackable.GetInvocationList().Cast<EventHandler<RemoveTrackableEventArgs<TElement>>>())
                {
                    RemoveTrackable -= invocation;
                }
            }
            
            if (UpdateTrackable != null)
            {
                foreach (var invocation in UpdateTrackable.GetInvocationList().Cast<EventHandler<UpdateTrackableEventArgs<TElement>>>())
                {
                    UpdateTrackable -= invocation;
                }
            }

            if (StartTracking != null)
            {
                foreach (var invocation in StartTracking.GetInvocationList().Cast<TrackingEventHandler<TElement>>())
                {
                    StartTracking -= invocation;
                }
            }

            if (StopTracking != null)
            {
                foreach (var invocation in StopTracking.GetInvocationList().Cast<TrackingEventHandler<TElement>>())
                {
                    StopTracking -= invocation;
                }
            }
        }

        internal delegate void TrackingEventHandler<T>(Tracking tracking);
    }
}
