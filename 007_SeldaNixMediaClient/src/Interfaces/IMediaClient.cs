using System;
using System.Threading.Tasks;

using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// IMediaClient exposes the interface to controll the events
    /// and state.
    /// </summary>
    public interface IMediaClient : IAsyncDisposable, IDisposable
    {
        /// <summary>
        /// Event triggered when the state of IMediaClient
        /// changes.
        /// </summary>
        event EventHandler<MediaClientStateChangedEventArgs> StateChangedEvent;

        /// <summary>
        /// Event triggered when media client initialize is
        /// immenent.
        /// </summary>
        event EventHandler<MediaClientInitializingEventArgs> InitializingEvent;

        /// <summary>
        /// Event triggered when media client is initialize has
        /// done.
        /// </summary>
        event EventHandler<MediaClientInitializedEventArgs> InitializedEvent;

        /// <summary>
        /// Event is triggered when the media client deinitialize
        /// is immenent.
        /// </summary>
        event EventHandler<MediaClientDeinitializingEventArgs> DeinitializingEvent;

        /// <summary>
        /// Event is triggered when the media client deinitialize
        /// has done.
        /// </summary>
        event EventHandler<MediaClientDeinitializedEventArgs> DeinitializedEvent;

        /// <summary>
        /// Event is triggered when the media client has failed.
        /// </summary>
        event EventHandler<MediaFailedEventArgs> FailedEvent;

        /// <summary>
        /// Event is triggered when the video capture changes.
        /// </summary>
        event EventHandler<VideoCaptureEventArgs> CaptureEvent;

        /// <summary>
        /// This event is triggered when the DCP connection status changes.
        /// </summary>
        event EventHandler<DCPConnectionStatusEventArgs> DCPConnectionStatusEvent;

        /// <summary>
        /// Event is triggered when the local audio changes.
        /// </summary>
        event EventHandler<LocalAudioEventArgs> LocalAudioEvent;

        /// <summary>
        /// Event is triggered when the local video changes.
        /// </summary>
        event EventHandler<LocalVideoEventArgs> LocalVideoEvent;

        /// <summary>
        /// Event is triggered when a media device attaches.
        /// </summary>
        event EventHandler<MediaDeviceAttachedEventArgs> MediaDeviceAttachedEvent;

        /// <summary>
        /// Event is triggered when a media device error has
        /// detected.
        /// </summary>
        event EventHandler<MediaDeviceErrorEventArgs> MediaDeviceErrorEvent;

        /// <summary>
        /// Event is triggered when stream attach has done.
        /// </summary>
        event EventHandler<MediaStreamAttachEventArgs> StreamAttachEvent;

        /// <summary>
        /// Event is triggered when the stream has updated.
        /// </summary>
        event EventHandler<MediaStreamUpdateEventArgs> StreamUpdateEvent;

        /// <summary>
        /// Event is triggered when stream error has detected.
        /// </summary>
        event EventHandler<MediaStreamErrorEventArgs> StreamErrorEvent;

        /// <summary>
        /// Event is triggered when stream detach has done.
        /// </summary>
        event EventHandler<MediaStreamDetachEventArgs> StreamDetachEvent;

        /// <summary>
        /// Event is triggered when media session state has changed.
        /// </summary>
        event EventHandler<MediaSessionStateChangedEventArgs> MediaSessionStateChangedEvent;

        /// <summary>
        /// Event is triggered when the medis session is connecting.
        /// </summary>
        event EventHandler<MediaSessionConnectingEventArgs> ConnectingEvent;

        /// <summary>
        /// Event is triggered when the media session is connected.
        /// </summary>
        event EventHandler<MediaSessionConnectedEventArgs> ConnectedEvent;

        /// <summary>
        /// Event is triggered when the media session is disconnecting.
        /// </summary>
        event EventHandler<MediaSessionDisconnectingEventArgs> DisconnectingEvent;

        /// <summary>
        /// Event is triggered when the media session is disconnected.
        /// </summary>
        event EventHandler<MediaSessionDisconnectedEventArgs> DisconnectedEvent;

        /// <summary>
        /// Event is triggered when media client received a
        /// Remote audio message.
        /// </summary>
        event EventHandler<RemoteAudioEventArgs> RemoteAudioEvent;

        /// <summary>
        /// Event is triggered when media client received a
        /// Remote video message.
        /// </summary>
        event EventHandler<RemoteVideoEventArgs> RemoteVideoEvent;

        /// <summary>
        /// Event is triggered when media client received content
        /// stream message.
        /// </summary>
        event EventHandler<ContentStreamEventArgs> ContentStreamEvent;

        /// <summary>
        /// Event is triggered when media session is lost.
        /// </summary>
        event EventHandler<MediaLostEventArgs> MediaLostEvent;

        /// <summary>
        /// Event is triggered when the media session is recovered
        /// from the lost state.
        /// </summary>
        event EventHandler<MediaRecoveredEventArgs> MediaRecoveredEvent;

        /// <summary>
        /// Event is triggered when media has degradated.
        /// </summary>
        event EventHandler<MediaDegradationEventArgs> MediaDegradationEvent;

        /// <summary>
        /// Event is triggered when video streams have been limited.
        /// </summary>
        event EventHandler<VideoResourcesLimitedEventArgs> VideoResourcesLimitedEvent;

        /// <summary>
        /// Determines if the media client is disposed.
        /// </summary>
        bool IsDisposed { get; }

        /// <summary>
        /// The information regarding the media client.
        /// </summary>
        MediaClientInfo MediaClientInfo { get; }

        /// <summary>
        /// The state of the media client.
        /// </summary>
        MediaClientState State { get; }

        /// <summary>
        /// Video capture state.
        /// </summary>
        VideoCaptureState CaptureState { get; }

        /// <summary>
        /// The state of the media session.
        /// </summary>
        MediaSessionState MediaSessionState { get; }

        /// <summary>
        /// The media device manager.
        /// </summary>
        IMediaDeviceManager DeviceManager { get; }

        /// <summary>
        /// The content share manager.
        /// </summary>
        IContentShareManager ContentShareManager { get; }

        /// <summary>
        /// The collaboration Manager.
        /// </summary>
        ICollaborationManager CollaborationManager { get; }

        /// <summary>
        /// The diagnostics manager.
        /// </summary>
        IDiagnosticsManager DiagnosticsManager { get; }

        /// <summary>
        /// Microphone level.
        /// </summary>
        uint MicrophoneLevel { get; }


        /// <summary>
        /// Initializes the client.
        /// </summary>
        /// <param name="settings">MediaClientInitializationSettings to initialize client</param>
        /// <returns></returns>
        Task InitializeAsync(MediaClientInitializationSettings settings);

        /// <summary>
        /// Deinitializes the client.
        /// </summary>
        /// <returns></returns>
        Task DeinitializeAsync();

        /// <summary>
        /// Provides an interface for controlling the client.
        /// </summary>
        /// <returns></returns>
        IMediaClientProxy GetMediaClientProxy();

        /// <summary>
        /// System connecting media session.
        /// </summary>
        /// <param name="settings">MediaSessionConnectSettings required to connect</param>
        /// <returns></returns>
        Task<IMediaSession> ConnectAsync(MediaSessionConnectSettings settings);

        /// <summary>
        /// System disconnecting media session.
        /// </summary>
        /// <returns></returns>
        Task DisconnectAsync();

        #region Stream management
        /// <summary>
        /// Finds stream with specific stream key value.
        /// </summary>
        /// <param name="streamKey">stream key</param>
        /// <returns></returns>
        IMediaStream FindStream(MediaStreamKey streamKey);

        /// <summary>
        /// Finds stream async with specific stream key value.
        /// </summary>
        /// <param name="streamKey">stream key to find the respective stream.</param>
        /// <returns></returns>
        Task<IMediaStream> FindStreamAsync(MediaStreamKey streamKey);

        /// <summary>
        /// Finds all streams.
        /// </summary>
        /// <returns></returns>
        MediaStreamCollection FindStreams();

        /// <summary>
        /// Finds all streams async.
        /// </summary>
        /// <returns></returns>
        Task<MediaStreamCollection> FindStreamsAsync();

        /// <summary>
        /// Finds all streams with specific stream type.
        /// </summary>
        /// <param name="streamType">stream type to filter the stream results.</param>
        /// <returns></returns>
        MediaStreamCollection FindStreams(MediaStreamType streamType);

        /// <summary>
        /// Finds all streams async with specific stream type.
        /// </summary>
        /// <param name="streamType">stream type to filter it.</param>
        /// <returns></returns>
        Task<MediaStreamCollection> FindStreamsAsync(MediaStreamType streamType);
        #endregion

        /// <summary>
        /// Resets all the streams.
        /// </summary>
        /// <returns></returns>
        Task ResetAllStreamsAsync();

        /// <summary>
        /// Toggles the video preview.
        /// </summary>
        /// <param name="enable">boolean to specify whether to toggle video</param>
        /// <returns></returns>
        Task ToggleVideoPreviewAsync(bool enable);

        /// <summary>
        /// Mute or unmute the audio in the gui.
        /// </summary>
        /// <param name="muteState">mute the audio of the client</param>
        /// <returns></returns>
        Task MuteAudioAsync(bool muteState);

        /// <summary>
        /// Mute or unmute the video in the gui.
        /// </summary>
        /// <param name="muteState">mute the video of the client</param>
        /// <returns></returns>
        Task MuteVideoAsync(bool muteState);

        /// <summary>
        /// Update the media flow state in the client.
        /// </summary>
        /// <param name="profile">Media flow state to update</param>
        /// <returns></returns>
        Task UpdateMediaFlowStateAsync(MediaFlowProfile profile);

        /// <summary>
        /// Update the media flow state in the client.
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="customMediaFlowState"></param>
        /// <returns></returns>
        Task UpdateMediaFlowStateAsync(MediaFlowProfile profile, MediaFlowState customMediaFlowState);

        /// <summary>
        /// Update the media flow state in the client.
        /// </summary>
        /// <param name="state">Media flow state of the client</param>
        /// <returns></returns>
        Task UpdateMediaFlowStateAsync(MediaFlowState state);

        /// <summary>
        /// Set property on media client.
        /// </summary>
        /// <param name="streamKey">the stream key on which the property is to be applied</param>
        /// <param name="propertyObject">property to update</param>
        /// <returns></returns>
        Task<bool> SetStreamPropertyAsync(MediaStreamKey streamKey, PropertyObject propertyObject);

        /// <summary>
        /// Set property on media client.
        /// </summary>
        /// <param name="propertyObject">property to update</param>
        /// <returns></returns>
        Task<bool> SetPropertyAsync(PropertyObject propertyObject);

        /// <summary>
        /// Sending the commands in async mechanism.
        /// </summary>
        /// <param name="command">command string to send to client</param>
        /// <param name="commandParameter">command parameter to specify the command</param>
        /// <returns></returns>
        Task<bool> SendCommandAsync(String command, VariantObject commandParameter);

        /// <summary>
        /// Send client audio device stats in async mechanism.
        /// </summary>
        /// <param name="statistics">statistics to send client</param>
        /// <returns></returns>
        Task SendAudioDeviceStatisticsAsync(AudioDeviceStats statistics);

        #region Media managers and settings (the members the media module and the media client service call)

        /// <summary>
        /// Event triggered when the maximum video quality index changes.
        /// </summary>
        event EventHandler<VideoQualityIndexChangedEventArgs> VideoQualityIndexChangedEvent;

        /// <summary>
        /// Event triggered when the video stream layout changes.
        /// </summary>
        event EventHandler<VideoStreamLayoutChangedEventArgs> VideoStreamLayoutChangedEvent;

        /// <summary>
        /// Event triggered when the media library reports analytics data.
        /// </summary>
        event EventHandler<AnalyticsDataEventArgs> AnalyticsDataEvent;

        /// <summary>
        /// Gets what the media client can do, as reported when it was initialized.
        /// </summary>
        MediaClientCapabilities MediaClientCapabilities { get; }

        /// <summary>
        /// Gets the media stream manager.
        /// </summary>
        IMediaStreamManager MediaStreamManager { get; }

        /// <summary>
        /// Gets the participant stream manager.
        /// </summary>
        IParticipantStreamManager ParticipantStreamManager { get; }

        /// <summary>
        /// Gets the audio system manager.
        /// </summary>
        IAudioSystemManager AudioSystemManager { get; }

        /// <summary>
        /// Gets the audio conference manager.
        /// </summary>
        IAudioConferenceManager AudioConferenceManager { get; }

        /// <summary>
        /// Gets the media capture manager.
        /// </summary>
        IMediaCaptureManager MediaCaptureManager { get; }

        /// <summary>
        /// Gets the video effects manager.
        /// </summary>
        IVideoEffectsManager VideoEffectsManager { get; }

        /// <summary>
        /// Gets the video frame cache manager.
        /// </summary>
        IVideoFrameCacheManager VideoFrameCacheManager { get; }

        /// <summary>
        /// Gets the maximum video quality index.
        /// </summary>
        Task<VideoQualityIndex> GetMaxVideoQualityIndexAsync();

        /// <summary>
        /// Gets the media constraints of the current media architecture.
        /// </summary>
        Task<MediaConstraints> GetMediaConstraintsAsync();

        /// <summary>
        /// Gets the media constraints of the given media architecture.
        /// </summary>
        Task<MediaConstraints> GetMediaConstraintsAsync(MediaArchitectureType mediaArchitecture);

        /// <summary>
        /// Sets the media configuration.
        /// </summary>
        Task<bool> SetMediaConfigurationAsync(MediaConfigSettings mediaConfigSettings);

        /// <summary>
        /// Resets the media configuration.
        /// </summary>
        Task ResetMediaConfigurationAsync();

        /// <summary>
        /// Sets the mirror mode of the local video preview.
        /// </summary>
        Task SetVideoPreviewMirrorModeAsync(MirrorViewMode mirrorViewMode);

        /// <summary>
        /// Sets the preferred video receive quality.
        /// </summary>
        Task SetVideoReceiveQualityAsync(VideoQuality quality);

        /// <summary>
        /// Updates the video stream layout settings.
        /// </summary>
        Task UpdateVideoStreamLayoutSettingsAsync(VideoStreamLayoutSettings settings);

        /// <summary>
        /// Finds the stream a stream key names: a media stream, or a participant's stream.
        /// </summary>
        Task<IMediaStream> FindStreamAsync(StreamKey streamKey);

        /// <summary>
        /// Tells whether the stream a stream key names is attached.
        /// </summary>
        bool HasStream(StreamKey streamKey);

        /// <summary>
        /// Finds the stream a stream key names: a media stream, or a participant's stream.
        /// </summary>
        IMediaStream FindStream(StreamKey streamKey);

        /// <summary>
        /// Finds the streams of one category.
        /// </summary>
        MediaStreamCollection FindStreams(StreamCategory streamCategory);

        /// <summary>
        /// Finds the streams of one category.
        /// </summary>
        Task<MediaStreamCollection> FindStreamsAsync(StreamCategory streamCategory);

        #endregion
    }
}
