using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Newtonsoft.Json.Linq;
using ReactNative.UIManager;
using ReactNative.UIManager.Annotations;

namespace SeldaNix.ReactNative.UIComponents
{
    /// <summary>
    /// A view whose background is a linear gradient of the given colours, from the start point to
    /// the end point (both relative, 0 to 1); it holds React children.
    /// </summary>
    public sealed class LinearGradientManager : ViewParentManager<Canvas>
    {
        /// <inheritdoc/>
        public override string Name => "BVLinearGradient";

        /// <inheritdoc/>
        protected override Canvas CreateViewInstance(ThemedReactContext reactContext)
        {
            return new Canvas { Background = new LinearGradientBrush { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1) } };
        }

        /// <summary>
        /// Sets the colours; without locations they are spread evenly.
        /// </summary>
        [ReactProp("colors")]
        public void SetColors(Canvas view, uint[] colors)
        {
            var brush = GetBrush(view);
            brush.GradientStops.Clear();
            colors = colors ?? new uint[0];
            for (var i = 0; i < colors.Length; i++)
            {
                brush.GradientStops.Add(new GradientStop(ColorHelpers.Parse(colors[i]), colors.Length > 1 ? (double)i / (colors.Length - 1) : 0));
            }
        }

        /// <summary>
        /// Sets where each colour stands, in the order of the colours.
        /// </summary>
        [ReactProp("locations")]
        public void SetLocations(Canvas view, double[] locations)
        {
            var brush = GetBrush(view);
            for (var i = 0; i < Math.Min(brush.GradientStops.Count, locations?.Length ?? 0); i++)
            {
                brush.GradientStops[i].Offset = locations[i];
            }
        }

        /// <summary>
        /// Sets the start point, { x, y }.
        /// </summary>
        [ReactProp("startPoint")]
        public void SetStartPoint(Canvas view, JObject point)
        {
            GetBrush(view).StartPoint = ToPoint(point, new Point(0.5, 0));
        }

        /// <summary>
        /// Sets the end point, { x, y }.
        /// </summary>
        [ReactProp("endPoint")]
        public void SetEndPoint(Canvas view, JObject point)
        {
            GetBrush(view).EndPoint = ToPoint(point, new Point(0.5, 1));
        }

        /// <inheritdoc/>
        public override void AddView(Canvas parent, DependencyObject child, int index) => parent.Children.Insert(index, (UIElement)child);

        /// <inheritdoc/>
        public override DependencyObject GetChildAt(Canvas parent, int index) => parent.Children[index];

        /// <inheritdoc/>
        public override int GetChildCount(Canvas parent) => parent.Children.Count;

        /// <inheritdoc/>
        public override void RemoveAllChildren(Canvas parent) => parent.Children.Clear();

        /// <inheritdoc/>
        public override void RemoveChildAt(Canvas parent, int index) => parent.Children.RemoveAt(index);

        private static LinearGradientBrush GetBrush(Canvas view)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }

            return (LinearGradientBrush)view.Background;
        }

        private static Point ToPoint(JObject point, Point fallback)
        {
            return point == null ? fallback : new Point(point.Value<double>("x"), point.Value<double>("y"));
        }
    }
}
