using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using SeldaNix.MediaClient.WPF.EventArgs;

namespace SeldaNix.MediaClient.WPF.Controls
{
    /// <summary>
    /// The view of shared content: it can zoom and scroll, and while collaboration events are
    /// enabled it passes the mouse input on to the remote desktop control session.
    /// </summary>
    public class CollaborationVideoControl : VideoControl
    {
        private double scaleFactor = 1.0;

        public event EventHandler<ScaleFactorChangedEventArgs> ScaleFactorChanged;

        public event CollaborationMouseButtonEventHandler CollaborationMouseDown;

        public event CollaborationMouseButtonEventHandler CollaborationMouseUp;

        public event CollaborationMouseEventHandler CollaborationMouseMove;

        public event CollaborationMouseWheelEventHandler CollaborationMouseWheel;

        public double MinScaleFactor { get; set; } = 1.0;

        public double MaxScaleFactor { get; set; } = 1.0;

        /// <summary>
        /// Gets or sets the zoom, kept between <see cref="MinScaleFactor"/> and
        /// <see cref="MaxScaleFactor"/>; a change raises <see cref="ScaleFactorChanged"/>.
        /// </summary>
        public double ScaleFactor
        {
            get => scaleFactor;
            set
            {
                var clamped = Math.Max(MinScaleFactor, Math.Min(MaxScaleFactor, value));
                if (Math.Abs(clamped - scaleFactor) < double.Epsilon)
                {
                    return;
                }

                scaleFactor = clamped;
                ScaleFactorChanged?.Invoke(this, new ScaleFactorChangedEventArgs(scaleFactor));
            }
        }

        public bool EnableScaleMode { get; set; }

        public bool EnableDoubleClick { get; set; }

        public double DoubleClickScaleMultiplier { get; set; } = 1.0;

        public double HorizontalOffset { get; set; }

        public double VerticalOffset { get; set; }

        /// <summary>
        /// Gets how far the zoomed content can scroll sideways.
        /// </summary>
        public double ScrollableWidth => Math.Max(0.0, ActualWidth * ScaleFactor - ActualWidth);

        /// <summary>
        /// Gets how far the zoomed content can scroll up and down.
        /// </summary>
        public double ScrollableHeight => Math.Max(0.0, ActualHeight * ScaleFactor - ActualHeight);

        public Color ScrollThumbColor { get; set; }

        public Color ScrollThumbBorderColor { get; set; }

        public bool EnableCollaborationEvents { get; set; }

        public Cursor CollaborationCursorType
        {
            get => Cursor;
            set => Cursor = value;
        }

        public bool IsViewFocused => IsKeyboardFocusWithin;

        /// <summary>
        /// Gets the size of the frames of the bound source (0 while none is bound).
        /// </summary>
        public double FrameWidth => MediaFrameSource?.SourceInfo?.VideoFrameFormat?.Width ?? 0;

        public double FrameHeight => MediaFrameSource?.SourceInfo?.VideoFrameFormat?.Height ?? 0;

        /// <summary>
        /// Zooms to the given factor keeping the point at the centre of the view where it is.
        /// </summary>
        public void PinCenterAndScale(double newScaleFactor)
        {
            var oldScaleFactor = ScaleFactor;
            var centerX = (HorizontalOffset + ActualWidth / 2.0) / oldScaleFactor;
            var centerY = (VerticalOffset + ActualHeight / 2.0) / oldScaleFactor;
            ScaleFactor = newScaleFactor;
            HorizontalOffset = Math.Max(0.0, Math.Min(ScrollableWidth, centerX * ScaleFactor - ActualWidth / 2.0));
            VerticalOffset = Math.Max(0.0, Math.Min(ScrollableHeight, centerY * ScaleFactor - ActualHeight / 2.0));
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            if (EnableCollaborationEvents)
            {
                CollaborationMouseDown?.Invoke(this, ToButtonArgs(e));
            }
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            if (EnableCollaborationEvents)
            {
                CollaborationMouseUp?.Invoke(this, ToButtonArgs(e));
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (EnableCollaborationEvents)
            {
                CollaborationMouseMove?.Invoke(this, new CollaborationMouseEventArgs(e.GetPosition(this),
                    State(e.LeftButton), State(e.MiddleButton), State(e.RightButton), State(e.XButton1), State(e.XButton2),
                    ActualWidth, ActualHeight, FrameWidth, FrameHeight, HorizontalOffset, VerticalOffset));
            }
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            if (EnableCollaborationEvents)
            {
                CollaborationMouseWheel?.Invoke(this, new CollaborationMouseWheelEventArgs(e.Delta, e.GetPosition(this),
                    State(e.LeftButton), State(e.MiddleButton), State(e.RightButton), State(e.XButton1), State(e.XButton2),
                    ActualWidth, ActualHeight, FrameWidth, FrameHeight, HorizontalOffset, VerticalOffset));
            }
        }

        private CollaborationMouseButtonEventArgs ToButtonArgs(MouseButtonEventArgs e)
        {
            return new CollaborationMouseButtonEventArgs(State(e.ButtonState), (SeldaNix.MediaClient.DTOs.MouseButton)e.ChangedButton, e.ClickCount, e.GetPosition(this),
                State(e.LeftButton), State(e.MiddleButton), State(e.RightButton), State(e.XButton1), State(e.XButton2),
                ActualWidth, ActualHeight, FrameWidth, FrameHeight, HorizontalOffset, VerticalOffset);
        }

        // The media client's button enums carry WPF's values.
        private static SeldaNix.MediaClient.DTOs.MouseButtonState State(MouseButtonState state) => (SeldaNix.MediaClient.DTOs.MouseButtonState)state;
    }
}
