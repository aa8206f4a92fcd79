using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// IMediaEventEmitter is the component within
    /// a media client object that implements 
    /// IMediaEventSource, and is responsible
    /// for emitting the external event out to 
    /// the IMediaEventSource.
    /// </summary>
    public interface IMediaEventEmitter
    {
        /// <summary>
        /// Raise the InitializedEvent event synchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseInitializedEvent(MediaClientInitializedEventArgs args);

        /// <summary>
        /// Raise the InitializedEvent event asynchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseInitializedEvent(MediaClientInitializedEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raise the DeinitializedEvent event synchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseDeinitializedEvent(MediaClientDeinitializedEventArgs args);

        /// <summary>
        /// Raise the DeinitializedEvent event asynchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseDeinitializedEvent(MediaClientDeinitializedEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raise the CaptureEvent event synchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseCaptureEvent(VideoCaptureEventArgs args);

        /// <summary>
        /// Raise the CaptureEvent event asynchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseCaptureEvent(VideoCaptureEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raise the ConnectedEvent event synchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseConnectedEvent(MediaSessionConnectedEventArgs args);

        /// <summary>
        /// Raise the ConnectedEvent event asynchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseConnectedEvent(MediaSessionConnectedEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raise the DisconnectedEvent event synchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseDisconnectedEvent(MediaSessionDisconnectedEventArgs args);

        /// <summary>
        /// Raise the DisconnectedEvent event asynchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseDisconnectedEvent(MediaSessionDisconnectedEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raise the MediaDeviceAttachedEvent event synchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseMediaDeviceAttachedEvent(MediaDeviceAttachedEventArgs args);

        /// <summary>
        /// raise the MediaDeviceAttachedEvent event asynchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseMediaDeviceAttachedEvent(MediaDeviceAttachedEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raise the MediaDeviceErrorEvent event synchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseMediaDeviceErrorEvent(MediaDeviceErrorEventArgs args);

        /// <summary>
        /// Raise the MediaDeviceErrorEvent event asynchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseMediaDeviceErrorEvent(MediaDeviceErrorEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raise the LocalAudioEvent event synchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseLocalAudioEvent(LocalAudioEventArgs args);

        /// <summary>
        /// Raise the LocalAudioEvent event asynchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseLocalAudioEvent(LocalAudioEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raise the LocalVideoEvent event synchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseLocalVideoEvent(LocalVideoEventArgs args);

        /// <summary>
        /// Raise the LocalVideoEvent event asynchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseLocalVideoEvent(LocalVideoEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raise the ContentShareTokenEvent event synchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseContentShareTokenEvent(ContentShareTokenEventArgs args);

        /// <summary>
        /// Raise the ContentShareTokenEvent event asynchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseContentShareTokenEvent(ContentShareTokenEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raise the ContentShareEvent event synchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseContentShareEvent(ContentShareEventArgs args);

        /// <summary>
        /// Raise the ContentShareEvent event asynchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseContentShareEvent(ContentShareEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raise the AudioContentShareEvent event synchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseAudioContentShareEvent(AudioContentShareEventArgs args);

        /// <summary>
        /// Raise the AudioContentShareEvent event asynchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseAudioContentShareEvent(AudioContentShareEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raise the RemoteAudioEvent event synchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseRemoteAudioEvent(RemoteAudioEventArgs args);

        /// <summary>
        /// Raise the RemoteAudioEvent event asynchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseRemoteAudioEvent(RemoteAudioEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raise the RemoteVideoEvent event synchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseRemoteVideoEvent(RemoteVideoEventArgs args);

        /// <summary>
        /// Raise the RemoteVideoEvent event asynchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseRemoteVideoEvent(RemoteVideoEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raise the ContentStreamEvent event synchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseContentStreamEvent(ContentStreamEventArgs args);

        /// <summary>
        /// Raise the ContentStreamEvent event asynchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseContentStreamEvent(ContentStreamEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raise the MediaLostEvent event synchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseMediaLostEvent(MediaLostEventArgs args);

        /// <summary>
        /// Raise the MediaLostEvent event asynchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseMediaLostEvent(MediaLostEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raise the MediaRecoveredEvent event synchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseMediaRecoveredEvent(MediaRecoveredEventArgs args);

        /// <summary>
        /// Raise the MediaRecoveredEvent event asynchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseMediaRecoveredEvent(MediaRecoveredEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raise the MediaDegradationEvent event synchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseMediaDegradationEvent(MediaDegradationEventArgs args);

        /// <summary>
        /// Raise the MediaDegradationEvent event asynchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseMediaDegradationEvent(MediaDegradationEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raise the UpdateMediaFlowEvents event synchronously
        /// </summary>
        /// <param name="mediaFlowState"></param>
        void RaiseUpdateMediaFlowEvents(MediaFlowState mediaFlowState);

        /// <summary>
        /// Raise the UpdateMediaFlowEvents event asynchronously
        /// </summary>
        /// <param name="mediaFlowState"></param>
        void RaiseUpdateMediaFlowEvents(MediaFlowState mediaFlowState, bool raiseAsync);

        /// <summary>
        /// Raise the VideoResourcesLimitedEvent event synchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseVideoResourcesLimitedEvent(VideoResourcesLimitedEventArgs args);

        /// <summary>
        /// Raise the DCPConnectionStatusEvent event synchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseDCPConnectionStatusEvent(DCPConnectionStatusEventArgs args);

        /// <summary>
        /// Raise the DCPConnectionStatusEvent event asynchronously
        /// </summary>
        /// <param name="args"></param>
        void RaiseDCPConnectionStatusEvent(DCPConnectionStatusEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raise the VideoShareSessionOpenedEvent when we've open a session
        /// </summary>
        /// <param name="args">The event args</param>
        void RaiseVideoShareSessionOpenedEvent(VideoShareSessionOpenEventArgs args);

        /// <summary>
        /// Raise the VideoShareSessionCloseEvent when we've close a session
        /// </summary>
        /// <param name="args"></param>
        void RaiseVideoShareSessionClosedEvent(VideoShareSessionCloseEventArgs args);

        /// <summary>
        /// Raise the VideoShareSessionPlayEvent when we're playing a video session
        /// </summary>
        /// <param name="args"></param>
        void RaiseVideoShareSessionPlayEvent(VideoShareSessionPlaybackEventArgs args);

        /// <summary>
        /// Raise the VideoShareSessionPauseEvent when we've pause a video session
        /// </summary>
        /// <param name="args"></param>
        void RaiseVideoShareSessionPauseEvent(VideoShareSessionPlaybackEventArgs args);
    }
}
