using System;
using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaFacade.Interfaces
{
    /// <summary>
    /// Represents an interface for MediaEventSource.
    /// </summary>
    public interface IMediaEventSource : IEventSource
    {
        /// <summary>
        /// Occurs upon finishing the initialization.
        /// </summary>
        event EventHandler<MediaClientInitializedEventArgs> InitializedEvent;

        /// <summary>
        /// Occurs upon finishing the deinitialization.
        /// </summary>
        event EventHandler<MediaClientDeinitializedEventArgs> DeinitializedEvent;

        /// <summary>
        /// Occurs when video capture event is raised.
        /// </summary>
        event EventHandler<VideoCaptureEventArgs> CaptureEvent;

        /// <summary>
        /// Occurs when the DCPConnectionStatusEvent is raised.
        /// </summary>
        event EventHandler<DCPConnectionStatusEventArgs> DCPConnectionStatusEvent;

        /// <summary>
        /// Occurs upon connecting to a media session.
        /// </summary>
        event EventHandler<MediaSessionConnectedEventArgs> ConnectedEvent;

        /// <summary>
        /// Occurs upon disconnecting a media session.
        /// </summary>
        event EventHandler<MediaSessionDisconnectedEventArgs> DisconnectedEvent;

        /// <summary>
        /// Occurs upon attaching a media device.
        /// </summary>
        event EventHandler<MediaDeviceAttachedEventArgs> MediaDeviceAttachedEvent;

        /// <summary>
        /// Occurs upon any media device error notification.
        /// </summary>
        event EventHandler<MediaDeviceErrorEventArgs> MediaDeviceErrorEvent;

        /// <summary>
        /// Occurs upon capturing a photo to a file.
        /// </summary>
        event EventHandler<PhotoCaptureToFileCompletedEventArgs> PhotoCaptureToFileCompletedEvent;

        /// <summary>
        /// Occurs when the local audio status changes.
        /// </summary>
        event EventHandler<LocalAudioEventArgs> LocalAudioEvent;

        /// <summary>
        /// Occurs when the local video status changes.
        /// </summary>
        event EventHandler<LocalVideoEventArgs> LocalVideoEvent;

        /// <summary>
        /// Occurs when the collaboration token status changes.
        /// </summary>
        event EventHandler<CollaborationTokenEventArgs> CollaborationTokenEvent;

        /// <summary>
        /// Occurs upon collaboration token revoke completion.
        /// </summary>
        event EventHandler<CollaborationTokenRevokeCompletedEventArgs> CollaborationTokenRevokeCompletedEvent;

        /// <summary>
        /// Occurs when content share status changes.
        /// </summary>
        event EventHandler<ContentShareEventArgs> ContentShareEvent;

        /// <summary>
        /// Occurs when audio content share status is changed.
        /// </summary>
        event EventHandler<AudioContentShareEventArgs> AudioContentShareEvent;

        /// <summary>
        /// Occurs upon remote audio stream status changes.
        /// </summary>
        event EventHandler<RemoteAudioEventArgs> RemoteAudioEvent;

        /// <summary>
        /// Occurs upon remote video stream status changes.
        /// </summary>
        event EventHandler<RemoteVideoEventArgs> RemoteVideoEvent;

        /// <summary>
        /// Occurs when content stream status changes.
        /// </summary>
        event EventHandler<ContentStreamEventArgs> ContentStreamEvent;

        /// <summary>
        /// Occurs when the DCP connection in the session is lost.
        /// </summary>
        event EventHandler<MediaLostEventArgs> MediaLostEvent;

        /// <summary>
        /// Occurs when the DCP connection in the session is recovered.
        /// </summary>
        event EventHandler<MediaRecoveredEventArgs> MediaRecoveredEvent;

        /// <summary>
        /// Occurs upon media degradation event notification.
        /// </summary>
        event EventHandler<MediaDegradationEventArgs> MediaDegradationEvent;

        /// <summary>
        /// Occurs when the video resources are limited.
        /// </summary>
        event EventHandler<VideoResourcesLimitedEventArgs> VideoResourcesLimitedEvent;

        /// <summary>
        /// Occurs when the video quality index is changed.
        /// </summary>
        event EventHandler<VideoQualityIndexChangedEventArgs> VideoQualityIndexChangedEvent;

        /// <summary>
        /// Occurs when the video effect states are changed.
        /// </summary>
        event EventHandler<VideoEffectsEventArgs> VideoEffectsEvent;

        /// <summary>
        /// Occurs when the video stream layout is changed.
        /// </summary>
        event EventHandler<VideoStreamLayoutChangedEventArgs> VideoStreamLayoutChangedEvent;

        /// <summary>
        /// Occurs when the video share session connected.
        /// </summary>
        event EventHandler<VideoShareSessionOpenEventArgs> VideoShareSessionOpened;

        /// <summary>
        /// Occurs when the video share session closed.
        /// </summary>
        event EventHandler<VideoShareSessionCloseEventArgs> VideoShareSessionClosed;

        /// <summary>
        /// Occurs when the video share sesstion paly.
        /// </summary>
        event EventHandler<VideoShareSessionPlayEventArgs> VideoShareSessionPlay;

        /// <summary>
        /// Occurs when the video share session pause.
        /// </summary>
        event EventHandler<VideoShareSessionPauseEventArgs> VideoShareSessionPause;

        /// <summary>
        /// Occurs when the analytics data event is raised.
        /// </summary>
        event EventHandler<AnalyticsDataEventArgs> AnalyticsDataEvent;

        /// <summary>
        /// Occurs when the audio conference status changes.
        /// </summary>
        event EventHandler<AudioConferenceEventArgs> AudioConferenceEvent;
    }
}
