using System;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.WPF.EventArgs
{
    /// <summary>
    /// Mouse "in a context in time and space" event arguments.
    /// </summary>
    public class CollaborationMouseEventArgs : System.EventArgs
    {
        /// <summary>
        /// Constructs Mouse event arguments.
        /// </summary>
        /// <param name="position">Position of mouse inside RDCControl, at wich this event occured.</param>
        /// <param name="leftButton">The state of the Left Mouse Button in the moment of the event reporting.</param>
        /// <param name="middleButton">The state of the Middle Mouse Button in the moment of the event reporting.</param>
        /// <param name="rightButton">The state of the Right Mouse Button in the moment of the event reporting.</param>
        public CollaborationMouseEventArgs(System.Windows.Point position, MouseButtonState leftButton, MouseButtonState middleButton, MouseButtonState rightButton, MouseButtonState xButton1, MouseButtonState xButton2,
            double controlWidth, double controlHeight, double frameWidth, double frameHeight, double offsetX, double offsetY)
	    {
            // Every field is assigned once here and never changes afterwards, because all
            // properties are get-only. One instance can be passed to several handlers without one
            // of them altering what the others read.
            Position = position;
            // Each button state is a snapshot taken when the event was reported. It may differ
            // from the live mouse state by the time a handler reads it.
            LeftButton = leftButton;
            MiddleButton = middleButton;
            RightButton = rightButton;
            // XButton1 and XButton2 are required by the constructor even though its documentation
            // comment lists only three buttons.
            XButton1 = xButton1;
            XButton2 = xButton2;
            ControlWidth = controlWidth;
            ControlHeight = controlHeight;
            FrameWidth = frameWidth;
            FrameHeight = frameHeight;
            OffsetX = offsetX;
            OffsetY = offsetY;
        }

        /// <summary>
        /// Position of mouse inside RDCControl, at wich this event occured.
        /// </summary>
        public System.Windows.Point Position { get; }

        /// <summary>
        /// The state of the Left Mouse Button in the moment of the event reporting.
        /// </summary>
        public MouseButtonState LeftButton { get; }

        /// <summary>
        /// The state of the Middle Mouse Button in the moment of the event reporting.
        /// </summary>
        public MouseButtonState MiddleButton { get; }

        /// <summary>
        /// The state of the Right Mouse Button in the moment of the event reporting.
        /// </summary>
        public MouseButtonState RightButton { get; }

        /// <summary>
        /// The state of the first Extra Mouse Button in the moment of the event reporting.
        /// </summary>
        public MouseButtonState XButton1 { get; }

        /// <summary>
        /// The state of the second Extra Mouse Button in the moment of the event reporting.
        /// </summary>
        public MouseButtonState XButton2 { get; }

        /// <summary>
        /// Gets the view's size: <see cref="Position"/> is in its units.
        /// </summary>
        public double ControlWidth { get; }

        public double ControlHeight { get; }

        /// <summary>
        /// Gets the size of the video frame shown in the view (0 while no frame source is bound).
        /// </summary>
        public double FrameWidth { get; }

        public double FrameHeight { get; }

        /// <summary>
        /// Gets how far the zoomed view is scrolled.
        /// </summary>
        public double OffsetX { get; }

        public double OffsetY { get; }
    }
}
