/*
 * Tracks one WPF control inside a native window and reports when its visible screen footprint
 * changes. Update first recomputes into currentInfo: visibility, full desktop size, screen
 * position, and the visible region minus overlapping geometry. TrackingInfo.Update then compares
 * currentInfo with lastInfo, copies it over, and returns whether anything differed. MakeInvisible
 * follows the same compare-and-copy path with only visibility cleared, so both return true only on
 * a change.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using SeldaNix.MediaClient.Utilities;
using Screen = SeldaNix.MediaClient.Utilities.Screen;

namespace SeldaNix.WindowTracking.WindowTracking
{
    internal class ControlTracker
    {
        private class TrackingInfo
        {
            #region Properties

            internal RECT Resolution { get; set; }
            internal RECT Position { get; set; }
            internal bool IsVisible { get; set; }
            internal RegionData ClipRegions { get; set; } = new RegionData();
            internal string TrackingName { get; set; } = string.Empty;

            #endregion

            #region Methods

            /// <summary>
            /// Compares all five fields and, if any differs, copies all of them from the argument.
            /// This instance therefore holds the state last reported as a change.
            /// </summary>
            internal bool Update(TrackingInfo trackingInfo)
            {
                if (trackingInfo == null)
                    throw new ArgumentNullException(nameof(trackingInfo), "TrackingInfo argument is required!");

                bool isUpdated = (TrackingName  != trackingInfo.TrackingName ||
                                  Resolution    != trackingInfo.Resolution   ||
                                  Position      != trackingInfo.Position     ||
                                  IsVisible     != trackingInfo.IsVisible    ||
                                  ClipRegions   != trackingInfo.ClipRegions);

                if (isUpdated)
                {
                    TrackingName = trackingInfo.TrackingName;
                    Resolution   = trackingInfo.Resolution;
                    Position     = trackingInfo.Position;
                    IsVisible    = trackingInfo.IsVisible;
                    ClipRegions  = trackingInfo.ClipRegions;
                }

                return isUpdated;
            }

            #endregion
        }

        #region Properties

        internal string TrackingID => trackingID;
        internal string TrackingName => currentInfo.TrackingName;
        internal UIElement Control => trackableControl.Control;
        internal HWNDWrapper Window { get; }
        internal RECT Resolution => currentInfo.Resolution;
        internal RECT Position => currentInfo.Position;
        internal bool IsVisible => currentInfo.IsVisible;
        internal RegionData ClipRegions => currentInfo.ClipRegions;

        #endregion

        #region Methods

        /// <summary>
        /// The tracking ID is fixed here. Update and MakeInvisible throw if the control's ID later
        /// differs, so one tracker never reports for two IDs.
        /// </summary>
        internal ControlTracker(TrackableControl trackableControl, HWNDWrapper window)
        {
            if (trackableControl == null)
                throw new ArgumentNullException(nameof(trackableControl), "TrackableControl argument is required!");

            if (string.IsNullOrEmpty(trackableControl.TrackingID))
                throw new ArgumentException(trackableControl.TrackingID + " is not a valid tracking ID!", nameof(trackableControl));

            if (window == null)
                throw new ArgumentNullException(nameof(window), "Window argument is required!");

            if (!window.IsWindow)
                throw new ArgumentException($"{window} is not a valid window!", nameof(window));

            this.trackableControl = trackableControl;
            Window = window;

            trackingID = trackableControl.TrackingID;
            currentInfo.TrackingName = trackableControl.TrackingName;
        }

        internal bool Update(IEnumerable<IVisualGeometry> overlapList)
        {
            if (overlapList == null)
                throw new ArgumentNullException(nameof(overlapList), "OverlapList argument is required!");

            if (trackingID != trackableControl.TrackingID)
                throw new InvalidOperationException("Tracking ID of the control has changed! " +
                                                    $"Was: {trackingID}, Now: {trackableControl.TrackingID}");

            currentInfo.TrackingName = trackableControl.TrackingName;
            currentInfo.IsVisible = GetVisibility();

            // While hidden, Resolution, Position and ClipRegions keep their last values, so only
            // the visibility flip counts as a change.
            if (currentInfo.IsVisible)
            {
                currentInfo.Resolution = GetFullResolution();
                currentInfo.Position   = GetPosition();

                RECT clipBounds = GetClipBounds();

                // Position here reads currentInfo.Position, so it must be set above before the
                // region is built. The region is clipped to ancestor bounds and then made relative
                // to that position.
                currentInfo.ClipRegions = GetRegionData(Position, clipBounds, overlapList);
            }

            return lastInfo.Update(currentInfo);
        }

        /// <summary>
        /// Unlike Update, this needs no overlap list and leaves position and regions untouched.
        /// </summary>
        internal bool MakeInvisible()
        {
            if (trackingID != trackableControl.TrackingID)
                throw new InvalidOperationException("Tracking ID of the control has changed! " +
                                                    $"Was: {trackingID}, Now: {trackableControl.TrackingID}");

            currentInfo.TrackingName = trackableControl.TrackingName;
            currentInfo.IsVisible = false;

            return lastInfo.Update(currentInfo);
        }

        #endregion

        #region Private

        /// <summary>
        /// Covers the whole virtual desktop across monitors, falling back to the primary screen
        /// size when no virtual width is reported. For example, VirtualLeft -1920, VirtualTop 0,
        /// VirtualWidth 3840 and VirtualHeight 1080 give (-1920, 0, 1920, 1080).
        /// </summary>
        private RECT GetFullResolution()
        {
            if (Screen.VirtualWidth <= 0)
                return new RECT(0, 0, Screen.Width, Screen.Height);

            return new RECT(Screen.VirtualLeft, 
                            Screen.VirtualTop,
                            Screen.VirtualWidth + Screen.VirtualLeft,
                            Screen.VirtualHeight + Screen.VirtualTop);
        }

        private bool GetVisibility()
        {
            return (Window.IsVisible && trackableControl.Control.IsVisible);
        }

        private RECT GetPosition()
        {
            // A top-level Window uses the native window rectangle. Any other control maps its
            // render size, from its own origin, to screen coordinates.
            if (trackableControl.Control is Window)
                return Window.WindowRect;
            
            return Transform.VisualToScreen(trackableControl.Control, new Rect(new Point(0.0, 0.0), trackableControl.Control.RenderSize));
        }

        private RECT GetClipBounds()
        {
            RECT result = GetPosition();
            
            // clip tracking to some container's bounds
            // examples: if this window is in another Grid or Canvas

            foreach (UIElement ancestor in VisualTreeUtilities.GetAncestors<UIElement>(trackableControl.Control))
            {
                // Skips the control itself in case the ancestor sequence includes it, so only
                // containers clip.
                if (ancestor != trackableControl.Control)
                {
                    var frameworkElement = ancestor as FrameworkElement;

                    var layoutClip = frameworkElement != null ? LayoutInformation.GetLayoutClip(frameworkElement) : null;

                    if (layoutClip != null)
                    {
                        // clip to the FrameworkElement's bounds

                        RECT layoutRect = Transform.VisualToScreen(ancestor, layoutClip.Bounds);

                        // Each clipping ancestor narrows the result further, so the final rect
                        // lies inside all of them. An empty intersection is replaced by
                        // default(RECT).
                        result = RECT.Intersect(out RECT tmp, result, layoutRect) ? tmp : default(RECT);
                    }
                    else if (ancestor is Window)
                    {
                        // clip to the ancestor Window's client area...

                        RECT parentClientRect = Transform.ClientToScreen(Window.HWND, Window.ClientRect);

                        // For a Window ancestor, the tracker's own native handle supplies the
                        // client area, converted to screen coordinates. This removes the frame
                        // from the visible area.
                        result = RECT.Intersect(out RECT tmp, result, parentClientRect) ? tmp : default(RECT);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Starts with the clip rectangle, cuts out every overlapping geometry, and shifts the
        /// result to be relative to the control's top-left. For example, position (100, 50), clip
        /// (100, 50, 500, 350) and one overlap (300, 200, 600, 400) leave (0, 0, 400, 300) minus
        /// (200, 150, 400, 300).
        /// </summary>
        private static RegionData GetRegionData(RECT windowRect, RECT clipRect, IEnumerable<IVisualGeometry> overlapList)
        {
            using (HRGNWrapper hrgn = new HRGNWrapper(clipRect))
            {
                foreach (IVisualGeometry visualData in overlapList)
                {
                    // Each blocked region is disposed right after it is excluded. The base region
                    // is disposed after its data is read.
                    using (HRGNWrapper blockedArea = visualData.CreateRegion())
                    {
                        hrgn.Exclude(blockedArea);
                    }
                }

                hrgn.Offset(-windowRect.Left, -windowRect.Top);

                return hrgn.GetRegionData();
            }
        }

        #endregion

        #region Private Data

        private readonly TrackableControl trackableControl;
        private readonly string trackingID;
        private readonly TrackingInfo lastInfo = new TrackingInfo();
        private readonly TrackingInfo currentInfo = new TrackingInfo();

        #endregion

        #region Debugging

        public override string ToString()
        {
            return $"HWND: {Window}, Control: {TrackingID} - {TrackingName}";
        }

        internal string ToExtendedString()
        {
            return $"{this}, Resolution: {Resolution}" +
                   $", Position: {Position}" +
                   $", IsVisible: {IsVisible}" +
                   $", ClipRegion: [{ClipRegions}]";
        }

        #endregion
    }
}
