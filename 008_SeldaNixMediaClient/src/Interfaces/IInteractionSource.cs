using System;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Interface between view and MC - Implement and register into a MC.IInteractionSink to send Remote
    /// Desktop Control interactions to Host
    /// </summary>
    public interface IInteractionSource : IDisposable
    {
        /// <summary>
        /// Fired when the mouse moves over the view in which this interface is implemented
        /// </summary>
        event EventHandler<CollaborationMouseEventArgs> MouseMove;

        /// <summary>
        /// Fired when the mouse wheel is scrolled over the view in which this interface is implemented
        /// </summary>
        event EventHandler<CollaborationMouseWheelEventArgs> MouseWheel;

        /// <summary>
        /// Fired when a mouse button is pressed over the view in which this interface is implemented
        /// </summary>
        event EventHandler<CollaborationMouseButtonEventArgs> MouseDown;

        /// <summary>
        /// Fired when a mouse button is released over the view in which this interface is implemented
        /// </summary>
        event EventHandler<CollaborationMouseButtonEventArgs> MouseUp;

        /// <summary>
        /// Fired when the view gets keyboard focus. Host will reject specified keys received 
        /// when this view doesn't have focus.
        /// This is most effective when the view handles all key events.
        /// </summary>
        event EventHandler GotFocus;

        /// <summary>
        /// Fired when the view loses keyboard focus. Host will reject specified keys received 
        /// when this view doesn't have focus.
        /// This is most effective when the view handles all key events.
        /// </summary>
        event EventHandler LostFocus;

        /// <summary>
        /// Tells the view to change the mouse cursor
        /// </summary>
        /// <param name="type">New mouse cursor type</param>
        void SetMouseCursor(CursorType type);
    }
}
