using ReactNative.UIManager;
using ReactNative.UIManager.Annotations;
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace SeldaNix.ReactNative.UIComponents.ShadowView
{
    /// <summary>
    /// A view manager responsible for rendering views with shadows.
    /// </summary>
    /// <remarks>
    /// This class is more or less a copy and paste from the ReactViewManager class
    /// </remarks>
    public class ShadowReactViewManager : ViewParentManager<ShadowBorderCanvas>
    {
        /// <summary>
        /// Member values must follow the order of names in the borderRadius ReactPropGroup. The
        /// index passed to SetBorderRadius is the position of the prop name in that list and is
        /// cast to this enum.
        /// </summary>
        private enum Radius
        {
            All = 0,
            TopLeft = 1,
            TopRight = 2,
            BottomLeft = 3,
            BottomRight = 4,
        }

        /// <summary>
        /// Follows the same rule as Radius, matched to the borderWidth ReactPropGroup order:
        /// borderWidth 0, Left 1, Right 2, Top 3, Bottom 4.
        /// </summary>
        private enum Width
        {
            All = 0,
            Left = 1,
            Right = 2,
            Top = 3,
            Bottom = 4,
        }

        /// <summary>
        /// One manager per view keeps the other corners and edges when a single prop changes.
        /// Entries are created lazily by the setters and removed in OnDropViewInstance.
        /// </summary>
        private readonly ViewKeyedDictionary<ShadowBorderCanvas, CornerRadiusManager> borderedCanvasToRadii =
            new ViewKeyedDictionary<ShadowBorderCanvas, CornerRadiusManager>();

        private readonly ViewKeyedDictionary<ShadowBorderCanvas, ThicknessManager> borderedCanvasToThickness =
            new ViewKeyedDictionary<ShadowBorderCanvas, ThicknessManager>();

        /// <summary>
        /// The name of the view manager.
        /// </summary>
        public override string Name
        {
            get
            {
                // This is the core React view name; subclasses override it to register under their
                // own name.
                return "RCTView";
            }
        }

        /// <summary>
        /// Creates the ShadowBorderCanvas on the JS call stack
        /// </summary>
        /// <param name="reactContext"></param>
        /// <returns>A ShadowBorderCanvas</returns>
        protected override ShadowBorderCanvas CreateViewInstance(ThemedReactContext reactContext)
        {
            return new ShadowBorderCanvas();
        }

        /// <summary>
        /// A React Property setter for setting whether or not this view is "Collapsible"
        /// </summary>
        /// <param name="view">The View</param>
        /// <param name="collapsible">Whether or not this view should be Collapsed</param>
        [ReactProp("collapsable")]
        public void SetCollapsible(ShadowBorderCanvas view, bool collapsible)
        {
            if (view == null)
                throw new ArgumentNullException("view");
        }

        /// <summary>
        /// A React Property setter allowing the view to be "Accessible" (ie. recognized by screen readers and other tools)
        /// </summary>
        /// <param name="view">The View</param>
        /// <param name="accessible">Whether or not this View should expose information to accessiblity tools.</param>
        [ReactProp("accessible")]
        public void SetAccessible(ShadowBorderCanvas view, bool accessible)
        {
            if (view == null)
                throw new ArgumentNullException("view");
        }

        /// <summary>
        /// Sets the border radius of the <see cref="BorderedCanvas" />.
        /// </summary>
        /// <param name="view">The view instance.</param>
        /// <param name="index">The index represeting the edge.</param>
        /// <param name="radius">The border radius.</param>
        [ReactPropGroup("borderRadius", "borderTopLeftRadius", "borderTopRightRadius", "borderBottomLeftRadius", "borderBottomRightRadius")]
        public void SetBorderRadius(ShadowBorderCanvas view, int index, double? radius)
        {
            if (view == null)
                throw new ArgumentNullException("view");
            CornerRadiusManager manager;
            // The first radius prop for a view creates its manager, so later props add to the same
            // state.
            if (!borderedCanvasToRadii.TryGetValue(view, out manager))
            {
                manager = new CornerRadiusManager();
                borderedCanvasToRadii.AddOrUpdate(view, manager);
            }

            var value = radius;

            // Enum values and the slots passed to the manager differ: BottomLeft is 3 here but
            // slot 0. Reordering either side changes which corner is set. Unknown indices leave
            // the manager unchanged but still reapply its radius.
            switch ((Radius)index)
            {
                case Radius.All:
                    manager.Set(8, value);
                    break;
                case Radius.TopLeft:
                    manager.Set(1, value);
                    break;
                case Radius.BottomLeft:
                    manager.Set(0, value);
                    break;
                case Radius.TopRight:
                    manager.Set(2, value);
                    break;
                case Radius.BottomRight:
                    manager.Set(3, value);
                    break;
                default:
                    break;
            }

            // The whole CornerRadius is recomputed from the manager on every call, not just the
            // changed corner.
            view.CornerRadius = manager.AsCornerRadius();
        }

        /// <summary>
        /// Sets the background color of the view.
        /// </summary>
        /// <param name="view">The view instance.</param>
        /// <param name="color">The background color.</param>
        [ReactProp("backgroundColor", CustomType = "Color")]
        public void SetBackgroundColor(ShadowBorderCanvas view, uint? color)
        {
            if (view == null)
                throw new ArgumentNullException("view");
            // A null color clears the brush instead of leaving the previous one.
            view.Background = color.HasValue
                ? new SolidColorBrush(ColorHelpers.Parse(color.Value))
                : null;
        }

        /// <summary>
        /// Sets the border color of the view.
        /// </summary>
        /// <param name="view">The view instance.</param>
        /// <param name="color">The border color.</param>
        [ReactProp("borderColor", CustomType = "Color")]
        public void SetBorderColor(ShadowBorderCanvas view, uint? color)
        {
            if (view == null)
                throw new ArgumentNullException("view");
            view.BorderBrush = color.HasValue
                ? new SolidColorBrush(ColorHelpers.Parse(color.Value))
                : null;
        }

        /// <summary>
        /// Sets the border width.
        /// </summary>
        /// <param name="view">The view instance.</param>
        /// <param name="index">The index of the edge.</param>
        /// <param name="width">The border width.</param>
        [ReactPropGroup("borderWidth", "borderLeftWidth", "borderRightWidth", "borderTopWidth", "borderBottomWidth")]
        public void SetBorderWidth(ShadowBorderCanvas view, int index, double? width)
        {
            if (view == null)
                throw new ArgumentNullException("view");

            ThicknessManager manager;
            if (!borderedCanvasToThickness.TryGetValue(view, out manager))
            {
                manager = new ThicknessManager();
                borderedCanvasToThickness.AddOrUpdate(view, manager);
            }

            var value = width;

            // As with radii, enum values and manager slots differ: Right is 2 in both, but Top is
            // 3 here and slot 1 in the manager.
            switch ((Width)index)
            {
                case Width.All:
                    manager.Set(8, value);
                    break;
                case Width.Left:
                    manager.Set(0, value);
                    break;
                case Width.Right:
                    manager.Set(2, value);
                    break;
                case Width.Top:
                    manager.Set(1, value);
                    break;
                case Width.Bottom:
                    manager.Set(3, value);
                    break;
                default:
                    break;
            }

            // Rebuilt from all stored edges each time.
            view.BorderThickness = manager.AsThickness();
        }

        /// <summary>
        /// Called when view is detached.
        /// </summary>
        /// <param name="reactContext"></param>
        /// <param name="view">The view.</param>
        public override void OnDropViewInstance(ThemedReactContext reactContext, ShadowBorderCanvas view)
        {
            // Removing the entries stops the dictionaries from holding dropped views. A prop
            // arriving afterwards would start from a fresh manager.
            base.OnDropViewInstance(reactContext, view);
            borderedCanvasToRadii.Remove(view);
            borderedCanvasToThickness.Remove(view);
        }

        /// <summary>
        /// Adds a child view at the given index.
        /// </summary>
        /// <param name="parent">The parent view.</param>
        /// <param name="child">The child view.</param>
        /// <param name="index">The index.</param>
        public override void AddView(ShadowBorderCanvas parent, System.Windows.DependencyObject child, int index)
        {
            // Both arguments are checked before the type test, so a null child is reported as
            // ArgumentNullException rather than as a type mismatch.
            if (child == null)
                throw new ArgumentNullException("child");

            if (parent == null)
                throw new ArgumentNullException("parent");

            // Only UIElements can live in a Panel's Children, so other DependencyObjects are
            // rejected before the insert.
            var viewToAdd = child as System.Windows.UIElement;
            if (viewToAdd == null)
            {

                throw new ArgumentOutOfRangeException(
                    string.Format(
                        "Child of type '{0}' is not assignable to '{1}'.",
                        child.GetType(),
                        typeof(System.Windows.UIElement)));
            }

            // Inserts at the requested index; an index above the child count throws from the
            // collection.
            parent.Children.Insert(index, viewToAdd);
        }

        /// <summary>
        /// Gets the view at the given index.
        /// </summary>
        /// <param name="parent">The parent view.</param>
        /// <param name="index">The index.</param>
        /// <returns>The view.</returns>
        public override System.Windows.DependencyObject GetChildAt(ShadowBorderCanvas parent, int index)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");

            // An index outside 0 to count minus 1 throws ArgumentOutOfRangeException from the
            // collection.
            return parent.Children[index];
        }

        /// <summary>
        /// Gets the child count of the parent view.
        /// </summary>
        /// <param name="parent">The view.</param>
        /// <returns>The child count.</returns>
        public override int GetChildCount(ShadowBorderCanvas parent)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");

            return parent.Children.Count;
        }

        /// <summary>
        /// Removes all children from the parent.
        /// </summary>
        /// <param name="parent"></param>
        public override void RemoveAllChildren(ShadowBorderCanvas parent)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");

            parent.Children.Clear();
        }

        /// <summary>
        /// Removes the child at the given index.
        /// </summary>
        /// <param name="parent">The parent view.</param>
        /// <param name="index">The index to remove.</param>
        public override void RemoveChildAt(ShadowBorderCanvas parent, int index)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");

            // An out-of-range index throws from the collection, the same as in GetChildAt.
            parent.Children.RemoveAt(index);
        }
    }
}
