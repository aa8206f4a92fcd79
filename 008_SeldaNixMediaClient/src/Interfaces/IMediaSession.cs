using System;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Provides a way to create, start and manage media streams.
    /// </summary>
    public interface IMediaSession : IDisposableObject, IObjectBase
    {
        /// <summary>
        /// Occurs when the media session state has been changed.
        /// </summary>
        event EventHandler<MediaSessionStateChangedEventArgs> StateChangedEvent;

        /// <summary>
        /// Occurs when the media session is in process of being connected.
        /// </summary>
        event EventHandler<MediaSessionConnectingEventArgs> ConnectingEvent;

        /// <summary>
        /// Occurs when the media session has been connected.
        /// </summary>
        event EventHandler<MediaSessionConnectedEventArgs> ConnectedEvent;

        /// <summary>
        /// Occurs when the media session is in process of being disconnected.
        /// </summary>
        event EventHandler<MediaSessionDisconnectingEventArgs> DisconnectingEvent;

        /// <summary>
        /// Occurs when the media session has been disconnected.
        /// </summary>
        event EventHandler<MediaSessionDisconnectedEventArgs> DisconnectedEvent;

        /// <summary>
        /// Occurs when audio data is received from a remote audio source.
        /// </summary>
        event EventHandler<RemoteAudioEventArgs> RemoteAudioEvent;

        /// <summary>
        /// Occurs when video data is received from a remote video source.
        /// </summary>
        event EventHandler<RemoteVideoEventArgs> RemoteVideoEvent;

        /// <summary>
        /// Occurs when content data is received from a remote content source.
        /// </summary>
        event EventHandler<ContentStreamEventArgs> ContentStreamEvent;

        /// <summary>
        /// Occurs when all media stream has been lost on the media session.
        /// </summary>
        event EventHandler<MediaLostEventArgs> MediaLostEvent;

        /// <summary>
        /// Occurs when media stream has been recovered on the media session.
        /// </summary>
        event EventHandler<MediaRecoveredEventArgs> MediaRecoveredEvent;

        /// <summary>
        /// Occurs when media is being degraded on the media session.
        /// </summary>
        event EventHandler<MediaDegradationEventArgs> MediaDegradationEvent;

        /// <summary>
        /// Gets the media session info object.
        /// </summary>
        MediaSessionInfo SessionInfo { get; }

        /// <summary>
        /// Gets the media session state.
        /// </summary>
        MediaSessionState State { get; }

        /// <summary>
        /// Gets the media session's content share state.
        /// </summary>
        ContentShareState ContentShareState { get; }

        /// <summary>
        /// Gets the local capture audio level of the microphone on the media session
        /// </summary>
        uint MicrophoneLevel { get; }
    }
}
