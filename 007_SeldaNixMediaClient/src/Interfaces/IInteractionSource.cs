/*
 * Publishes mouse move, wheel, button and focus events to registered sinks, and accepts cursor
 * shape changes; as an IDisposable, its owner disposes it when the source is no longer needed.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using System;

namespace SeldaNix.MediaClient.Interfaces
{
    public interface IInteractionSource : IDisposable
    {
        event EventHandler<CollaborationMouseEventArgs> MouseMove;
        event EventHandler<CollaborationMouseWheelEventArgs> MouseWheel;
        event EventHandler<CollaborationMouseButtonEventArgs> MouseDown;
        event EventHandler<CollaborationMouseButtonEventArgs> MouseUp;
        event EventHandler GotFocus;
        event EventHandler LostFocus;

        void SetMouseCursor(CursorType type);
    }
}
