using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Controls;
using Newtonsoft.Json.Linq;
using ReactNative.UIManager;

namespace SeldaNix.ReactNative.UIComponents.ShadowView
{
    /// <summary>
    /// Manages the ShadowViews in the application and handles communciation across 
    /// the JS/C++/C# bridge internally for views that have shadows.
    /// </summary>
    public class SeldaNixShadowViewManager : ShadowReactViewManager
    {
        /// <summary>
        /// React ShadowReactViewManager managed type name.
        /// </summary>
        public override string Name
        {
            get
            {
                // Overrides the base class's "RCTView", so JS must request this component by this
                // exact name.
                return "SeldaNixShadowView";
            }
        }

        /// <summary>
        /// Sets the shadow color of a SeldaNix view.
        /// </summary>
        /// <param name="view">The <see cref="ShadowBorderCanvas"/>.</param>
        /// <param name="color">The shadow color.</param>
        public override void SetShadowColor(ShadowBorderCanvas view, uint? color)
        {
            if (view == null)
                throw new ArgumentNullException("view");
            // Reuses the effect already on the view so that color, offset, opacity and blur set by
            // the other setters survive. Whichever setter runs first creates it, and every shadow
            // setter follows this pattern.
            var dropShadowEffect = view.ShadowBorderEffect as DropShadowEffect ?? new DropShadowEffect();
            if (color.HasValue)
                dropShadowEffect.Color = ColorHelpers.Parse(color.Value);
            else
                dropShadowEffect.ClearValue(DropShadowEffect.ColorProperty);
            // Assigning back is what attaches a newly created effect to the view.
            view.ShadowBorderEffect = dropShadowEffect;
        }

        /// <summary>
        /// Set the Drop Shadow Offset
        /// </summary>
        /// <param name="view">The <see cref="ShadowBorderCanvas"/>.</param>
        /// <param name="offset">The drop shadow offset</param>
        public override void SetShadowOffset(ShadowBorderCanvas view, JObject offset)
        {
            if (view == null)
                throw new ArgumentNullException("view");
            if (offset == null)
                throw new ArgumentNullException("offset");
            var dropShadowEffect = view.ShadowBorderEffect as DropShadowEffect ?? new DropShadowEffect();

            //Position function takes width and height values to set the x and y directions of the shadow
            double offsetX = offset.Value<double>("width");
            double offsetY = offset.Value<double>("height");
            // Converts the React offset vector to polar form. Width 3 and height 4 give Direction
            // ≈ -53.13 degrees and ShadowDepth 5. Width 0 and height 0 give 0 and 0.
            double angle = Math.Atan2(-offsetY, offsetX) * (180.0 / Math.PI);
            double depth = Math.Sqrt(Math.Pow(offsetX, 2) + Math.Pow(offsetY, 2));

            dropShadowEffect.Direction = angle;
            dropShadowEffect.ShadowDepth = depth;
            view.ShadowBorderEffect = dropShadowEffect;
        }

        /// <summary>
        /// Sets the Shadow Opacity
        /// </summary>
        /// <param name="view">The target View</param>
        /// <param name="opacity">The opacity</param>
        public override void SetShadowOpacity(ShadowBorderCanvas view, double opacity)
        {
            if (view == null)
                throw new ArgumentNullException("view");
            var dropShadowEffect = view.ShadowBorderEffect as DropShadowEffect ?? new DropShadowEffect();
            // Written as given; a WPF DropShadowEffect expects opacity between 0 and 1.
            dropShadowEffect.Opacity = opacity;
            view.ShadowBorderEffect = dropShadowEffect;
        }

        /// <summary>
        /// Sets the Shadow Radius - how much the light should "spread" from the source
        /// </summary>
        /// <param name="view">The target View</param>
        /// <param name="radius">The radius of the "blur"</param>
        public override void SetShadowRadius(ShadowBorderCanvas view, double radius)
        {
            if (view == null)
                throw new ArgumentNullException("view");
            var dropShadowEffect = view.ShadowBorderEffect as DropShadowEffect ?? new DropShadowEffect();
            dropShadowEffect.BlurRadius = radius;
            view.ShadowBorderEffect = dropShadowEffect;
        }

        /// <summary>
        /// Create a View Instance
        /// </summary>
        /// <param name="reactContext">The current Context</param>
        /// <returns>A ShadowBorderCanvas</returns>
        protected override ShadowBorderCanvas CreateViewInstance(ThemedReactContext reactContext)   
        {
            // Returns a new canvas on every call, so no effect or border object is shared between
            // instances created here.
            return new ShadowBorderCanvas();
        }

        /// <summary>
        /// Get the Shadow border from the view. This helper method is used since we need to extract
        /// the border that holds the shadow border view expected properties without modifying the original
        /// logic for borders
        /// </summary>
        /// <param name="view">The <see cref="BorderedCanvas"/> that contains the Shadow Border.</param>
        /// <returns>A shadow border, the inner border of the <see cref="BorderedCanvas"/></returns>
        protected Border GetShadowBorder(BorderedCanvas view)
        {
            if (view == null)
                throw new ArgumentNullException("view");
            // Takes the first UIAutomationBorder that has no child, so borders already holding
            // content are skipped.
            var shadowBorder = view.Children.OfType<global::ReactNative.Views.Image.UIAutomationBorder>().FirstOrDefault(x => x.Child == null);
            // A view without such a border throws rather than returning null.
            if (shadowBorder == null)
                throw new ArgumentNullException("view doesn't have any Borders");
            return shadowBorder;
        }

        /// <summary>
        /// Adds a child <see cref="UIElement"/> as a child of the views <see cref="Panel"/>.
        /// </summary>
        /// <param name="parent">The <see cref="UIElement"/>.</param>
        /// <param name="child">The <see cref="UIElement"/>.</param>
        /// <param name="index">The index.</param>
        public override void AddView(ShadowBorderCanvas parent, DependencyObject child, int index)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");
            if (child == null)
                throw new ArgumentNullException("child");
            var childView = child as UIElement;
            parent.Children.Insert(index, childView);
        }

        /// <summary>
        /// Gets the <see cref="UIElement"/> at the given index.
        /// </summary>
        /// <param name="parent">The <see cref="UIElement"/>.</param>
        /// <param name="index">The index.</param>
        /// <returns>The <see cref="UIElement"/>.</returns>
        public override DependencyObject GetChildAt(ShadowBorderCanvas parent, int index)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");

            // With 2 children, any index of 2 or more throws ArgumentOutOfRangeException before
            // the collection is touched.
            if (parent.Children.Count - 1 < index)
                throw new ArgumentOutOfRangeException("index", "index out of range");
            return parent.Children[index];
        }

        /// <summary>
        /// Removes the <see cref="UIElement"/> at the given index.
        /// </summary>
        /// <param name="parent">The <see cref="UIElement"/>.</param>
        /// <param name="index">The index.</param>
        public override void RemoveChildAt(ShadowBorderCanvas parent, int index)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");
            // Uses the same bound as GetChildAt: index must be below the child count.
            if (parent.Children.Count - 1 < index)
                throw new ArgumentOutOfRangeException("index", "index out of range");
            parent.Children.RemoveAt(index);
        }
    }
}
