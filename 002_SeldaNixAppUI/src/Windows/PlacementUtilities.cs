using System.Windows;
using System.Windows.Media;

namespace SeldaNix.Windows.Common.Utilities
{
    /// <summary>
    /// Converts window placements between device pixels and WPF units.
    /// </summary>
    public static class PlacementUtilities
    {
        /// <summary>
        /// Converts a rectangle in device pixels into the WPF units of the visual's display; unchanged
        /// when the visual has no presentation source yet.
        /// </summary>
        public static Rect AdjustRectForDPI(Visual visual, Rect rect)
        {
            var source = visual == null ? null : PresentationSource.FromVisual(visual);
            if (source?.CompositionTarget == null)
            {
                return rect;
            }

            var fromDevice = source.CompositionTarget.TransformFromDevice;
            return new Rect(fromDevice.Transform(rect.TopLeft), fromDevice.Transform(rect.BottomRight));
        }
    }
}
