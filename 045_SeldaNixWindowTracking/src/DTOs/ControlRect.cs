/*
 * Describes a WPF UIElement as a named rectangle, named from its FrameworkElement Name and runtime
 * type and sized by its RenderSize, mapped to screen.
 */
using SeldaNix.MediaClient.Utilities;
using System.Windows;
using System.Windows.Controls;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;
using Size = System.Windows.Size;

namespace SeldaNix.WindowTracking.DTOs
{
    public class ControlRect : NamedRect
    {
        private readonly UIElement element;
        public ControlRect(UIElement element)
        {
            this.element = element;
        }
        protected override string ComputeName()
        {
            // A Button named "ok" gives "Control: { ok(Button) }". A non-FrameworkElement gets an
            // empty name part.
            return "Control: { " + ((element as FrameworkElement)?.Name ?? string.Empty) + "(" + element.GetType().Name + ") }";
        }
        protected override RECT ComputeRect()
        {
            Size size = this.element.RenderSize;

            // A NaN or empty size becomes 0x0, so the rectangle is a point at the element's origin
            // and not Rect.Empty.
            if (double.IsNaN(size.Width) || double.IsNaN(size.Height) || size.IsEmpty)
            {
                size = default(Size);
            }

            return Transform.VisualToScreen(this.element, new Rect(size));
        }
        protected override NamedRect Clone()
        {
            return new ControlRect(this.element);
        }
    }
}
