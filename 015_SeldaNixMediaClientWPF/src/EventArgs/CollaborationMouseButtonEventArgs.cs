using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.WPF.EventArgs
{
    /// <summary>
    /// Semantic Mouse Button event arguments with buttons identified.
    /// </summary>
    public class CollaborationMouseButtonEventArgs : CollaborationMouseEventArgs
    {
        /// <summary>
        /// Changed Button state.
        /// For ButtonUp event, it is Released.
        /// For ButtonDown event, it is Pressed.
        /// For MawButton with Repeat, it is most of the times Pressed.
        /// </summary>
        public MouseButtonState ButtonState { get; }

        /// <summary>
        /// Mouse Button which changed the state
        /// For example it could be Left or Right mouse button.
        /// </summary>
        public MouseButton ChangedButton { get; }

        /// <summary>
        /// Click Count at what a Left or Right mouse button was last clicked in a row.
        /// </summary>
        public int ClickCount { get; }

        /// <summary>
        /// Constructs Mouse Button event arguments.
        /// </summary>
        /// <param name="buttonState">Changed Button state.For ButtonUp event, it is Released.For ButtonDown event, it is Pressed.For MawButton with Repeat, it is most of the times Pressed.</param>
        /// <param name="changedButton">Mouse Button which changed the state For example it could be Left or Right mouse button.</param>
        /// <param name="clickCount">Click Count at what a Left or Right mouse button was last clicked in a row.</param>
        /// <param name="position">Position of mouse inside RDCControl, at wich this event occured.</param>
        /// <param name="leftButton">The state of the Left Mouse Button in the moment of the event reporting.</param>
        /// <param name="middleButton">The state of the Middle Mouse Button in the moment of the event reporting.</param>
        /// <param name="rightButton">The state of the Right Mouse Button in the moment of the event reporting.</param>
        /// <param name="xButton1">The state of the first Extra Mouse Button in the moment of the event reporting.</param>
        /// <param name="xButton2">The state of the second Extra Mouse Button in the moment of the event reporting.</param>
        public CollaborationMouseButtonEventArgs(MouseButtonState buttonState, MouseButton changedButton, int clickCount, System.Windows.Point position, MouseButtonState leftButton, MouseButtonState middleButton, MouseButtonState rightButton, MouseButtonState xButton1, MouseButtonState xButton2,
            double controlWidth, double controlHeight, double frameWidth, double frameHeight, double offsetX, double offsetY)
            : base(position, leftButton, middleButton, rightButton, xButton1, xButton2, controlWidth, controlHeight, frameWidth, frameHeight, offsetX, offsetY)
        {
            // The values are stored exactly as given, with no check against the per-button states
            // held by the base class. The ChangedButton state is therefore not guaranteed to match
            // the matching LeftButton, RightButton or other property. Get-only properties make the
            // object immutable after construction, so every handler sees the same values.
            ButtonState = buttonState;
            // A MouseButton value outside the defined enum members is accepted here as it is,
            // since no range check is made.
            ChangedButton = changedButton;
            // Any int is kept, including zero or a negative number. A double click would arrive as
            // 2, with ButtonState Pressed, on the second press.
            ClickCount = clickCount;
        }
    }
}
