/*
 * A WPF ScrollViewer subclass that adds bindable brush and visibility settings for its scroll
 * bars, plus an opt-in mouse-wheel handler that scrolls vertically. Setting EnableMouseWheel to
 * true attaches that handler through the property-changed callback, and setting it to false
 * detaches it. The handler moves VerticalOffset by the wheel delta.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SeldaNix.UIComponents.ExtendedScroll
{
    public class ExtendedScrollViewer : ScrollViewer
    {
        // Using a DependencyProperty as the backing store for ScrollBarFill.  This enables animation, styling, binding, etc... 

        public static readonly DependencyProperty ScrollBarFillProperty =
            DependencyProperty.Register("ScrollBarFill", typeof(Brush), typeof(ExtendedScrollViewer), new PropertyMetadata(Brushes.Transparent));

        public static readonly DependencyProperty ScrollBarBorderProperty =
            DependencyProperty.Register("ScrollBarBorder", typeof(Brush), typeof(ExtendedScrollViewer), new PropertyMetadata(Brushes.Transparent));

        /// <summary>
        /// Both scroll-bar visibility values default to Collapsed, so they stay collapsed until
        /// set.
        /// </summary>
        public static readonly DependencyProperty VScrollBarVisibilityProperty =
            DependencyProperty.Register("VScrollBarVisibility", typeof(Visibility), typeof(ScrollViewer), new PropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty HScrollBarVisibilityProperty =
            DependencyProperty.Register("HScrollBarVisibility", typeof(Visibility), typeof(ScrollViewer), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// The default is false, so no wheel handler is attached until the property becomes true.
        /// </summary>
        public static readonly DependencyProperty EnableMouseWheelProperty =
            DependencyProperty.Register("EnableMouseWheel", typeof(bool), typeof(ExtendedScrollViewer), new PropertyMetadata(false, OnEnableMouseWheelChanged));

        /// <summary>
        /// Overriding the default style key makes WPF use a theme style keyed to this type instead
        /// of the base ScrollViewer template.
        /// </summary>
        static ExtendedScrollViewer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ExtendedScrollViewer), new FrameworkPropertyMetadata(typeof(ExtendedScrollViewer)));
        }

        public Brush ScrollBarFill
        {
            get { return (Brush)GetValue(ScrollBarFillProperty); }
            set { SetValue(ScrollBarFillProperty, value); }
        }

        public Brush ScrollBarBorder
        {
            get { return (Brush)GetValue(ScrollBarBorderProperty); }
            set { SetValue(ScrollBarBorderProperty, value); }
        }

        public Visibility VScrollBarVisibility
        {
            get { return (Visibility)GetValue(VScrollBarVisibilityProperty); }
            set { SetValue(VScrollBarVisibilityProperty, value); }
        }

        public Visibility HScrollBarVisibility
        {
            get { return (Visibility)GetValue(HScrollBarVisibilityProperty); }
            set { SetValue(HScrollBarVisibilityProperty, value); }
        }

        public bool EnableMouseWheel
        {
            get { return (bool)GetValue(EnableMouseWheelProperty); }
            set
            {
                SetValue(EnableMouseWheelProperty, value);
            }
        }

        private static void OnEnableMouseWheelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ExtendedScrollViewer thisObject = d as ExtendedScrollViewer;

            if (null == thisObject)
            {
                return;
            }

            bool isEnabled = (bool)e.NewValue;

            // Removing the handler first keeps repeated true assignments from attaching it twice.
            // A fresh delegate still matches the earlier one because delegates compare by target
            // and method.
            thisObject.RemoveHandler(UIElement.MouseWheelEvent, new RoutedEventHandler(thisObject.MouseWheelH));

            if (isEnabled)
            {
                // Passing true for handledEventsToo lets the handler run even after child elements
                // have marked the wheel event handled.
                thisObject.AddHandler(UIElement.MouseWheelEvent, new RoutedEventHandler(thisObject.MouseWheelH), true);
            }
        }

        private void MouseWheelH(object sender, RoutedEventArgs e)
        {
            // The cast holds because this handler is only attached for MouseWheelEvent.
            double numberOfClicks = ((System.Windows.Input.MouseWheelEventArgs)(e)).Delta;
            double currentPosition = this.VerticalOffset;
            // Subtracting the delta makes an upward wheel (positive delta) scroll toward the top.
            // For example, offset 300 with delta 120 gives 180.
            this.ScrollToVerticalOffset(currentPosition - numberOfClicks);
            return;
        }
    }
}
