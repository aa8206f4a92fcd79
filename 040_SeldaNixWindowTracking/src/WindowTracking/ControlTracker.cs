/*
 * Tracks one trackable element inside a root window and raises an update through the shared
 * tracking collection whenever its bounds, clip bounds, covering rectangles or tracking data
 * change. Each Track call merges the subclass's foreground rectangles with those passed down in
 * the context and clips them to the clip bounds. It then compares the result with the cached last*
 * fields. When something differs or an update is forced, the cache is refreshed and a region is
 * built from the clip bounds minus the covering rectangles. AttachTracking replays that cached
 * state to a single tracking that starts later, and DetachTracking announces removal to it.
 */
using System;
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
    public abstract class ControlTracker : ITracker
    {
        private readonly ILogger logger;
        private readonly TrackingCollection trackings;

        /// <summary>
        /// Cached state from the last raised update, compared on each Track call and replayed by
        /// AttachTracking; until the first update these hold default rectangles, null data and an
        /// empty list.
        /// </summary>
        private List<NamedRect> lastClipRects = new List<NamedRect>();
        private RECT lastBounds;
        private RECT lastClipBounds;
        private RECT lastDesktopBounds;
        private object lastTrackingData;

        /// <summary>
        /// Rectangles contributed by the subclass; Track places them ahead of the context's
        /// rectangles, so they are clipped and checked for full coverage first.
        /// </summary>
        protected abstract IEnumerable<NamedRect> GetForegroundRects();
        protected abstract NamedRect GetBounds();
        protected abstract NamedRect GetClipBounds();

        protected HWNDWrapper RootWindow { get; }
        protected ITrackableElement TrackableElement { get; }

        protected ControlTracker(
            HWNDWrapper rootWindow,
            ITrackableElement trackableElement,
            TrackingCollection trackings,
            ILoggerFacade loggerFacade)
        {
            RootWindow = rootWindow ?? throw new ArgumentNullException(nameof(rootWindow), $"Argument `{nameof(rootWindow)}` is required!");
            TrackableElement = trackableElement ?? throw new ArgumentNullException(nameof(trackableElement), $"Argument `{nameof(trackableElement)}` is required!");
            this.trackings = trackings ?? throw new ArgumentNullException(nameof(trackings), $"Argument `{nameof(trackings)}` is required!");
            if (loggerFacade == null) { throw new ArgumentNullException(nameof(loggerFacade), $"Argument `{nameof(loggerFacade)}` is required!"); }

            logger = new LazyLogger<ControlTracker>(loggerFacade);
        }

        public void Track(TrackingContext trackingContext)
        {
            try
            {
                var foregroundRects = GetForegroundRects()
                    .Concat(trackingContext.ForegroundRects)
                    .ToList();

                var bounds = GetBounds();
                var clipBounds = GetClipBounds();
                var clipRects = GetClipRects(clipBounds, foregroundRects).ToList();

                var trackingData = TrackableElement.TrackingData;

                // GetClipRects stops right after a rectangle equal to the clip bounds, so such a
                // rectangle is always the last one. For example, with three clipped rectangles
                // where the third covers the whole clip area, RemoveRange(0, 2) leaves just the
                // third, since subtracting the others from the region would change nothing.
                bool fullyCovered = clipRects.Count > 0 && clipRects.Last().Equals(clipBounds);
                if (fullyCovered)
                {
                    clipRects.RemoveRange(0, clipRects.Count - 1);
                }

                // An update is raised on a forced refresh or when any compared value changed. Null
                // tracking data never triggers an update by itself; non-null data is compared with
                // Equals against the cached value, which may be null.
                if (trackingContext.ForceUpdate || (RECT)bounds != lastBounds || (RECT)clipBounds != lastClipBounds ||
                    !clipRects.SequenceEqual(lastClipRects) || (trackingData != null && !trackingData.Equals(lastTrackingData)))
                {
                    logger.Debug($"HWND: {RootWindow}, {clipBounds} is overlapped by {clipRects.Count} element(s)" +
                        (fullyCovered ? $"\n        fully covered by {clipRects.FirstOrDefault()}" : string.Empty));

                    // The cache is refreshed before the region is built and the event raised, so
                    // if either of those throws, the next Track call sees no change and raises
                    // nothing unless a value changes again or an update is forced.
                    lastBounds = bounds;
                    lastClipBounds = clipBounds;
                    lastClipRects = clipRects;
                    lastDesktopBounds = trackingContext.DesktopBounds;
                    lastTrackingData = trackingData;

                    var regionData = GetRegionData(bounds, clipBounds, clipRects);
                    logger.Debug($"New position detected. HWND: {RootWindow}, {clipBounds}, Resolution: {{{trackingContext.DesktopBounds}}}, ClipRegions: {regionData}");

                    trackings.RaiseUpdateTrackableEvent(TrackableElement, new UpdateTrackableEventArgs
                    {
                        TrackingID = TrackableElement.TrackingID,
                        TrackingName = TrackableElement.TrackingName,
                        Window = RootWindow,
                        DesktopBounds = trackingContext.DesktopBounds,
                        Bounds = bounds,
                        ClipBounds = clipBounds,
                        ClipRects = regionData
                    });
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller's loop over the other
                // elements continues.
                logger.Error($"Failed to track HWND: {RootWindow}, Control: {TrackableElement.TrackingID} ({TrackableElement.TrackingName}) - {ex}");
            }
        }

        /// <summary>
        /// Lazily clips each foreground rectangle to the bounds, dropping those TryClipTo rejects,
        /// and ends the sequence at the first clipped rectangle equal to the bounds, since nothing
        /// after it can change the visible area.
        /// </summary>
        private static IEnumerable<NamedRect> GetClipRects(RECT bounds, IEnumerable<NamedRect> foregroundRects)
        {
            foreach (var item in foregroundRects)
            {
                if (item.TryClipTo(bounds, out NamedRect clipRect))
                {
                    yield return clipRect;
                    bool fullyCovered = clipRect.Equals(bounds);
                    if (fullyCovered)
                    {
                        yield break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the visible region: starts from the clip bounds, subtracts each covering
        /// rectangle, then shifts the result to be relative to the window's top-left corner. For
        /// example, with window Left 100 and Top 50, a visible point at (120, 70) ends up at (20,
        /// 20). Each HRGNWrapper is disposed by its using block, and the region data is read before
        /// the outer region is disposed.
        /// </summary>
        private static RegionData GetRegionData(RECT windowRect, RECT clipBounds, IEnumerable<NamedRect> clipRects)
        {
            using (var region = new HRGNWrapper(clipBounds))
            {
                foreach (var clipRect in clipRects)
                {
                    using (var clipRegion = new HRGNWrapper(clipRect))
                    {
                        region.Exclude(clipRegion);
                    }
                }

                region.Offset(-windowRect.Left, -windowRect.Top);
                return region.GetRegionData();
            }
        }

        /// <summary>
        /// Brings a tracking that starts after this element is already tracked up to date: it
        /// raises an add event and then an update built from the cached state, on that tracking
        /// only rather than on the whole collection.
        /// </summary>
        public void AttachTracking<TElement>(Tracking tracking)
        {
            tracking.RaiseAddTrackableEvent(TrackableElement, new AddTrackableEventArgs
            {
                Window = RootWindow,
                TrackingID = TrackableElement.TrackingID,
                TrackingName = TrackableElement.TrackingName
            });

            var regionData = GetRegionData(lastBounds, lastClipBounds, lastClipRects);
            tracking.RaiseUpdateTrackableEvent(TrackableElement, new UpdateTrackableEventArgs
            {
                TrackingID = TrackableElement.TrackingID,
                TrackingName = TrackableElement.TrackingName,
                Window = RootWindow,
                DesktopBounds = lastDesktopBounds,
                Bounds = lastBounds,
                ClipBounds = lastClipBounds,
                ClipRects = regionData
            });
        }

        /// <summary>
        /// Only the given tracking hears the removal; the cached state is kept for other trackings.
        /// </summary>
        public void DetachTracking<TElement>(Tracking tracking)
        {
            tracking.RaiseRemoveTrackableEvent(TrackableElement, new RemoveTrackableEventArgs
            {
                Window = RootWindow,
                TrackingID = TrackableElement.TrackingID,
                TrackingName = TrackableElement.TrackingName
            });
        }
    }
}
