namespace SeldaNix.MediaClient.Interfaces
{
    using System;

    using SeldaNix.MediaClient.Events;

    /// <summary>
    /// Interface for managing backend media events.
    /// </summary>
    public interface IMediaEventManager
    {
        #region Events

        /// <summary>
        /// Event raised when a MEDIA_SESSION_INITIALIZED message is received.
        /// </summary>
        event EventHandler<MediaClientInitializedEventArgs> InitializedEvent;

        /// <summary>
        /// Event raised when a MEDIA_SESSION_DEINITIALIZED message is received.
        /// </summary>
        event EventHandler<MediaClientDeinitializedEventArgs> DeinitializedEvent;

        /// <summary>
        /// Event raised when a MEDIA_CAPTURE message is received.
        /// </summary>
        event EventHandler<MediaCaptureEventArgs> CaptureEvent;

        /// <summary>
        /// Event raised when a MEDIA_SESSION_CONNECTED message is received.
        /// </summary>
        event EventHandler<MediaSessionConnectedEventArgs> ConnectedEvent;

        /// <summary>
        /// Event raised when a MEDIA_SESSION_DISCONNECTED message is received.
        /// </summary>
        event EventHandler<MediaSessionDisconnectedEventArgs> DisconnectedEvent;

        /// <summary>
        /// Event raised when a MEDIA_DEVICE_ATTACHED message is received.
        /// </summary>
        event EventHandler<MediaDeviceAttachedEventArgs> MediaDeviceAttachedEvent;

        /// <summary>
        /// Event raised when a MEDIA_DEVICE_ERROR message is received.
        /// </summary>
        event EventHandler<MediaDeviceErrorEventArgs> MediaDeviceErrorEvent;

        /// <summary>
        /// Event raised when a LOCAL_AUDIO message is received.
        /// </summary>
        event EventHandler<LocalAudioEventArgs> LocalAudioEvent;

        /// <summary>
        /// Event raised when a LOCAL_VIDEO message is received.
        /// </summary>
        event EventHandler<LocalVideoEventArgs> LocalVideoEvent;

        /// <summary>
        /// Event raised when a CONTENT_SHARE message is received.
        /// </summary>
        event EventHandler<ContentShareEventArgs> ContentShareEvent;

        /// <summary>
        /// Event raised when a REMOTE_AUDIO message is received.
        /// </summary>
        event EventHandler<RemoteAudioEventArgs> RemoteAudioEvent;

        /// <summary>
        /// Event raised when a REMOTE_VIDEO message is received.
        /// </summary>
        event EventHandler<RemoteVideoEventArgs> RemoteVideoEvent;

        /// <summary>
        /// Event raised when a REMOTE_CONTENT message is received.
        /// </summary>
        event EventHandler<ContentStreamEventArgs> ContentStreamEvent;

        /// <summary>
        /// Event raised when a MEDIA_LOST message is received.
        /// </summary>
        event EventHandler<MediaLostEventArgs> MediaLostEvent;

        /// <summary>
        /// Event raised when media is recovered.
        /// </summary>
        event EventHandler<MediaRecoveredEventArgs> MediaRecoveredEvent;

        #endregion Events

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this is disposed.
        /// </summary>
        bool IsDisposed { get; }

        /// <summary>
        /// Gets a value indicating whether this is initialized.
        /// </summary>
        bool IsInitialized { get; }

        #endregion Properties
    }
}
