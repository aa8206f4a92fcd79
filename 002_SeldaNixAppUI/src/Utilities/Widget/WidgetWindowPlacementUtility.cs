using System;
using System.Windows;
using System.Windows.Media;
using SeldaNix.AppUI.DTOs.Widget;
using SeldaNix.Common.Utilities;
using SeldaNix.Windows.Common.Native;
using SeldaNix.Windows.Common.Native.Enums;
using SeldaNix.Windows.Common.Utilities;

namespace SeldaNix.AppUI.Utilities.Widget
{
    /// <summary>
    /// Static utility to set position of a window as per DefaultWindowPlacementStrategy.
    /// </summary>
    public static class DefaultWindowPlacementStrategy
    {
        /// <summary>
        /// Represents the offset, as a fraction of the work area width, from the right side of the work area
        /// to the right edge of the window for the default placement strategy.
        /// </summary>
        private const double HorizontalOffsetFactor = -0.06; //6% of the screen width from the right

        /// <summary>
        /// Represents the offset, as a fraction of the work area height, from the top side of the work area
        /// to the top edge of the window for the default placement strategy.
        /// </summary>
        private const double VerticalOffsetFactor = 0.08; //8% of the screen height from the top

        public static Rect CalculatePlacement()
        {
            return GetDefaultFallbackPlacement();
        }
        public static Rect CalculatePlacement(Window placementTarget)
        {
            if (placementTarget == null)
            {
                return GetDefaultFallbackPlacement();
            }

            // get monitor that the window is currently on
            var monitor = MonitorUtilities.GetMonitorFromWindow(placementTarget) ?? MonitorUtilities.GetPrimaryMonitor();

            if (monitor == null)
            {
                return GetDefaultFallbackPlacement();
            }

            // convert monitor info into rect for manipulation
            var monitorWorkArea = new Rect(monitor.WorkArea.Left, monitor.WorkArea.Top, monitor.WorkArea.Width, monitor.WorkArea.Height);

            // default widget size
            var widgetMinSize = new Size(WidgetWindowConstants.MinimumWindowWidth, WidgetWindowConstants.MinimumWindowHeight);

            // get scale factor for monitor
            double scaleX = 1, scaleY = 1;
            // The target window must already have a presentation source. Without one, the scale
            // stays at 1 and device pixels are treated as WPF units.
            var presentation = PresentationSource.FromVisual(placementTarget);
            if (presentation?.CompositionTarget != null)
            {
                scaleX = presentation.CompositionTarget.TransformToDevice.M11;
                scaleY = presentation.CompositionTarget.TransformToDevice.M22;
            }

            // convert monitor wpf units by factoring dpi change
            var workAreaXOriginWpfUnits = monitorWorkArea.Right / scaleX;
            // The Right edge, not the Left, is used as the X origin, because the widget is
            // anchored to the right side. For example, a right edge of 2880 at scale 1.5 becomes
            // 1920 units.
            var workAreaYOriginWpfUnits = monitorWorkArea.Top / scaleY;
            var workAreaWidthWpfUnits = monitorWorkArea.Width / scaleX;
            var workAreaHeightWpfUnits = monitorWorkArea.Height / scaleY;

            // calculate screen factored horizontal offset
            var deltaX = workAreaWidthWpfUnits * HorizontalOffsetFactor;
            // Continuing the example, a 1920-unit width gives deltaX = -115.2. Because
            // HorizontalOffsetFactor is negative, the widget moves left, away from the right edge.
            var deltaY = workAreaHeightWpfUnits * VerticalOffsetFactor;
            // The widget's right edge ends about 6% of the width inside the work area. With a
            // 1080-unit height, deltaY = 86.4 from the top.
            var xPosition = (workAreaXOriginWpfUnits - widgetMinSize.Width) + deltaX;
            var yPosition = workAreaYOriginWpfUnits + deltaY;

            return new Rect(new Point(xPosition, yPosition), widgetMinSize);
        }


        private static Rect GetDefaultFallbackPlacement(Visual visual = null)
        {
            var defaultPlacementLocation = new Rect(new Point(0, 0), new Size(WidgetWindowConstants.DefaultWindowWidth, WidgetWindowConstants.DefaultWindowHeight));
            // No caller in this class passes a visual, so the fallback here is always (0,0) at
            // 296x167 without DPI adjustment.
            return visual == null ? defaultPlacementLocation : PlacementUtilities.AdjustRectForDPI(visual, defaultPlacementLocation);
        }
    }

