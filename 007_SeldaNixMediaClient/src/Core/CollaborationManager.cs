using System;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// The media client's collaboration manager: holds its remote desktop control and video share
    /// session managers.
    /// </summary>
    internal sealed class CollaborationManager : ICollaborationManager
    {
        public event EventHandler<InteractionSinkEventArgs> SessionUpdated;

        public CollaborationManager(IRdcManager rdcManager, IVideoShareSessionManager videoShareSessionManager)
        {
            RdcManager = rdcManager;
            VideoShareSessionManager = videoShareSessionManager;
        }

        public IRdcManager RdcManager { get; }

        public IVideoShareSessionManager VideoShareSessionManager { get; }

        public IInteractionSink GetActiveSession() => RdcManager?.GetSession();
    }
}
