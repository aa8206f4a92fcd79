/*
 * Wraps a media client as a session. The constructor subscribes to eleven of the client's events,
 * and each handler re-raises the same arguments from the session's own event of that kind, so
 * listeners see the session as sender. State, content share state and microphone level are read
 * live from the client rather than stored. Dispose removes every subscription, after which the
 * client no longer reaches the session and State reports Defunct.
 */
using System;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// The media session a media client connects: its state and events are the client's while the
    /// session lasts.
    /// </summary>
    internal sealed class MediaSession : DisposableObject, IMediaSession
    {
        /// <summary>
        /// The client whose events and state the session exposes; the constructor subscribes to it
        /// straight away, so it must be non-null.
        /// </summary>
        private readonly IMediaClient mediaClient;

        public event EventHandler<MediaSessionStateChangedEventArgs> StateChangedEvent;
        public event EventHandler<MediaSessionConnectingEventArgs> ConnectingEvent;
        public event EventHandler<MediaSessionConnectedEventArgs> ConnectedEvent;
        public event EventHandler<MediaSessionDisconnectingEventArgs> DisconnectingEvent;
        public event EventHandler<MediaSessionDisconnectedEventArgs> DisconnectedEvent;
        public event EventHandler<RemoteAudioEventArgs> RemoteAudioEvent;
        public event EventHandler<RemoteVideoEventArgs> RemoteVideoEvent;
        public event EventHandler<ContentStreamEventArgs> ContentStreamEvent;
        public event EventHandler<MediaLostEventArgs> MediaLostEvent;
        public event EventHandler<MediaRecoveredEventArgs> MediaRecoveredEvent;
        public event EventHandler<MediaDegradationEventArgs> MediaDegradationEvent;

        public MediaSession(IMediaClient mediaClient, MediaSessionConnectSettings settings) : base("MediaSession")
        {
            this.mediaClient = mediaClient;
            // Settings may be null: each meeting field then becomes null through the
            // null-conditional reads, while the id and name come from the base object created with
            // the name "MediaSession".
            SessionInfo = new MediaSessionInfo(ObjectId, ObjectName, settings?.MeetingId, settings?.MeetingUri, settings?.MeetingGuid);
            // These subscriptions keep the session reachable from the client until Dispose removes
            // them; each handler added here has a matching removal in Dispose.
            mediaClient.MediaSessionStateChangedEvent += OnStateChanged;
            mediaClient.ConnectingEvent += OnConnecting;
            mediaClient.ConnectedEvent += OnConnected;
            mediaClient.DisconnectingEvent += OnDisconnecting;
            mediaClient.DisconnectedEvent += OnDisconnected;
            mediaClient.RemoteAudioEvent += OnRemoteAudio;
            mediaClient.RemoteVideoEvent += OnRemoteVideo;
            mediaClient.ContentStreamEvent += OnContentStream;
            mediaClient.MediaLostEvent += OnMediaLost;
            mediaClient.MediaRecoveredEvent += OnMediaRecovered;
            mediaClient.MediaDegradationEvent += OnMediaDegradation;
        }

        public MediaSessionInfo SessionInfo { get; }

        /// <summary>
        /// After disposal the client is no longer consulted, so a disposed session reads Defunct
        /// whatever state the client is in.
        /// </summary>
        public MediaSessionState State => IsDisposed ? MediaSessionState.Defunct : mediaClient.MediaSessionState;

        /// <summary>
        /// When the client has no content share manager, None is reported.
        /// </summary>
        public ContentShareState ContentShareState => mediaClient.ContentShareManager?.ContentShareState ?? ContentShareState.None;

        public uint MicrophoneLevel => mediaClient.MicrophoneLevel;

        protected override void Dispose(bool disposing)
        {
            // Removal runs only when CheckDisposed reports the session not yet disposed, so a
            // repeated Dispose does not touch the client again; base.Dispose runs in both cases.
            if (!CheckDisposed())
            {
                mediaClient.MediaSessionStateChangedEvent -= OnStateChanged;
                mediaClient.ConnectingEvent -= OnConnecting;
                mediaClient.ConnectedEvent -= OnConnected;
                mediaClient.DisconnectingEvent -= OnDisconnecting;
                mediaClient.DisconnectedEvent -= OnDisconnected;
                mediaClient.RemoteAudioEvent -= OnRemoteAudio;
                mediaClient.RemoteVideoEvent -= OnRemoteVideo;
                mediaClient.ContentStreamEvent -= OnContentStream;
                mediaClient.MediaLostEvent -= OnMediaLost;
                mediaClient.MediaRecoveredEvent -= OnMediaRecovered;
                mediaClient.MediaDegradationEvent -= OnMediaDegradation;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Each forwarder puts the session in place of the client as sender and passes the
        /// arguments unchanged; with no listener on the session event the call does nothing.
        /// </summary>
        private void OnStateChanged(object sender, MediaSessionStateChangedEventArgs e) => StateChangedEvent?.Invoke(this, e);
        private void OnConnecting(object sender, MediaSessionConnectingEventArgs e) => ConnectingEvent?.Invoke(this, e);
        private void OnConnected(object sender, MediaSessionConnectedEventArgs e) => ConnectedEvent?.Invoke(this, e);
        private void OnDisconnecting(object sender, MediaSessionDisconnectingEventArgs e) => DisconnectingEvent?.Invoke(this, e);
        private void OnDisconnected(object sender, MediaSessionDisconnectedEventArgs e) => DisconnectedEvent?.Invoke(this, e);
        private void OnRemoteAudio(object sender, RemoteAudioEventArgs e) => RemoteAudioEvent?.Invoke(this, e);
        private void OnRemoteVideo(object sender, RemoteVideoEventArgs e) => RemoteVideoEvent?.Invoke(this, e);
        private void OnContentStream(object sender, ContentStreamEventArgs e) => ContentStreamEvent?.Invoke(this, e);
        private void OnMediaLost(object sender, MediaLostEventArgs e) => MediaLostEvent?.Invoke(this, e);
        private void OnMediaRecovered(object sender, MediaRecoveredEventArgs e) => MediaRecoveredEvent?.Invoke(this, e);
        private void OnMediaDegradation(object sender, MediaDegradationEventArgs e) => MediaDegradationEvent?.Invoke(this, e);
    }
}
