using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SeldaNix.MediaClient.Utilities;

namespace SeldaNix.WindowTracking.WindowTracking
{
    /// <summary>
    /// Screen-space bounds of a WPF element, used both for the tracked control and for elements
    /// drawn in front of it.
    /// </summary>
    internal class ControlGeometry : IVisualGeometry
    {
        /// <summary>
        /// Elements, and brushes, whose opacity is below this value are treated as see-through and
        /// do not block.
        /// </summary>
        public static double OpacityThreshold { get; set; }
        
        #region IVisualData members

        public ControlGeometry(UIElement control)
        {
            if (control == null)
                throw new ArgumentNullException(nameof(control), "Control argument is required!");

            Control = control;

            Size size = Control.RenderSize;

            // An element that has not been laid out gets empty bounds and so cuts nothing from the
            // region.
            if (Double.IsNaN(size.Width) || Double.IsNaN(size.Height) || size.IsEmpty)
            {
                Bounds = default(RECT);
            }
            else
            {
                POINT topLeft = Transform.VisualToScreen(Control, new System.Windows.Point(0.0, 0.0));

                POINT bottomRight = Transform.VisualToScreen(Control, new System.Windows.Point(size.Width, size.Height));

                Bounds = new RECT(topLeft, bottomRight);
            }

            IsVisible = true;
        }

        public RECT Bounds { get; }

        public bool IsVisible { get; }

        public HWNDWrapper Window
        {
            get
            {
                Window window = VisualTreeUtilities.FindAncestor<Window>(Control);

                return (window == null) ? null : HWNDWrapperFactory.Create(window);
            }
        }

        public UIElement Control { get; }

        #endregion

        /// <summary>
        /// Walks the window's visual tree and collects the elements that come after the tracked
        /// control in walk order and cover it. Returning false from the predicate skips an
        /// element's children.
        /// </summary>
        public IEnumerable<ControlGeometry> GetFrontControls()
        {
            List<ControlGeometry> list = new List<ControlGeometry>();
            bool videoControlFound = false;

            //
            // traverse up from the video control
            //

            Window window = VisualTreeUtilities.FindAncestor<Window>(Control);

            Dictionary<UIElement, double> effectiveOpacityCache = new Dictionary<UIElement, double>();

            Predicate<UIElement> predicate = item =>
            {
                // Everything before the tracked control, and the control itself, is only passed
                // through; collection starts with the element after it.
                if (videoControlFound == false)
                {
                    //
                    // it's this control, continue walking the visual tree
                    //

                    videoControlFound = item.Equals(Control);

                    return true;
                }

                if (item is Image imageItem && imageItem.Name == "PART_Image")
                {
                    //
                    // filter "Preview" controls
                    //

                    return false;
                }

                // Any ScrollViewer other than the one named PART_Scroll counts as one solid
                // blocker, and its contents are not inspected.
                if (item is ScrollViewer scrollView && scrollView.Name != "PART_Scroll")
                {
                    //
                    // ideally we should check to make sure that it's not a "refreshing" control
                    // but... essentially, the only ScrollViewers we care about blocking are the 
                    // ones that scroll the entire content display area
                    //

                    list.Add(new ControlGeometry(item));

                    return false;
                }

                // An element that is not hit-test visible is not collected, but its children may
                // still be.
                if (item.IsHitTestVisible == false)
                {
                    //
                    // this control is not hittable... skip it
                    //

                    return true;
                }

                if (item.IsVisible == false || CalculateEffectiveOpacity(item, effectiveOpacityCache) < OpacityThreshold)
                {
                    //
                    // the control is either not visible or doesn't meet the specified opacity requirements... skip it
                    //

                    return false;
                }

                // A container without a solid background lets the content show through, so only
                // its children are considered.
                if (contentTypes.Exists(x => x.IsAssignableFrom(item.GetType())))
                {
                    if (HasBackground(item))
                    {
                        //
                        // this is a "content" control and it is a "solid" UI element
                        // The problem is that we don't know it's the type of content this container is "containing"
                        // wherever it found an assignable type from the list provided....
                        // so assume anything that is a ScrollViewer, Border, or !Panel (other than canvas) is the content control
                        //

                        list.Add(new ControlGeometry(item));

                        //
                        // continue traversal if this element is not clipping to bounds
                        //

                        return (item.ClipToBounds == false);
                    }

                    //
                    // the content control doesn't actually "block" the content (ie. transparent background) so continue traversal
                    //

                    return true;
                }

                // Controls are taken whole; their children would only add area already inside
                // them.
                if (controlTypes.Exists(x => x.IsAssignableFrom(item.GetType())))
                {
                    list.Add(new ControlGeometry(item));

                    return false;
                }

                return true;
            };

            //
            // enumerate the candidate controls
            //

            VisualTreeUtilities.Walk(window, predicate);

            return list;
        }

        #region Private

        private static List<Type> controlTypes;
        private static List<Type> contentTypes;

        private static bool HasBackground(UIElement element)
        {
            PropertyInfo backgroundProperty = element.GetType().GetProperty("Background");

            if (backgroundProperty == null)
                return false;

            var background = backgroundProperty.GetValue(element, null);

            if (background == null)
                return false;

            if (background is SolidColorBrush brush)
            {
                // A brush blocks only when both its own opacity and its colour's alpha reach the
                // threshold. Brushes that are not solid colours always count as blocking.
                return ((brush != Brushes.Transparent) && (brush.Opacity >= OpacityThreshold) && (brush.Color.ScA >= OpacityThreshold));
            }

            return true;
        }

        /// <summary>
        /// Multiplies opacities up the ancestor chain and stops at the first ancestor already
        /// cached. For example, opacity 0.5 under a cached ancestor worth 0.8 gives 0.4. Adding the
        /// element itself means it cannot be computed twice per walk.
        /// </summary>
        private static double CalculateEffectiveOpacity(UIElement element, Dictionary<UIElement, double> effectiveOpacityCache)
        {
            double result = 1.0;

            foreach (UIElement ancesstor in VisualTreeUtilities.GetAncestors<UIElement>(element))
            {
                if (effectiveOpacityCache.TryGetValue(ancesstor, out double value))
                {
                    result *= value * ancesstor.Opacity;
                    break;
                }

                result *= ancesstor.Opacity;
            }

            effectiveOpacityCache.Add(element, result);

            return result;
        }

        #endregion

        #region Debugging

        public HRGNWrapper CreateRegion()
        {
            return new HRGNWrapper(Bounds);
        }

        public override string ToString()
        {
            return Control.ToString();
        }

        public string ToExtendedString()
        {
            string controlName = (Control as FrameworkElement)?.Name;

            string name = string.IsNullOrEmpty(controlName) ? string.Empty : controlName;

            return $"Control: {{ {name}({Control.GetType().Name})" +
                   $", Bounds: {Bounds}" +
                   " }";
        }

        #endregion
    }
}
