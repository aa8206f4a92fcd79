using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace SeldaNix.AppUI.Behaviors
{
    /// <summary>
    /// Scalable font behavior to scale the size of the text to fit into the container.
    /// </summary>
    public class ScalableFontSizeBehavior : Behavior<TextBlock>
    {
        public static readonly DependencyProperty MaxWindowWidthProperty = DependencyProperty.Register("MaxWindowWidth", typeof(double), typeof(ScalableFontSizeBehavior));
        public static readonly DependencyProperty ParentContainerPaddingProperty = DependencyProperty.Register("ParentContainerPadding", typeof(Thickness), typeof(ScalableFontSizeBehavior));

        /// <summary>
        /// Lower bound for the shrink loop so that it always ends.
        /// </summary>
        private const double MinFontSize = 1.0;

        /// <summary>
        /// Gets and sets value of the max width of the parent window.
        /// </summary>
        public double MaxWindowWidth
        {
            get { return (double)GetValue(MaxWindowWidthProperty); }
            set { SetValue(MaxWindowWidthProperty, value); }
        }

        /// <summary>
        /// Gets and sets value of the parent container's padding.
        /// </summary>
        public Thickness ParentContainerPadding
        {
            get { return (Thickness)GetValue(ParentContainerPaddingProperty); }
            set { SetValue(ParentContainerPaddingProperty, value); }
        }

        /// <summary>
        /// When overridden in a derived class, this method is called after the behavior is attached.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.Loaded += AssociatedObjectLoaded;
        }

        /// <summary>
        /// When overridden in a derived class, this method is called when the behavior is being detached.
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();

            AssociatedObject.Loaded -= AssociatedObjectLoaded;
        }

        /// <summary>
        /// Event handler to handle the FrameworkElement_Loaded event of the FrameworkElement control.
        /// </summary>
        /// <param name="sender">The control on which the event is raised.</param>
        /// <param name="e">Instance containing the event data.</param>
        private void AssociatedObjectLoaded(object sender, RoutedEventArgs e)
        {
            // Steps down one point per pass until the measured width fits or the floor of 1 is
            // reached. A 20-point label in a 200-wide window with 10 padding each side keeps
            // shrinking while its width is 180 or more. Runs only on Loaded, so later text or
            // width changes are not refitted.
            while (IsTextTrimmed() && AssociatedObject.FontSize > MinFontSize)
            {
                AssociatedObject.FontSize -= 1.0;
            }
        }

        /// <summary>
        /// Checks whether the text is clipped or not
        /// </summary>
        /// <returns>Returns whether the text is clipped or not</returns>
        private bool IsTextTrimmed()
        {
            // Measuring with unbounded space gives the natural single-line width, not the width
            // the layout would clip to.
            AssociatedObject.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            // Counts as trimmed when the width left after padding is no larger than the text's
            // width, so equal widths still shrink. With MaxWindowWidth left at 0, every positive
            // width counts as trimmed.
            return ((MaxWindowWidth - (ParentContainerPadding.Left + ParentContainerPadding.Right)) <= AssociatedObject.DesiredSize.Width);
        }
    }
}
