using SeldaNix.MediaClient.DTOs.Extensions;


namespace SeldaNix.MediaClient.DTOs.Rdc
{
    /// <summary>
    /// MouseCollaborationObject is one mouse entry/update. RDC host and client (SDK client and Media Lib) can then
    /// internally club update based on parameters like buffered interval, mouse position threshold etc.
    /// RDC engine will raise interval for client after buffered time/number of updates and if it is host then SDK can have call back based on 
    /// application for interval and application can accordingly report updates to engine. engine internally buffer updates based on these criterias and 
    /// then ships one single CollaborationObject which includes all mouse updates that were recorded in the last buffered interval. This class is not exposed
    /// out side of meeting media collaboration layer.
    /// </summary>
    public class MouseCollaborationObject : CollaborationObject
    {
        /// <summary>
        /// Gets or sets the position X.
        /// </summary>
        public ushort PosX { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether a mouse is moved, up, down or wheel is moved.
        /// </summary>
        public CollaborationEventType EventType { get; set; }

        /// <summary>
        /// Gets or sets the position Y.
        /// </summary>
        public ushort PosY { get; set; }

        /// <summary>
        /// Gets or sets the pressed mouse buttons like Left Button, Right Button etc. Gets or sets the changed mouse button during mouse up or down events.
        /// </summary>
        public MouseButtons PressedMouseButtons { get; set; }

        /// <summary>
        /// Gets or sets the mouse wheel delta X.
        /// </summary>
        public short WheelDeltaX { get; set; }
        /// <summary>
        /// Gets or sets the mouse wheel delta Y.
        /// </summary>
        public short WheelDeltaY { get; set; }
    }
}
