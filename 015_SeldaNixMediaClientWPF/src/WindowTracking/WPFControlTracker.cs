/*
 * Tracks one WPF element hosted in a native window and works out which parts of it are not covered
 * by other windows. Update first checks visibility, then finds the element's screen rectangle. It
 * keeps a ClippingRegion for each given window that overlaps that rectangle and subtracts them all
 * from the rectangle. The remaining area is stored as rectangles relative to the element's
 * top-left corner. Update reads WPF state through GetVisibility and GetPosition, so it has the
 * same dispatcher requirement they note, and it disposes every temporary region it creates.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using SeldaNix.Windows.Common;

namespace SeldaNix.MediaClient.WPF.WindowTracking
{
    internal class WPFControlTracker
    {
        /// <summary>
        /// Rejects a null control, a null, empty or blank controlID, a null window, and a window
        /// handle that is no longer a window; controlName is stored unchecked and may be null.
        /// </summary>
        internal WPFControlTracker(FrameworkElement control, string controlID, string controlName, HWNDWrapper window)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control", "Control argument is required!");
            }

            if (string.IsNullOrWhiteSpace(controlID))
            {
                throw new ArgumentNullException("controlID", "controlID argument is required!");
            }

            if (window == null)
            {
                throw new ArgumentNullException("window", "Window argument is required!");
            }
            if (!window.IsWindow)
            {
                throw new ArgumentException(string.Format("{0} is not a valid window!", window), "window");
            }

            this.Control = control;
            this.ControlID = controlID;
            this.ControlName = controlName;
            this.Window = window;
        }

        internal FrameworkElement Control { get; }

        internal string ControlID { get; }

        internal string ControlName { get; }

        internal HWNDWrapper Window { get; }

        /// <summary>
        /// Gets the monitor resolution.
        /// </summary>
        /// <value>
        /// The monitor resolution.
        /// </value>
        internal RECT Resolution { get; private set; }

        /// <summary>
        /// Gets the bounded rectangle coordinates.
        /// </summary>
        /// <value>
        /// The window rectangle.
        /// </value>
        internal RECT Position { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is visible; otherwise, <c>false</c>.
        /// </value>
        internal bool IsVisible { get; private set; } = false;

        /// <summary>
        /// Starts empty; when Update finds the element hidden it returns early, so ClipRegions,
        /// Position and Resolution keep the values from the last visible update.
        /// </summary>
        internal IEnumerable<RECT> ClipRegions { get; private set; } = new RECT[] { };

        /// <summary>
        /// Every window in the sequence that overlaps Position counts as covering the element; with
        /// an empty sequence nothing is excluded from the element's rectangle.
        /// </summary>
        internal void Update(IEnumerable<HWNDWrapper> windows)
        {
            if (windows == null)
            {
                throw new ArgumentNullException("windows", "Windows argument is required!");
            }

            this.IsVisible = this.GetVisibility();
            if (!this.IsVisible)
            {
                return;
            }
            this.Resolution = GetResolution();
            this.Position = this.GetPosition();

            // The overlapping regions stay alive until RetrieveRegionData has read them and are
            // disposed only afterwards.
            List<ClippingRegion> clipRegions = new List<ClippingRegion>();
            foreach (HWNDWrapper window in windows)
            {
                CreateClippingData(this.Position, window, clipRegions);
            }

            this.ClipRegions = RetrieveRegionData(this.Position, clipRegions);

            foreach (ClippingRegion clipRegion in clipRegions)
            {
                clipRegion.Dispose();
            }
        }

        /// <summary>
        /// Gets the monitor resolution.
        /// </summary>
        /// <returns>The monitor resolution.</returns>
        private static RECT GetResolution()
        {
            return new RECT(0, 0, Screen.Width, Screen.Height);
        }

        /// <summary>
        /// Gets the control visibility.
        /// (NOTE This method must be wrapped in a MainWindow.Dispatcher.Invoke or BeginInvoke call).
        /// </summary>
        private bool GetVisibility()
        {
            return Window.IsVisible && Control.IsVisible;
        }

        /// <summary>
        /// Gets the control position
        /// (NOTE. This method must be wrapped in a MainWindow.Dispatcher.Invoke or BeginInvoke call).
        /// </summary>
        private RECT GetPosition()
        {

            //If the control is a window, we just return it's position.
            if( this.Control is Window)
            {
                // For a top-level Window, the native window's rectangle is used directly instead
                // of transforming the element's corners.
                return this.Window.Rect;
            }

            //Otherwise, we need to compute the position using the current visual instance
            POINT TopLeft = Transform.VisualToScreen(this.Control, new Point(0, 0));
            // With no scaling, a 200 by 100 element whose top-left lands at screen point (50,30)
            // gives RECT(50,30,250,130).
            POINT BottomRight = Transform.VisualToScreen(this.Control, new Point(this.Control.ActualWidth, this.Control.ActualHeight));

            return new RECT(TopLeft, BottomRight);
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Object will be disposed by collection")]
        private static void CreateClippingData(RECT windowRect, HWNDWrapper window, ICollection<ClippingRegion> clipRegions)
        {
            ClippingRegion clipRegion = new ClippingRegion(window);
            RECT rectIntersect = clipRegion.Rectangle;
            RECT result;
            if (RECT.Intersect(out result, windowRect, rectIntersect))
            {
                clipRegions.Add(clipRegion);
            }
            else
            {
                clipRegion.Dispose();
            }
        }

        private static RECT[] RetrieveRegionData(RECT windowRect, IEnumerable<ClippingRegion> clipRegions)
        {
            // Starts from the full element rectangle and removes a copy of each non-empty covering
            // region from it.
            using (ClippingRegion resultClipRegion = new ClippingRegion(windowRect))
            {
                foreach (ClippingRegion clipRegion in clipRegions)
                {
                    if (!clipRegion.Rectangle.IsEmpty())
                    {
                        using (ClippingRegion clone = new ClippingRegion(clipRegion))
                        {
                            resultClipRegion.Exclude(clone);
                        }
                    }
                }
                // Shifts the result into element-relative coordinates, so with the element at
                // (50,30) a visible piece spanning screen (50,30) to (150,130) becomes (0,0) to
                // (100,100).
                resultClipRegion.Offset(-windowRect.Left, -windowRect.Top);

                return resultClipRegion.GetRegionData();
            }
        }

        /// <summary>
        /// Combines the window, control ID and control name into a single line of text for
        /// diagnostics.
        /// </summary>
        public override string ToString()
        {
            return string.Format("HWND: {0}, Control: {1} - {2}", this.Window, this.ControlID, this.ControlName);
        }
    }

    /// <summary>
    /// Both delegates are contravariant in T, so a handler written for FrameworkElement can be used
    /// where a more derived control type is expected.
    /// </summary>
    public delegate string GetControlIDHandler<in T>(T control);
    public delegate string GetControlNameHandler<in T>(T control);

}
