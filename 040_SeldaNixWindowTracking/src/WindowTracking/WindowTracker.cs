/*
 * Tracks one application window by keeping a control tracker for each of its trackable elements
 * whose tracking is enabled. Each Track call first reconciles control trackers with the current
 * elements, raising remove events for elements that went away and add events for new ones. It then
 * prepends the window's own foreground rectangles to those from the context and passes that
 * context to every control tracker. Attach and detach calls reach only control trackers whose
 * element is of the requested type, and Close announces removal of all elements and drops their
 * trackers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Utilities;
using SeldaNix.WindowTracking.DTOs;
using SeldaNix.WindowTracking.Events;
using SeldaNix.WindowTracking.Interfaces;

namespace SeldaNix.WindowTracking.WindowTracking
{
    public abstract class WindowTracker : ITracker
    {
        private readonly ILogger logger;
        private readonly TrackingCollection trackings;

        /// <summary>
        /// Keyed by element, so ITrackableElement equality decides whether an element counts as the
        /// same across Track calls.
        /// </summary>
        private readonly ConcurrentDictionary<ITrackableElement, ControlTracker> controlTrackers = new ConcurrentDictionary<ITrackableElement, ControlTracker>();

        protected HWNDWrapper Window { get; }
        protected abstract IEnumerable<ITrackableElement> GetTrackableElements();
        protected abstract ControlTracker CreateControlTracker(ITrackableElement trackableElement, TrackingCollection trackings);
        protected abstract IEnumerable<NamedRect> GetForegroundRects();

        protected WindowTracker(HWNDWrapper window, TrackingCollection trackings, ILoggerFacade loggerFacade)
        {
            Window = window ?? throw new ArgumentNullException(nameof(window), $"Argument `{nameof(window)}` is required!");
            this.trackings = trackings ?? throw new ArgumentNullException(nameof(trackings), $"Argument `{nameof(trackings)}` is required!");
            if (loggerFacade == null) { throw new ArgumentNullException(nameof(loggerFacade), $"Argument `{nameof(loggerFacade)}` is required!"); }

            logger = new LazyLogger<WindowTracker>(loggerFacade);
        }

        public void Track(TrackingContext trackingContext)
        {
            try
            {
                UpdateControlTrackers();

                // A new context is built instead of changing the passed one, which the manager
                // shares with every window tracker in a pass, so this window's rectangles stay out
                // of other windows. The resulting order is window rectangles, then manager
                // rectangles; each control tracker puts its own ahead of these.
                trackingContext = new TrackingContext
                {
                    DesktopBounds = trackingContext.DesktopBounds,
                    ForegroundRects = GetForegroundRects().Concat(trackingContext.ForegroundRects).ToList(),
                    ForceUpdate = trackingContext.ForceUpdate
                };

                foreach (var controlTracker in controlTrackers.Values)
                {
                    controlTracker.Track(trackingContext);
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to track HWND: {Window} - {ex}");
            }
        }

        /// <summary>
        /// The is TElement test limits the call to elements of the tracking's element type.
        /// </summary>
        public void AttachTracking<TElement>(Tracking tracking)
        {
            foreach (var kvp in controlTrackers)
            {
                if (kvp.Key is TElement)
                {
                    kvp.Value.AttachTracking<TElement>(tracking);
                }
            }
        }

        public void DetachTracking<TElement>(Tracking tracking)
        {
            foreach (var kvp in controlTrackers)
            {
                if (kvp.Key is TElement)
                {
                    kvp.Value.DetachTracking<TElement>(tracking);
                }
            }
        }

        /// <summary>
        /// Raises a remove event for every tracked element, then forgets all control trackers; a
        /// later Track call would recreate them from GetTrackableElements.
        /// </summary>
        public void Close()
        {
            foreach (var element in controlTrackers.Keys)
            {
                trackings.RaiseRemoveTrackableEvent(element, new RemoveTrackableEventArgs
                {
                    Window = Window,
                    TrackingID = element.TrackingID,
                    TrackingName = element.TrackingName
                });
            }
            controlTrackers.Clear();
        }

        private void UpdateControlTrackers()
        {
            // Only elements with TrackingEnabled count, so disabling one removes it on the next
            // Track call and enabling it adds it again. newElements holds tracked elements that
            // are gone or disabled, and expiredElements holds current ones without a tracker.
            var trackableElements = new HashSet<ITrackableElement>(GetTrackableElements().Where(el => el.TrackingEnabled));
            var expiredElements = trackableElements.Except(controlTrackers.Keys);
            var newElements = controlTrackers.Keys.Except(trackableElements).ToList();

            foreach (var element in newElements)
            {
                logger.Debug($"Stop tracking. HWND: {Window}, Control: {element.TrackingName}");

                trackings.RaiseRemoveTrackableEvent(element, new RemoveTrackableEventArgs
                {
                    Window = Window,
                    TrackingID = element.TrackingID,
                    TrackingName = element.TrackingName
                });

                if (!controlTrackers.TryRemove(element, out var _))
                {
                    logger.Warn($"ControlTracker is not exist. HWND: {Window}, Control: {element.TrackingName}");
                }
            }

            // The add event is raised after the tracker is stored, and the same Track call then
            // runs the new tracker, whose cache starts at defaults, so an update usually follows
            // the add right away.
            foreach (var element in expiredElements)
            {
                logger.Debug($"Start tracking. HWND: {Window}, Control: {element.TrackingName}");

                var controlTracker = CreateControlTracker(element, trackings);
                if (!controlTrackers.TryAdd(element, controlTracker))
                {
                    logger.Warn($"ControlTracker is already exist. HWND: {Window}, Control: {element.TrackingName}");
                }

                trackings.RaiseAddTrackableEvent(element, new AddTrackableEventArgs
                {
                    Window = Window,
                    TrackingID = element.TrackingID,
                    TrackingName = element.TrackingName
                });
            }
        }
    }
}
