using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SeldaNix.Windows.Common;

namespace SeldaNix.MediaClient.WPF.WindowTracking
{
    /// <summary>
    /// WindowGeometry
    ///     Hold the visualization parameters of a window
    /// </summary>
    internal class WindowGeometry : VisualGeometry
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="window">Window handle wrapper</param>
        public WindowGeometry(HWNDWrapper window)
        {
            if (window == null)
            {
                throw new ArgumentNullException(nameof(window), "Window argument is required!");
            }

            this.Window = window;

            // Window size
            this.Bound = this.Window.WindowRect;
            // Check for blacklisted visibility 
            this.IsVisible =
                    Window.IsVisible &&
                    !BlackList.Instance.Match(this.Window) &&
                    !Window.IsTransparent;
        }

        /// <summary>
        /// Window
        ///     Window handle wrapper for the window
        /// </summary>
        public HWNDWrapper Window { get; }
        
        /// <summary>
        /// GetFrontWindows
        /// </summary>
        /// <returns></returns>
        public IEnumerable<WindowGeometry> GetFrontWindows()
        {
            // Finding child/sibling is a two-stage process:
            // 1. Walk through the windows in the parent space
            HWNDWrapper window = Window;
            // Previous siblings come first at each level, then the walk climbs through the
            // ancestors. This gathers windows above the tracked window in Z-order.
            while (window != null)
            {
                // Get previous siblings over Z-order
                HWNDWrapper prevSibling = window.GetPrevWindow();
                for (; prevSibling != null; prevSibling = prevSibling.GetPrevWindow())
                {
                    // The enumeration is lazy. Each window's geometry and blacklist check are
                    // evaluated only as the caller iterates.
                    yield return new WindowGeometry(prevSibling);
                }
                
                window = window.GetParentAncestor();
            }

            // 2. Walk through the windows in their own space 
            window = Window.GetChildWindow();

            // The window's own children are returned too, in GetNextWindow order.
            while (window != null)
            {
                yield return new WindowGeometry(window);

                window = window.GetNextWindow();
            }
        }

        /// <summary>
        /// CreateRegion
        ///     Create clipping region boundaries of a window
        /// </summary>
        /// <returns>Object that represents a window region</returns>
        public override HRGNWrapper CreateRegion()
        {
            // The region is built from the HWND, not from Bound, so it reflects the window's shape
            // at the time of this call.
            return new HRGNWrapper(this.Window.HWND);
        }

        public override string ToString()
        {
            return Window.ToString();
        }
    }
}
