using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaFacade.Interfaces
{
    /// <summary>
    /// Represents an interface to emit events occurred in MediaFacade.
    /// </summary>
    public interface IMediaEventEmitter
    {
        /// <summary>
        /// Raises the InitializedEvent event asynchronously.
        /// </summary>
        /// <param name="args">MediaClientInitializedEventArgs data.</param>
        void RaiseInitializedEvent(MediaClientInitializedEventArgs args);

        /// <summary>
        /// Raises the InitializedEvent event.
        /// </summary>
        /// <param name="args">MediaClientInitializedEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseInitializedEvent(MediaClientInitializedEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the DeinitializedEvent event asynchronously.
        /// </summary>
        /// <param name="args">MediaClientDeinitializedEventArgs data.</param>
        void RaiseDeinitializedEvent(MediaClientDeinitializedEventArgs args);

        /// <summary>
        /// Raises the DeinitializedEvent event.
        /// </summary>
        /// <param name="args">MediaClientDeinitializedEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseDeinitializedEvent(MediaClientDeinitializedEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the CaptureEvent event asynchronously.
        /// </summary>
        /// <param name="args">VideoCaptureEventArgs data.</param>
        void RaiseCaptureEvent(VideoCaptureEventArgs args);

        /// <summary>
        /// Raises the CaptureEvent event.
        /// </summary>
        /// <param name="args">VideoCaptureEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseCaptureEvent(VideoCaptureEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the ConnectedEvent event asynchronously.
        /// </summary>
        /// <param name="args">MediaSessionConnectedEventArgs data.</param>
        void RaiseConnectedEvent(MediaSessionConnectedEventArgs args);

        /// <summary>
        /// Raises the ConnectedEvent event.
        /// </summary>
        /// <param name="args">MediaSessionConnectedEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseConnectedEvent(MediaSessionConnectedEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the DisconnectedEvent event asynchronously.
        /// </summary>
        /// <param name="args">MediaSessionDisconnectedEventArgs data.</param>
        void RaiseDisconnectedEvent(MediaSessionDisconnectedEventArgs args);

        /// <summary>
        /// Raises the DisconnectedEvent event.
        /// </summary>
        /// <param name="args">MediaSessionDisconnectedEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseDisconnectedEvent(MediaSessionDisconnectedEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the MediaDeviceAttachedEvent event asynchronously.
        /// </summary>
        /// <param name="args">MediaDeviceAttachedEventArgs data.</param>
        void RaiseMediaDeviceAttachedEvent(MediaDeviceAttachedEventArgs args);

        /// <summary>
        /// Raises the MediaDeviceAttachedEvent event.
        /// </summary>
        /// <param name="args">MediaDeviceAttachedEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseMediaDeviceAttachedEvent(MediaDeviceAttachedEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the MediaDeviceErrorEvent event asynchronously.
        /// </summary>
        /// <param name="args">MediaDeviceErrorEventArgs data.</param>
        void RaiseMediaDeviceErrorEvent(MediaDeviceErrorEventArgs args);

        /// <summary>
        /// Raises the MediaDeviceErrorEvent event.
        /// </summary>
        /// <param name="args">MediaDeviceErrorEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseMediaDeviceErrorEvent(MediaDeviceErrorEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the PhotoCaptureToFileCompletedEvent event asynchronously.
        /// </summary>
        /// <param name="args">PhotoCaptureToFileCompletedEventArgs data.</param>
        void RaisePhotoCaptureToFileCompletedEvent(PhotoCaptureToFileCompletedEventArgs args);

        /// <summary>
        /// Raises the LocalAudioEvent event asynchronously.
        /// </summary>
        /// <param name="args">LocalAudioEventArgs data.</param>
        void RaiseLocalAudioEvent(LocalAudioEventArgs args);

        /// <summary>
        /// Raises the LocalAudioEvent event.
        /// </summary>
        /// <param name="args">LocalAudioEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseLocalAudioEvent(LocalAudioEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the LocalVideoEvent event asynchronously.
        /// </summary>
        /// <param name="args">LocalVideoEventArgs data.</param>
        void RaiseLocalVideoEvent(LocalVideoEventArgs args);

        /// <summary>
        /// Raises the LocalVideoEvent event.
        /// </summary>
        /// <param name="args">LocalVideoEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseLocalVideoEvent(LocalVideoEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the CollaborationTokenEvent event asynchronously.
        /// </summary>
        /// <param name="args">CollaborationTokenEventArgs data.</param>
        void RaiseCollaborationTokenEvent(CollaborationTokenEventArgs args);

        /// <summary>
        /// Raises the CollaborationTokenEvent event.
        /// </summary>
        /// <param name="args">CollaborationTokenEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseCollaborationTokenEvent(CollaborationTokenEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the CollaborationTokenRevokeCompletedEvent event asynchronously.
        /// </summary>
        /// <param name="args">CollaborationTokenRevokeCompletedEventArgs data.</param>
        void RaiseCollaborationTokenRevokeCompletedEvent(CollaborationTokenRevokeCompletedEventArgs args);

        /// <summary>
        /// Raises the CollaborationTokenRevokeCompletedEvent event.
        /// </summary>
        /// <param name="args">CollaborationTokenRevokeCompletedEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseCollaborationTokenRevokeCompletedEvent(CollaborationTokenRevokeCompletedEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the ContentShareEvent event asynchronously.
        /// </summary>
        /// <param name="args">ContentShareEventArgs data.</param>
        void RaiseContentShareEvent(ContentShareEventArgs args);

        /// <summary>
        /// Raises the ContentShareEvent event.
        /// </summary>
        /// <param name="args">ContentShareEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseContentShareEvent(ContentShareEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the AudioContentShareEvent event asynchronously.
        /// </summary>
        /// <param name="args">AudioContentShareEventArgs data.</param>
        void RaiseAudioContentShareEvent(AudioContentShareEventArgs args);

        /// <summary>
        /// Raises the AudioContentShareEvent event.
        /// </summary>
        /// <param name="args">AudioContentShareEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseAudioContentShareEvent(AudioContentShareEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the RemoteAudioEvent event asynchronously.
        /// </summary>
        /// <param name="args">RemoteAudioEventArgs data.</param>
        void RaiseRemoteAudioEvent(RemoteAudioEventArgs args);

        /// <summary>
        /// Raises the RemoteAudioEvent event.
        /// </summary>
        /// <param name="args">RemoteAudioEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseRemoteAudioEvent(RemoteAudioEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the RemoteVideoEvent event asynchronously.
        /// </summary>
        /// <param name="args">RemoteVideoEventArgs data.</param>
        void RaiseRemoteVideoEvent(RemoteVideoEventArgs args);

        /// <summary>
        /// Raises the RemoteVideoEvent event.
        /// </summary>
        /// <param name="args">RemoteVideoEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseRemoteVideoEvent(RemoteVideoEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the ContentStreamEvent event asynchronously.
        /// </summary>
        /// <param name="args">ContentStreamEventArgs data.</param>
        void RaiseContentStreamEvent(ContentStreamEventArgs args);

        /// <summary>
        /// Raises the ContentStreamEvent event.
        /// </summary>
        /// <param name="args">ContentStreamEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseContentStreamEvent(ContentStreamEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the MediaLostEvent event asynchronously.
        /// </summary>
        /// <param name="args">MediaLostEventArgs data.</param>
        void RaiseMediaLostEvent(MediaLostEventArgs args);

        /// <summary>
        /// Raises the MediaLostEvent event.
        /// </summary>
        /// <param name="args">MediaLostEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseMediaLostEvent(MediaLostEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the MediaRecoveredEvent event asynchronously.
        /// </summary>
        /// <param name="args">MediaRecoveredEventArgs data.</param>
        void RaiseMediaRecoveredEvent(MediaRecoveredEventArgs args);

        /// <summary>
        /// Raises the MediaRecoveredEvent event.
        /// </summary>
        /// <param name="args">MediaRecoveredEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseMediaRecoveredEvent(MediaRecoveredEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the MediaDegradationEvent event asynchronously.
        /// </summary>
        /// <param name="args">MediaDegradationEventArgs data.</param>
        void RaiseMediaDegradationEvent(MediaDegradationEventArgs args);

        /// <summary>
        /// Raises the MediaDegradationEvent event.
        /// </summary>
        /// <param name="args">MediaDegradationEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseMediaDegradationEvent(MediaDegradationEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the UpdateMediaFlowEvents event asynchronously.
        /// </summary>
        /// <param name="mediaFlowState">Media flow state being updated.</param>
        void RaiseUpdateMediaFlowEvents(MediaClient.DTOs.MediaFlowState mediaFlowState);

        /// <summary>
        /// Raises the UpdateMediaFlowEvents event.
        /// </summary>
        /// <param name="mediaFlowState">Media flow state being updated.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseUpdateMediaFlowEvents(MediaClient.DTOs.MediaFlowState mediaFlowState, bool raiseAsync);

        /// <summary>
        /// Raises the VideoResourcesLimitedEvent event asynchronously.
        /// </summary>
        /// <param name="args">VideoResourcesLimitedEventArgs data.</param>
        void RaiseVideoResourcesLimitedEvent(VideoResourcesLimitedEventArgs args);

        /// <summary>
        /// Raises the VideoQualityIndexChangedEvent event asynchronously.
        /// </summary>
        /// <param name="args">VideoQualityIndexChangedEventArgs data.</param>
        void RaiseVideoQualityIndexChangedEvent(VideoQualityIndexChangedEventArgs args);

        /// <summary>
        /// Raises the VideoQualityIndexChangedEvent event.
        /// </summary>
        /// <param name="args">VideoQualityIndexChangedEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseVideoQualityIndexChangedEvent(VideoQualityIndexChangedEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the VideoEffectsEvent event asynchronously.
        /// </summary>
        /// <param name="args">VideoEffectsEventArgs data.</param>
        void RaiseVideoEffectsEvent(VideoEffectsEventArgs args);

        /// <summary>
        /// Raises the VideoEffectsEvent event.
        /// </summary>
        /// <param name="args">VideoEffectsEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseVideoEffectsEvent(VideoEffectsEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the VideoStreamLayoutChangedEvent event asynchronously.
        /// </summary>
        /// <param name="args">VideoStreamLayoutChangedEventArgs data.</param>
        void RaiseVideoStreamLayoutChangedEvent(VideoStreamLayoutChangedEventArgs args);

        /// <summary>
        /// Raises the VideoStreamLayoutChangedEvent event.
        /// </summary>
        /// <param name="args">VideoStreamLayoutChangedEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseVideoStreamLayoutChangedEvent(VideoStreamLayoutChangedEventArgs args, bool raiseAsync);


        /// <summary>
        /// Raises the DCPConnectionStatusEvent event asynchronously.
        /// </summary>
        /// <param name="args">DCPConnectionStatusEventArgs data.</param>
        void RaiseDCPConnectionStatusEvent(DCPConnectionStatusEventArgs args);

        /// <summary>
        /// Raises the DCPConnectionStatusEvent event.
        /// </summary>
        /// <param name="args">DCPConnectionStatusEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseDCPConnectionStatusEvent(DCPConnectionStatusEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the VideoShareSessionOpenEvent event asynchronously.
        /// </summary>
        /// <param name="args">VideoShareSessionOpenEventArgs data.</param>
        void RaiseVideoShareSessionOpenEvent(VideoShareSessionOpenEventArgs args);

        /// <summary>
        /// Raises the VideoShareSessionClosedEvent event asynchronously.
        /// </summary>
        /// <param name="args">VideoShareSessionCloseEventArgs data.</param>
        void RaiseVideoShareSessionCloseEvent(VideoShareSessionCloseEventArgs args);

        /// <summary>
        /// Raises the VideoShareSessionPlayEvent event asynchronously.
        /// </summary>
        /// <param name="args">VideoShareSessionPlayEventArgs data.</param>
        void RaiseVideoShareSessionPlayEvent(VideoShareSessionPlayEventArgs args);

        /// <summary>
        /// Raises the VideoShareSessionPauseEvent event asynchronously.
        /// </summary>
        /// <param name="args">VideoShareSessionPauseEventArgs data.</param>
        void RaiseVideoShareSessionPauseEvent(VideoShareSessionPauseEventArgs args);

        /// <summary>
        /// Raises the AnalyticsDataEvent event asynchronously.
        /// </summary>
        /// <param name="args">AnalyticsDataEventArgs data.</param>
        void RaiseAnalyticsDataEvent(AnalyticsDataEventArgs args);

        /// <summary>
        /// Raises the AudioConferenceEvent event asynchronously.
        /// </summary>
        /// <param name="args">AudioConferenceEventArgs data.</param>
        void RaiseAudioConferenceEvent(AudioConferenceEventArgs args);

        /// <summary>
        /// Raises the AudioConferenceEvent event.
        /// </summary>
        /// <param name="args">AudioConferenceEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseAudioConferenceEvent(AudioConferenceEventArgs args, bool raiseAsync);
    }
}
