using System;
using System.Collections.Generic;
using SeldaNix.Windows.Common;
using System.Windows;
using System.Diagnostics.CodeAnalysis;

namespace SeldaNix.MediaClient.WPF.WindowTracking
{
    /// <summary>
    /// ControlTracker
    ///     Each instance of this class follows each change in one single control
    /// </summary>
    internal class ControlTracker
    {
        #region Private Members

        /// <summary>
        /// Last tracking info 
        /// </summary>
        readonly private TrackingInfo lastInfo = new TrackingInfo();

        /// <summary>
        /// Current tracking info
        /// </summary>
        readonly private TrackingInfo currentInfo = new TrackingInfo();

        /// <summary>
        /// Trackable control
        /// </summary>
        readonly private TrackableControl trackableControl;

        /// <summary>
        /// Control tracking ID
        ///     For a WPF control, this is x:UID attribute 
        /// </summary>
        readonly private string trackingID;

        #endregion // Private Members

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="trackableControl">Trackable control</param>
        /// <param name="window">HWND wrapper for associated window</param>
        internal ControlTracker(TrackableControl trackableControl, HWNDWrapper window)
        {
            if (trackableControl == null)
            {
                throw new ArgumentNullException(nameof(trackableControl), "TrackableControl argument is required!");
            }

            if (string.IsNullOrEmpty(trackableControl.TrackingID))
            {
                // A tracker without an ID could not be keyed in TrackingCollection, so it is
                // refused here.
                throw new ArgumentException($"{trackableControl.TrackingID} is not a valid tracking ID!", nameof(trackableControl));
            }

            if (window == null)
            {
                throw new ArgumentNullException(nameof(window), "Window argument is required!");
            }

            // The window is validated once. Later destruction of the window is only seen through
            // IsVisible during updates.
            if (!window.IsWindow)
            {
                throw new ArgumentException($"{window} is not a valid window!", nameof(window));
            }

            this.trackableControl = trackableControl;
            this.Window = window; 
            trackingID = trackableControl.TrackingID;

            currentInfo.TrackingName = trackableControl.TrackingName;
        }
        #endregion // Construction

        #region Internal Members

        /// <summary>
        /// TrackingID
        ///     Tracking ID
        /// </summary>
        internal string TrackingID => trackingID;

        /// <summary>
        /// TrackingName
        ///     Tracking name of control
        /// </summary>
        internal string TrackingName => currentInfo.TrackingName;

        /// <summary>
        /// TrackingControl
        ///     Tracking control
        /// </summary>
        internal UIElement Control => trackableControl.Control;

        /// <summary>
        /// Window
        ///     HWND wrapper for a window associated with the control
        /// </summary>
        internal HWNDWrapper Window { get; }

        /// <summary>
        /// Resolution
        ///     Screen resolution of the associated window
        /// </summary>
        internal RECT Resolution => currentInfo.Resolution;

        /// <summary>
        /// Position
        ///     Current screen position of the control
        /// </summary>
        internal RECT Position => currentInfo.Position;

        /// <summary>
        /// IsVisible
        ///     Indicator of whether the control is visible 
        /// </summary>
        internal bool IsVisible => currentInfo.IsVisible;

        /// <summary>
        /// OverlappingRectangles
        ///     Control's clipping region data
        /// </summary>
        internal RegionData ClipRegions => currentInfo.ClipRegions;
        #endregion // Internal Members

        #region Internal Members

        /// <summary>
        /// Update
        ///     Checks the tracable control and inspects its geometry if something 
        ///     has been changedin control's environment.
        /// </summary>
        /// <param name="overlapList">List of overlapping controls</param>
        /// <returns>Returns true if the control's status or position is changed</returns>
        internal bool Update(IEnumerable<VisualGeometry> overlapList)
        {

            if (overlapList == null)
            {
                throw new ArgumentNullException(nameof(overlapList), "OverlapList argument is required!");
            }

            // The ID is part of the collection key, so a changed ID would leave the tracker filed
            // under a stale key.
            if (trackingID != trackableControl.TrackingID)
            {
                // This warrants shock and awe
                throw new InvalidOperationException($"Tracking ID of the control has changed! Was: {trackingID}, Now: {trackableControl.TrackingID}");
            }

            currentInfo.TrackingName = trackableControl.TrackingName;

            // Get control visibility 
            currentInfo.IsVisible = GetVisibility();

            // For a hidden control, Resolution, Position and ClipRegions keep their previous
            // values. Only the visibility change is reported.
            if (currentInfo.IsVisible)
            {
                // Get screen resolution
                currentInfo.Resolution = GetResolution();

                // Get control position in the coordinate system of control's window
                currentInfo.Position = GetPosition();
                
                // Get overlapping controls
                List<ClippingRegion> clipRegions = new List<ClippingRegion>();

                // Each overlap is first filtered by rectangle intersection against the control
                // position. Regions that do not touch it are released immediately.
                foreach (VisualGeometry overlap in overlapList)
                {
                    CreateClippingData(Position, overlap, clipRegions);
                }

                // Retrieve clip region of the control
                currentInfo.ClipRegions = RetrieveRegionData(Position, clipRegions);

                // Dispose all clipping regions in the list
                foreach (var clipRegion in clipRegions)
                {
                    clipRegion.Dispose();
                }
            }

            // Update the tracking information
            return lastInfo.Update(currentInfo);
        }

