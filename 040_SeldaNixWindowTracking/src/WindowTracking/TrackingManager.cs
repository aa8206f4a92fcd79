/*
 * Owns one window tracker per application window and drives them from a timer that subclasses
 * start and stop. RegisterTracking wires a tracking's start and stop events to this manager. The
 * first tracking to start switches the manager on and starts the timer, later ones are attached to
 * existing window trackers on the dispatcher, and the last one to stop turns the timer off and
 * drops all window trackers. On each tick Track reconciles the window trackers with the current
 * application windows and passes one shared context, with the desktop bounds and the manager's
 * foreground rectangles, down to each of them.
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
    public abstract class TrackingManager
    {
        private readonly ILogger logger;

        /// <summary>
        /// Filled and pruned by Track, and cleared when the last tracking stops.
        /// </summary>
        private readonly ConcurrentDictionary<HWNDWrapper, WindowTracker> windowTrackers = new ConcurrentDictionary<HWNDWrapper, WindowTracker>();
        /// <summary>
        /// Shared with every window tracker, which raise add, update and remove events through it;
        /// holds the started trackings.
        /// </summary>
        private readonly TrackingCollection trackings = new TrackingCollection();
        /// <summary>
        /// Desktop bounds seen on the previous Track call, used to force a full update when the
        /// screen bounds change.
        /// </summary>
        private RECT desktopBounds;

        protected abstract void StartTrackingTimer();
        protected abstract void StopTrackingTimer();

        protected abstract IEnumerable<NamedRect> GetForegroundRects();
        protected abstract IEnumerable<HWNDWrapper> GetApplicationWindows();
        protected abstract WindowTracker CreateWindowTracker(HWNDWrapper hwnd, TrackingCollection tracking);
        protected abstract void InvokeOnDispatcher(Action action);

        public bool IsActive { get; private set; }

        public TrackingManager(ILoggerFacade loggerFacade)
        {
            if (loggerFacade == null) { throw new ArgumentNullException(nameof(loggerFacade), $"Argument `{nameof(loggerFacade)}` is required!"); }

            logger = new LazyLogger<TrackingManager>(loggerFacade);
        }

        /// <summary>
        /// The returned tracking is inert until started; starting and stopping it reach
        /// OnTrackingStart and OnTrackingStop through the handlers subscribed here. Errors are
        /// logged and rethrown.
        /// </summary>
        public Tracking<TElement> RegisterTracking<TElement>() where TElement : ITrackableElement
        {
            try
            {
                var tracking = new Tracking<TElement>();
                tracking.StartTracking += this.OnTrackingStart<TElement>;
                tracking.StopTracking += this.OnTrackingStop<TElement>;

                return tracking;
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to register tracking - {ex}");
                throw;
            }
        }

        public void UnregisterTracking<TElement>(Tracking<TElement> tracking) where TElement : ITrackableElement
        {
            try
            {
                // An active tracking is stopped before its subscribers are forcibly removed; it is
                // taken out of the shared collection whether or not it was active.
                if (tracking.IsActive)
                {
                    tracking.Stop();
                }
                tracking.UnsubscribeForcibly();
                trackings.Remove(tracking);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to unregister tracking - {ex}");
                throw;
            }
        }

        protected void Track()
        {
            try
            {
                // expiredWindows holds windows that exist now but have no tracker yet, and
                // remainingWindows holds tracked windows that no longer exist. The latter is
                // copied with ToList because the loop below removes entries from the dictionary it
                // was computed from.
                var applicationWindows = new HashSet<HWNDWrapper>(GetApplicationWindows());
                var expiredWindows = applicationWindows.Except(windowTrackers.Keys);
                var remainingWindows = windowTrackers.Keys.Except(applicationWindows).ToList();

                // Vanished windows are closed first, which raises remove events for their
                // elements, before trackers for new windows are created.
                foreach (var remainingWindow in remainingWindows)
                {
                    var windowTracker = windowTrackers[remainingWindow];
                    windowTracker.Close();
                    if (!windowTrackers.TryRemove(remainingWindow, out var _))
                    {
                        logger.Warn($"WindowTracker is not exist: {remainingWindow}");
                    }
                }

                foreach (var expiredWindow in expiredWindows)
                {
                    var windowTracker = CreateWindowTracker(expiredWindow, trackings);
                    if (!windowTrackers.TryAdd(expiredWindow, windowTracker))
                    {
                        logger.Warn($"WindowTracker is already exist: {expiredWindow}");
                    }
                }

                // ForceUpdate is true when the bounds differ from the previous call, including the
                // first call unless the screen equals the field's default, so every control
                // tracker raises an update after a resolution change.
                var desktopBounds = Screen.Bounds;
                var trackingContext = new TrackingContext
                {
                    DesktopBounds = desktopBounds,
                    ForegroundRects = GetForegroundRects().ToList(),
                    ForceUpdate = desktopBounds != this.desktopBounds
                };
                this.desktopBounds = desktopBounds;

                foreach (var windowTracker in windowTrackers.Values)
                {
                    windowTracker.Track(trackingContext);
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to track - {ex}");
            }
        }

        /// <summary>
        /// When already active, the new tracking is attached through the dispatcher to every
        /// existing window tracker so it receives current state; otherwise the timer starts and the
        /// tracking receives add events as Track creates trackers.
        /// </summary>
        private void OnTrackingStart<TElement>(Tracking tracking)
        {
            trackings.Add(tracking);

            if (IsActive)
            {
                InvokeOnDispatcher(() =>
                {
                    foreach (var windowTracker in windowTrackers.Values)
                    {
                        windowTracker.AttachTracking<TElement>(tracking);
                    }
                });
            }
            else
            {
                IsActive = true;
                StartTrackingTimer();
            }
        }

        /// <summary>
        /// Ignored while inactive. Otherwise detaching runs through InvokeOnDispatcher, and once no
        /// trackings remain the timer stops, all window trackers are dropped without Close, and the
        /// manager becomes inactive.
        /// </summary>
        private void OnTrackingStop<TElement>(Tracking tracking)
        {
            if (IsActive)
            {
                InvokeOnDispatcher(() =>
                {
                    foreach (var windowTracker in windowTrackers.Values)
                    {
                        windowTracker.DetachTracking<TElement>(tracking);
                    }
                });

                trackings.Remove(tracking);
                if (trackings.IsEmpty)
                {
                    StopTrackingTimer();

                    windowTrackers.Clear();
                    IsActive = false;
                }
            }
        }
    }
}
