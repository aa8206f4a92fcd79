using System;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.DTOs.Rdc;

namespace SeldaNix.MediaClient.Events
{
    /// <summary>
    /// Event arguments: a remote desktop control session changed (the message kind and its data).
    /// </summary>
    [Serializable]
    public sealed class RDCSessionUpdatedEventArgs : EventArgs
    {
        public MessageType MessageType { get; set; }

        public string Data { get; set; }
    }

    /// <summary>
    /// The session info of a connected media session, and the constructor the protocol's
    /// MediaClientEventsAdapter builds the event with.
    /// </summary>
    public sealed partial class MediaSessionConnectedEventArgs
    {
        public MediaSessionConnectedEventArgs(IResult result, MediaSessionConnectSettings settings, MediaSessionInfo info)
        {
            Result = result;
            Settings = settings;
            SessionInfo = info;
        }

        /// <summary>
        /// The session that was connected.
        /// </summary>
        public MediaSessionInfo SessionInfo { get; set; }
    }
}