    /// <summary>
    /// Static utility to set position of a window as per StoredWindowPlacementStrategy.
    /// </summary>
    public static class RestoreBoundsWindowPlacementStrategy
    {
        /// <summary>
        /// Calculate window placement for a window using window location and size details
        /// </summary>
        /// <param name="targetWindow">Window to position</param>
        /// <param name="minimumWindowSize">The smallest width and height that the window should be.</param>
        /// <param name="bounds">Window position and size in device independent unit (WPF Units)</param>
        /// <returns>placement rect containing updated location and size</returns>
        public static Rect CalculatePlacement(Window targetWindow, Size minimumWindowSize, WindowRect bounds)
        {
            if (targetWindow == null)
            {
                return Rect.Empty;
            }

            //running validation since this is stored data that is passed in
            if (bounds == null || !bounds.IsValid())
            {
                return Rect.Empty;
            }

            // NaN or non-positive minimums are rejected. Otherwise the int cast below would
            // produce a zero or meaningless lower bound.
            if (double.IsNaN(minimumWindowSize.Width) || double.IsNaN(minimumWindowSize.Height)
                || minimumWindowSize.Width <= 0 || minimumWindowSize.Height <= 0)
            {
                return Rect.Empty;
            }

            // enforce widget dimension limits
            bounds.Size.Width = Math.Max(bounds.Size.Width, (int)minimumWindowSize.Width);
            // The stored bounds object is modified in place. Its size is raised to at least the
            // minimum, with fractional minimums truncated by the int cast.
            bounds.Size.Height = Math.Max(bounds.Size.Height, (int)minimumWindowSize.Height);

            // Check if provided window placement is valid
            var monitor = MonitorUtilities.GetMonitorFromRect(new RECT(bounds.Position.X,
                                                                       bounds.Position.Y,
                                                                       bounds.Size.Width,
                                                                       bounds.Size.Height), (uint)MONITOR.MONITOR_DEFAULTTONULL);
            // MONITOR_DEFAULTTONULL gives no monitor when the saved rect lies on no current
            // display, so a position from a disconnected monitor is discarded.
            if (monitor == null)
            {
                return Rect.Empty;
            }

            var monitorWorkArea = new Rect(monitor.WorkArea.Left, monitor.WorkArea.Top, monitor.WorkArea.Width, monitor.WorkArea.Height);
            var restoredWindowPlacement = new Rect(new Point(bounds.Position.X, bounds.Position.Y),
                                                                         new Size(bounds.Size.Width, bounds.Size.Height));

            // This DPI-adjusted rect is used only for its width and height when clamping the right
            // and bottom edges. The final rect is rebuilt from the bounds themselves.
            restoredWindowPlacement = PlacementUtilities.AdjustRectForDPI(targetWindow, restoredWindowPlacement);

            // apply desktop taskbar offset
            if (bounds.Position.X + bounds.Size.Width > monitor.MonitorArea.Right)
            {
                // The clamping uses the full monitor area, not the work area. An overflowing
                // window is pulled back so its right edge matches the monitor's right edge.
                bounds.Position.X = (int)(monitor.MonitorArea.Right - restoredWindowPlacement.Size.Width);
            }
            else if (bounds.Position.X < monitor.MonitorArea.Left)
            {
                bounds.Position.X = monitor.MonitorArea.Left;
            }

            if (bounds.Position.Y + bounds.Size.Height > monitor.MonitorArea.Bottom)
            {
                // An extra 32 is subtracted on the bottom side only, keeping room above a bottom
                // taskbar that the monitor area includes.
                bounds.Position.Y = (int)(monitor.MonitorArea.Bottom - restoredWindowPlacement.Size.Height - 32);
            }
            else if (bounds.Position.Y < monitor.MonitorArea.Top)
            {
                bounds.Position.Y = monitor.MonitorArea.Top;
            }

            // recreate rect with loaded dimension and adjusted platform
            restoredWindowPlacement = new Rect(new Point(bounds.Position.X, bounds.Position.Y),
                                                                         new Size(bounds.Size.Width, bounds.Size.Height));

            // check size for window
            if (restoredWindowPlacement.Width > monitorWorkArea.Width || restoredWindowPlacement.Height > monitorWorkArea.Height)
            {
                // A saved size larger than the work area is rejected rather than shrunk. The
                // caller gets Rect.Empty and has to pick a placement of its own.
                return Rect.Empty;
            }

            // return  Updated placement
            return restoredWindowPlacement;
        }
    }
}
