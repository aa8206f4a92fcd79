using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.WPF.EventArgs
{
    /// <summary>
    /// Semantic Mouse Wheel event arguments.
    /// </summary>
    public class CollaborationMouseWheelEventArgs : CollaborationMouseEventArgs
    {
        /// <summary>
        /// Delta.
        /// </summary>
        public int Delta { get; }

        /// <summary>
        /// Constructs Mouse Wheel event arguments.
        /// </summary>
        /// <param name="delta">Wheel turning steps.</param>
        /// <param name="position">Position of mouse inside RDCControl, at wich this event occured.</param>
        /// <param name="leftButton">The state of the Left Mouse Button in the moment of the event reporting.</param>
        /// <param name="middleButton">The state of the Middle Mouse Button in the moment of the event reporting.</param>
        /// <param name="rightButton">The state of the Right Mouse Button in the moment of the event reporting.</param>
        /// <param name="xButton1">The state of the first Extra Mouse Button in the moment of the event reporting.</param>
        /// <param name="xButton2">The state of the second Extra Mouse Button in the moment of the event reporting.</param>
        public CollaborationMouseWheelEventArgs(int delta, System.Windows.Point position, MouseButtonState leftButton, MouseButtonState middleButton, MouseButtonState rightButton, MouseButtonState xButton1, MouseButtonState xButton2,
            double controlWidth, double controlHeight, double frameWidth, double frameHeight, double offsetX, double offsetY)
            : base(position, leftButton, middleButton, rightButton, xButton1, xButton2, controlWidth, controlHeight, frameWidth, frameHeight, offsetX, offsetY)
        {
            // The delta is kept exactly as passed, with no scaling or sign change, so its sign
            // still gives the direction of the turn. Under the usual WPF convention one wheel
            // notch is 120, so two notches toward the user arrive as -240. Zero is accepted.
            Delta = delta;
        }
    }
}
