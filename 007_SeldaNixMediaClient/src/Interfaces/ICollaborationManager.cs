/*
 * Exposes collaboration parts: the remote desktop control manager, the video share session
 * manager, the currently active interaction sink, and an event raised when a session is updated.
 */
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.Events;
using System;

namespace SeldaNix.MediaClient.Interfaces
{
    public interface ICollaborationManager
    {
        event EventHandler<InteractionSinkEventArgs> SessionUpdated;
        RdcManager RdcManager { get; }
        IVideoShareSessionManager VideoShareSessionManager { get; }

        IInteractionSink GetActiveSession();

    }
}
