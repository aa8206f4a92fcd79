// Stand-in for react-native-windows: view types that view managers build on.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ReactNative.Views.Scroll
{
    public enum ScrollEventType
    {
        BeginDrag,
        EndDrag,
        MomentumBegin,
        MomentumEnd,
        Scroll,
    }

    /// <summary>The core scroll view manager; named by other managers' messages only.</summary>
    public class ReactScrollViewManager
    {
    }
}

namespace ReactNative.Views.Image
{
    /// <summary>A border that screen readers see.</summary>
    public class UIAutomationBorder : Border
    {
    }
}

namespace ReactNative.UIManager
{
    /// <summary>A canvas with a border, drawn by an inner <see cref="Views.Image.UIAutomationBorder"/> made when first needed.</summary>
    public class BorderedCanvas : Canvas
    {
        private Views.Image.UIAutomationBorder border;

        protected Border Border
        {
            get
            {
                if (border == null)
                {
                    border = new Views.Image.UIAutomationBorder();
                    Children.Insert(0, border);
                    SizeChanged += (s, e) => { border.Width = ActualWidth; border.Height = ActualHeight; };
                }
                return border;
            }
        }

        public Brush BorderBrush
        {
            get => border?.BorderBrush;
            set => Border.BorderBrush = value;
        }

        public Thickness BorderThickness
        {
            get => border?.BorderThickness ?? default(Thickness);
            set => Border.BorderThickness = value;
        }

        public CornerRadius CornerRadius
        {
            get => border?.CornerRadius ?? default(CornerRadius);
            set => Border.CornerRadius = value;
        }
    }
}