        /// <summary>
        /// GetResolution
        /// </summary>
        /// <returns>Returns the resolution of the screen that the control is located</returns>
        private static RECT GetResolution()
        {
            // This always reports the screen size from Screen, whatever the control's actual
            // monitor.
            return new RECT(0, 0, Screen.Width, Screen.Height);
        }

        private bool GetVisibility()
        {
            return 
                Window.IsVisible &&
                trackableControl.Control.IsVisible;
        }

        /// <summary>
        /// GetPosition
        /// </summary>
        /// <returns>Returns control position relative to its window</returns>
        private RECT GetPosition()
        {
            // Check whether it's window
            Window window = trackableControl.Control as Window;
            // For a top-level Window the native window rectangle is used, which includes the
            // non-client frame.
            if (window != null)
            {
                // Optimization: don't use Transform - guess what comes from it
                return Window.WindowRect;
            }

            POINT topLeft =
                Transform.VisualToScreen(
                    trackableControl.Control,
                    new System.Windows.Point(0, 0));

            POINT bottomRight =
                Transform.VisualToScreen(
                    trackableControl.Control,
                    new System.Windows.Point(
                        trackableControl.Control.RenderSize.Width,
                        trackableControl.Control.RenderSize.Height));

            return new RECT(topLeft, bottomRight);
        }

        /// <summary>
        /// CreateClippingData
        /// </summary>
        /// <param name="windowRect"></param>
        /// <param name="element"></param>
        /// <param name="clipRegions"></param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Object will be disposed by collection")]
        private static void CreateClippingData(RECT windowRect, VisualGeometry element, ICollection<ClippingRegion> clipRegions)
        {
            // Create the region
            ClippingRegion clipRegion = new ClippingRegion(element);

            // Check whether the clip region and the window overlap
            RECT intersection;
            // Only overlaps that intersect the control are kept. Ownership of each kept region
            // passes to the list, and the caller must dispose it.
            if (RECT.Intersect(out intersection, windowRect, clipRegion.Rectangle))
            {
                // Yes, add the clip region to the control's clip region collection
                clipRegions.Add(clipRegion);
            }
            else
            {
                clipRegion.Dispose();
            }
        }

        /// <summary>
        /// RetrieveRegionData
        /// </summary>
        /// <param name="windowRect"></param>
        /// <param name="clipRegions"></param>
        /// <returns></returns>
        private static RegionData RetrieveRegionData(RECT windowRect, IEnumerable<ClippingRegion> clipRegions)
        {
            // Create region of the window
            using (var currentRegion = new ClippingRegion(windowRect))
            {
                // Exclude clipping regions
                foreach (var region in clipRegions)
                {
                    // Empty rectangles are skipped. Each region is excluded through a copy, so the
                    // originals stay usable.
                    if (!region.Rectangle.IsEmpty())
                    {
                        using (var regionCopy = new ClippingRegion(region))
                        {
                            currentRegion.Exclude(regionCopy);
                        }
                    }
                }

                // Move the resulting region to the window origin
                currentRegion.Offset(-windowRect.Left, -windowRect.Top);

                return currentRegion.GetRegionData();
            }
        }

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return $"HWND: {Window}, Control: {TrackingID} - {TrackingName}";
        }

        /// <summary>
        /// ToExtendedString
        /// </summary>
        /// <returns></returns>
        internal string ToExtendedString()
        {
            return $"{this}, Resolution: {Resolution}, Position: {Position}, IsVisible: {IsVisible}, ClipRegion: [{ClipRegions}]";
        }

        /// <summary>
        /// TrackingInfo
        /// </summary>
        private class TrackingInfo
        {
            /// <summary>
            /// TrackingName
            ///     Tracking name of control
            /// </summary>
            internal string TrackingName { get; set; } = string.Empty;

            /// <summary>
            /// Resolution
            ///     Screen resolution of the associated window
            /// </summary>
            internal RECT Resolution { get; set; }

            /// <summary>
            /// Position
            ///     Current screen position of the control
            /// </summary>
            internal RECT Position { get; set; }

            /// <summary>
            /// IsVisible
            ///     Indicator of whether the control is visible 
            /// </summary>
            internal bool IsVisible { get; set; }

            /// <summary>
            /// ClipRegions
            ///     Clipping region for the window
            /// </summary>
            internal RegionData ClipRegions { get; set; } = new RegionData();

            /// <summary>
            /// Update
            /// </summary>
            /// <param name="trackingInfo"></param>
            /// <returns></returns>
            internal bool Update(TrackingInfo trackingInfo)
            {
                if (trackingInfo == null)
                {
                    throw new ArgumentNullException(nameof(trackingInfo), "TrackingInfo argument is required!");
                }

                // Check whether tracking information is changed
                bool changed =
                    (TrackingName != trackingInfo.TrackingName) ||
                    (Resolution != trackingInfo.Resolution) ||
                    (Position != trackingInfo.Position) ||
                    (IsVisible != trackingInfo.IsVisible) ||
                    (ClipRegions != trackingInfo.ClipRegions);
                
                if (changed)
                {
                    TrackingName = trackingInfo.TrackingName;
                    Resolution = trackingInfo.Resolution;
                    Position = trackingInfo.Position;
                    IsVisible = trackingInfo.IsVisible;
                    // Values are assigned, not cloned. The ClipRegions object is shared with
                    // currentInfo until the next Update replaces it.
                    ClipRegions = trackingInfo.ClipRegions;
                }

                return changed;
            }
        }

        #endregion  // Internal Members
    }
}
