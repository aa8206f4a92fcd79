using SeldaNix.MediaClient.Events;
using System;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Public interface for the collaboration manager.
    /// </summary>
    public interface ICollaborationManager
    {
        /// <summary>
        /// Event raised when any part of a session changes
        /// </summary>
        event EventHandler<InteractionSinkEventArgs> SessionUpdated;

        /// <summary>
        /// Reference to the Rdc Manager for remote control functionality
        /// </summary>
        IRdcManager RdcManager { get; }

        /// <summary>
        /// Reference to the Video Share Session Manager for video share functionality
        /// </summary>
        IVideoShareSessionManager VideoShareSessionManager { get; }

        /// <summary>
        /// Get the active (SessionActive) session if it exists
        /// </summary>
        /// <returns>Active Session or null if down</returns>
        IInteractionSink GetActiveSession();
    }
}
