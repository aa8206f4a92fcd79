 /*
  * Describes a media session from the outside: read-only session info, overall and content-share
  * state, and microphone level, plus events for state changes, the connection lifecycle, remote
  * audio and video, content streams, and media loss, recovery and degradation.
  */
 using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using System;

namespace SeldaNix.MediaClient.Interfaces
{
    public interface IMediaSession : IDisposableObject, IObjectBase
    {
        event EventHandler<MediaSessionStateChangedEventArgs> StateChangedEvent;

        event EventHandler<MediaSessionConnectingEventArgs> ConnectingEvent;

        event EventHandler<MediaSessionConnectedEventArgs> ConnectedEvent;

        /// <summary>
        /// Each connection phase has its own event next to the general state-change event, so a
        /// subscriber can listen for one phase only.
        /// </summary>
        event EventHandler<MediaSessionDisconnectingEventArgs> DisconnectingEvent;

        event EventHandler<MediaSessionDisconnectedEventArgs> DisconnectedEvent;

        event EventHandler<RemoteAudioEventArgs> RemoteAudioEvent;

        event EventHandler<RemoteVideoEventArgs> RemoteVideoEvent;

        event EventHandler<ContentStreamEventArgs> ContentStreamEvent;

        event EventHandler<MediaLostEventArgs> MediaLostEvent;

        event EventHandler<MediaRecoveredEventArgs> MediaRecoveredEvent;

        event EventHandler<MediaDegradationEventArgs> MediaDegradationEvent;

        MediaSessionInfo SessionInfo { get; }

        MediaSessionState State { get; }

        ContentShareState ContentShareState { get; }

        /// <summary>
        /// The level is unsigned, so it can never be negative.
        /// </summary>
        uint MicrophoneLevel { get; }
    }
}
