using System.Threading;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaFacade.Interfaces
{
    /// <summary>
    /// Provides media client abstraction to MMP team.
    /// </summary>
    public interface IMediaFacade
    {
        /// <summary>
        /// Occurs when MediaFacade failes to initialize.
        /// </summary>
        event System.EventHandler<MediaFailedEventArgs> FailedEvent;

        /// <summary>
        /// Gets a value indicating whether a MediaFacade object is initialized or not.
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// Gets a value indicating whether a MediaFacade is closed or not.
        /// </summary>
        bool IsClosed { get; }

        /// <summary>
        /// Gets a MediaFacadeInfo object to make calls into media.
        /// </summary>
        MediaFacadeInfo MediaFacadeInfo { get; }

        /// <summary>
        /// Gets an IMediaEventSource object to raise media events.
        /// </summary>
        IMediaEventSource MediaEventSource { get; }

        /// <summary>
        /// Gets an IDeviceEvetnSource object to raise device events.
        /// </summary>
        IDeviceEventSource DeviceEventSource { get; }

        /// <summary>
        /// Gets an IMediaStreamManagerEventSource object to raise media events related to media streams..
        /// </summary>
        IMediaStreamManagerEventSource MediaStreamManagerEventSource { get; }

        /// <summary>
        /// Gets an IDiagnosticsEventSource object to raise diagnostics events related to media.
        /// </summary>
        IDiagnosticsEventSource DiagnosticsEventSource { get; }

        /// <summary>
        /// Initializes the MediaFacade.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task InitializeAsync();

        /// <summary>
        /// Closes the MediaFacade to further interations.
        /// </summary>
        void Close();

        /// <summary>
        /// Initializes media services.
        /// </summary>
        /// <param name="settings">Media client initialization settings.</param>
        /// <returns>Awaitable task.</returns>
        Task InitializeMediaAsync(MediaClientInitializationSettings settings);

        /// <summary>
        /// Deinitializes media services.
        /// </summary>
        void DeinitializeMedia();

        /// <summary>
        /// Deinitializes media services.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task DeinitializeMediaAsync();

        /// <summary>
        /// Gets the maximum possible Video Quality index.
        /// DM9X only.
        /// </summary>
        /// <returns>Awaitable value of VideoQualityIndex object.</returns>
        Task<VideoQualityIndex> GetMaxVideoQualityIndexAsync();

        /// <summary>
        /// Gets Media constraints for McuTraill.
        /// </summary>
        /// <param name="mediaArchitecture">McuTrail media architecture.</param>
        /// <returns>Awaitable value of MediaConstraints object.</returns>
        Task<MediaConstraints> GetMediaConstraintsAsync(MediaArchitectureType mediaArchitecture);

        /// <summary>
        /// Sets the media configuration for selected media interop.
        /// </summary>
        /// <param name="mediaConfigSettings">Media configuration settings for the selected media client (e.g.075ps).</param>
        /// <returns>Awaitable value of boolean.</returns>
        Task<bool> SetMediaConfigurationAsync(MediaConfigSettings mediaConfigSettings);

        /// <summary>
        /// Resets the media configuration for selected media interop to default (075ps).
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task ResetMediaConfigurationAsync();

        /// <summary>
        /// Turns on/off the local video preview.
        /// </summary>
        /// <param name="enable">Boolean value to turn on/off video preview.</param>
        /// <returns>Awaitable task.</returns>
        Task ToggleVideoPreviewAsync(bool enable);

        /// <summary>
        /// Sets the local video preview mirror mode.
        /// </summary>
        /// <param name="mirrorViewMode">Mirror view mode.</param>
        /// <returns>Awaitable task.</returns>
        Task SetVideoPreviewMirrorModeAsync(MirrorViewMode mirrorViewMode);

        /// <summary>
        /// Gets a collection of MediaDevice attached to the machine.
        /// </summary>
        /// <returns>Awaitable value of MediaDeviceCollection object.</returns>
        Task<MediaDeviceCollection> GetMediaDevicesAsync();

        /// <summary>
        /// Selects a set of MediaDevices to be used on the machine.
        /// </summary>
        /// <param name="mediaDeviceSelection">MediaDeviceSelection object that has MediaDevices to use.</param>
        /// <returns>Awaitable task.</returns>
        Task SelectMediaDevicesAsync(MediaDeviceSelection mediaDeviceSelection);

        /// <summary>
        /// Gets a collection of display devices attached to the machine.
        /// </summary>
        /// <returns>Awaitable value of DisplayDeviceSet object.</returns>
        Task<DisplayDeviceSet> GetDisplayDevicesAsync();

        /// <summary>
        /// Enables and initializes capturing on the selected media devices.
        /// </summary>
        /// <param name="muteState">Boolean flag to indicate whether to mute the selected devices or not.</param>
        /// <returns>Awaitable task.</returns>
        Task ActivateHardwareDeviceAsync(bool muteState);

        /// <summary>
        /// Deactivates capturing capabilities on the selected media devices.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task DeactivateHardwareDeviceAsync();

        /// <summary>
        /// Mutes the active media device being used.
        /// </summary>
        /// <param name="muteState">Mute state boolean value to indicate state of the device, true = mute; false = unmute.</param>
        /// <returns>Awaitable task.</returns>
        Task MuteHardwareDeviceAsync(bool muteState);

        /// <summary>
        /// Captures a photo from camera and stores it on disk.
        /// </summary>
        /// <param name="photoCaptureSettings">Photo capture settings.</param>
        /// <param name="saveFileSettings">Settings for photo file settings.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>Awaitable value of IResult of CapturedPhotoFile.</returns>
        Task<IResult<CapturedPhotoFile>> CameraPhotoCaptureToFileAsync(PhotoCaptureSettings photoCaptureSettings, SaveFileSettings saveFileSettings, CancellationToken cancellationToken);

        /// <summary>
        /// Sets the high definition (HD) capture state.
        /// This setting is NOT relevant to CFG HD profile.
        /// </summary>
        /// <param name="enable">Boolean value to enable/disable HD camera capture mode.</param>
        /// <returns>Awaitable task.</returns>
        Task EnableHDCameraCaptureAsync(bool enable);

        /// <summary>
        /// Enable/disable audio debugging mode for selected audio capture device.
        /// Requires media stop/start for the change to take effect.
        /// Only supported by Intel poroject audio stack.
        /// </summary>
        /// <param name="enable">Boolean value of true to enable debugging, false to disable debugging.</param>
        /// <returns>Awaitable task.</returns>
        Task SetAudioDebuggingModeAsync(bool enable);

        /// <summary>
        /// Enable/disable audio state dumping mode for selected audio capture device.
        /// Requires media stop/start for the change to take effect.
        /// Only supported by SeldaNix vector audio stack.
        /// </summary>
        /// <param name="enable">Boolean value of true to enable audio state dumping, false to disable dumping.</param>
        /// <returns>Awaitable task.</returns>
        Task SetAudioStateDumpingModeAsync(bool enable);

        /// <summary>
        /// Sets the audio capture mode for selected audio capture device.
        /// </summary>
        /// <param name="audioCaptureMode">Audio capture mode.</param>
        /// <returns>Awaitable task.</returns>
        Task SetAudioCaptureModeAsync(AudioCaptureMode audioCaptureMode);

        /// <summary>
        /// Starts Audio file playback
        /// </summary>
        /// <param name="settings">Audio file playback settings</param>
        /// <returns>Awaitable task.</returns>
        Task StartAudioFilePlaybackAsync(AudioFilePlaybackSettings settings);

        /// <summary>
        /// Stops Audio file playback
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task StopAudioFilePlaybackAsync();

        /// <summary>
        /// Initializes video effects support.
        /// </summary>
        /// <param name="settings">Video effects settings.</param>
        /// <returns>Awaitable value of boolean.</returns>
        Task<bool> InitializeVideoEffectsAsync(VideoEffectsSettings settings);

        /// <summary>
        /// Deinitializes video effects support.
        /// </summary>
        /// <returns>Awaitable value of boolean.</returns>
        Task<bool> DeinitializeVideoEffectsAsync();

        /// <summary>
        /// Enables processing of video effects.
        /// </summary>
        /// <returns>Awaitable value of boolean.</returns>
        Task<bool> EnableVideoEffectsAsync();

        /// <summary>
        /// Disables processing of video effects.
        /// Environment learning gets reset on disable.
        /// </summary>
        /// <returns>Awaitable value of boolean.</returns>
        Task<bool> DisableVideoEffectsAsync();

        /// <summary>
        /// Gets the active video effect.
        /// </summary>
        /// <returns>Awaitable value of VideoEffectType.</returns>
        Task<VideoEffectType> GetVideoEffectTypeAsync();

        /// <summary>
        /// Sets video blur effect.
        /// </summary>
        /// <param name="settings">Video Blur Effect settings.</param>
        /// <returns>Awaitable value of boolean.</returns>
        Task<bool> SetBlurVideoEffectAsync(VideoBlurEffectSettings settings);

        /// <summary>
        /// Sets background on the video.
        /// </summary>
        /// <param name="settings">Video background effect settings.</param>
        /// <returns>Awaitable value of boolean.</returns>
        Task<bool> SetBackgroundVideoEffectAsync(VideoBackgroundEffectSettings settings);

        /// <summary>
        /// Enables person framing.
        /// </summary>
        /// <param name="enable">Boolean flag to enable/disable person framing.</param>
        /// <returns>Awaitable value of boolean.</returns>
        Task<bool> EnablePersonFramingAsync(bool enable);

        /// <summary>
        /// Sets lighting effect on the video.
        /// </summary>
        /// <param name="settings">Video lighting effect settings.</param>
        /// <returns>Awaitable value of boolean.</returns>
        Task<bool> SetLightingVideoEffectAsync(VideoLightingEffectSettings settings);

        /// <summary>
        /// Connects to a Media session.
        /// </summary>
        /// <param name="settings">Media session connection settings.</param>
        /// <returns>Awaitable task.</returns>
        Task ConnectAsync(MediaSessionConnectSettings settings);

        /// <summary>
        /// Disconnects a Media session.
        /// </summary>
        void Disconnect();

        /// <summary>
        /// Disconnects a Media session.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task DisconnectAsync();

        /// <summary>
        /// Updates the media flow state of the client.
        /// </summary>
        /// <param name="mediaFlowState">Media flow state.</param>
        /// <returns>Awaitable task.</returns>
        Task UpdateMediaFlowStateAsync(MediaFlowState mediaFlowState);

        /// <summary>
        /// Mute/Unmute audio to be sent to other participants.
        /// </summary>
        /// <param name="muteState">Boolean flag to represent the state to apply to audio chennel.</param>
        /// <returns>Awaitable task.</returns>
        Task MuteAudioAsync(bool muteState);

        /// <summary>
        /// Mute/Unmute video to be sent to other participants.
        /// </summary>
        /// <param name="muteState">Boolean flag to represent the state to apply to video chennel.</param>
        /// <returns>Awaitable task.</returns>
        Task MuteVideoAsync(bool muteState);

        /// <summary>
        /// Gets the microphone level.
        /// </summary>
        /// <returns>The input level (0-127).</returns>
        uint GetMicrophoneLevel();

        /// <summary>
        /// Sets the selected video receive quality.
        /// </summary>
        /// <param name="quality">Video receive quality (High|Medium|Low).</param>
        /// <returns>Awaitable task.</returns>
        Task SetVideoReceiveQualityAsync(VideoQuality quality);

        /// <summary>
        /// Sets for video stream layout settings.
        /// </summary>
        /// <param name="settings">Video stream layout settings.</param>
        /// <returns>Awaitable task.</returns>
        Task UpdateVideoStreamLayoutSettingsAsync(VideoStreamLayoutSettings settings);

        /// <summary>
        /// Gets Media stream event source for media stream events.
        /// </summary>
        /// <param name="mediaStreamKey">Media stream key.</param>
        /// <returns>IMediaStreamEventSource object.</returns>
        IMediaStreamEventSource GetMediaStreamEventSource(MediaStreamKey mediaStreamKey);

        /// <summary>
        /// Resets a muxed media stream within current media session.
        /// </summary>
        /// <remarks>
        /// Upon calling ResetStreamAsync, StreamReset event would be carried out with MediaStreamKey.
        /// </remarks>
        /// <param name="mediaStreamKey">Media stream key.</param>
        /// <returns>Awaitable task.</returns>
        Task ResetStreamAsync(MediaStreamKey mediaStreamKey);

        /// <summary>
        /// Resets all media streams in current media session.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task ResetAllStreamsAsync();

        /// <summary>
        /// Attempts to select a DTMF/S4M conference from the list of conferences (provided by the conference roster) in current audio channel.
        /// </summary>
        /// <remarks>
        /// Upon calling SelectAudioConferenceAsync, RemoteAudioConferenceEvent would be carried out with the request value.
        /// </remarks>
        /// <param name="request">An audiio conference request to be selected.</param>
        /// <returns>Awaitable boolean value indicating success of the request.</returns>
        Task<bool> SelectAudioConferenceAsync(AudioConferenceRequest request);

        /// <summary>
        /// Updates the control parameters for the video frame cache.
        /// </summary>
        /// <param name="videoFrameCacheSettings">A VideoFrameCacheSettings object.</param>
        /// <returns>Awaitable task.</returns>
        Task UpdateVideoFrameCacheSettingsAsync(VideoFrameCacheSettings videoFrameCacheSettings);

        /// <summary>
        /// Gets the last received video frame for the specified media stream.
        /// </summary>
        /// <param name="mediaStreamKey">Media stream key.</param>
        /// <returns>VideoFrameData object.</returns>
        VideoFrameData GetLastFrameForMediaStream(MediaStreamKey mediaStreamKey);

        /// <summary>
        /// Gets the last received video frame for the specified media stream.
        /// </summary>
        /// <param name="mediaStreamKey">Media stream key.</param>
        /// <returns>Awaitable value of VideoFrameData object.</returns>
        Task<VideoFrameData> GetLastFrameForMediaStreamAsync(MediaStreamKey mediaStreamKey);

        /// <summary>
        /// Gets the last received video frame for the specified participant.
        /// A participant can contribute more than one video frame.
        /// </summary>
        /// <param name="participantKey">Participant key.</param>
        /// <returns>VideoFrameData object.</returns>
        VideoFrameData GetLastFrameForParticipant(CSRCKey participantKey);

        /// <summary>
        /// Gets the last received video frame for the specified participant.
        /// A participant can contribute more than one video frame.
        /// </summary>
        /// <param name="participantKey">Participant key.</param>
        /// <returns>Awaitable value of VideoFrameData object.</returns>
        Task<VideoFrameData> GetLastFrameForParticipantAsync(CSRCKey participantKey);

        /// <summary>
        /// Clears the existing cached video frame records.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task ClearVideoFrameCacheAsync();

        /// <summary>
        /// Starts sharing content based on the specified content share settings.
        /// </summary>
        /// <param name="settings">Content share settings.</param>
        /// <returns>Awaitable value of ContentShareInfo.</returns>
        Task<ContentShareInfo> StartContentShareAsync(ContentShareSettings settings);

        /// <summary>
        /// Stops sharing content in the session.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task StopContentShareAsync();

        /// <summary>
        /// Pauses the active content share stream.
        /// Sender stops sending content, so the receiver receives the last shared content.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task PauseContentShareAsync();

        /// <summary>
        /// Resumes the active content share stream.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task ResumeContentShareAsync();

        /// <summary>
        /// Acquires collaboration token from media client properties.
        /// </summary>
        /// <param name="settings">Collaboration token acquisition settings.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>Awaitable value of CollaborationTokenAcquisitionResult.</returns>
        Task<CollaborationTokenAcquisitionResult> AcquireCollaborationTokenAsync(
            CollaborationTokenAcquisitionSettings settings, CancellationToken cancellationToken);

        /// <summary>
        /// Releases existing collaboration token.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task ReleaseCollaborationTokenAsync();

        /// <summary>
        /// Revokes collaboration token.
        /// </summary>
        /// <returns>Awaitable boolean value.</returns>
        Task<bool> RevokeCollaborationTokenAsync();

        /// <summary>
        /// Starts sending and receiving collaboration data objects.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task StartContentShareReflectionAsync();

        /// <summary>
        /// Stops sending and receiving collaboration data objects.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task StopContentShareReflectionAsync();

        /// <summary>
        /// Starts sharing audio based on the specified audio content share settings.
        /// </summary>
        /// <param name="settings">Audio content share settings.</param>
        /// <returns>Awaitable task.</returns>
        Task StartAudioContentShareAsync(AudioContentShareSettings settings);

        /// <summary>
        /// Stops sharing audio in the session.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task StopAudioContentShareAsync();

        /// <summary>
        /// Initializes an RDC session.
        /// </summary>
        /// <param name="callback">Method callback function.</param>
        /// <returns>RDC session handle.</returns>
        nint InitializeRdcSession(System.Action<int, string> callback);

        /// <summary>
        /// Deinitializes an RDC session.
        /// </summary>
        /// <param name="handle">RDC session handle.</param>
        void DeinitializeRdcSession(nint handle);

        /// <summary>
        /// Releases the specified RDC session.
        /// </summary>
        /// <param name="handle">RDC session handle.</param>
        /// <param name="guid">Token to release.</param>
        void RdcRelease(nint handle, string guid);

        /// <summary>
        /// Requests an RDC grant for the specified RDC session.
        /// </summary>
        /// <param name="handle">RDC session handle.</param>
        /// <param name="settings">RDC request settings.</param>
        void RdcRequest(nint handle, SeldaNix.MediaClient.DTOs.Rdc.RdcRequestSettings settings);

        /// <summary>
        /// Sets RDC grant status for the specified RDC session.
        /// </summary>
        /// <param name="handle">RDC session handle.</param>
        /// <param name="settings">RDC grant settings.</param>
        void RdcGrantStatus(nint handle, SeldaNix.MediaClient.DTOs.Rdc.RdcGrantSettings settings);

        /// <summary>
        /// Sends the specified collaboration event objects.
        /// </summary>
        /// <param name="handle">RDC session handle.</param>
        /// <param name="collaborationObjects">Collection of colloaboration objects.</param>
        void SendCollaborationEvents(nint handle, System.Collections.ObjectModel.Collection<MediaClient.DTOs.Rdc.CollaborationObject> collaborationObjects);

        /// <summary>
        /// Enables mouse coordinates conversion.
        /// </summary>
        /// <param name="handle">RDC session handle.</param>
        /// <param name="convertionParams">Coordinates conversion parameters.</param>
        void RdcEnableMouseCoordinatesConvertion(nint handle, MediaClient.DTOs.Rdc.CoordinateConvertionParameters convertionParams);

        /// <summary>
        /// Subscribes to video share session.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task SubscribeToVideoShareSessionAsync();

        /// <summary>
        /// Unsubscribes from video share session.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task UnsubscribeFromVideoShareSessionAsync();

        /// <summary>
        /// Sets the state of a property object for the media stream.
        /// </summary>
        /// <param name="mediaStreamKey">Media stream key.</param>
        /// <param name="propertyObject">Property object.</param>
        /// <returns>Awaitable result.</returns>
        Task<bool> SetStreamPropertyAsync(MediaStreamKey mediaStreamKey, PropertyObject propertyObject);

        /// <summary>
        /// Sets the state of a property object.
        /// </summary>
        /// <param name="propertyObject">Property object.</param>
        /// <returns>Awaitable result.</returns>
        Task<bool> SetPropertyAsync(PropertyObject propertyObject);

        /// <summary>
        /// Sends a command with an optional command parameter object.
        /// </summary>
        /// <param name="command">Command to send.</param>
        /// <param name="commandParameter">Command parameter to send with the command.</param>
        /// <returns>Awaitable result.</returns>
        Task<bool> SendCommandAsync(string command, VariantObject commandParameter);

        /// <summary>
        /// Requests the cumulative media session statistics for both audio and video, by media session architecture type.
        /// </summary>
        /// <remarks>This method raises the event associated with MediaEventType.MediaSessionStatsEvent, with cumulative media session statistics.</remarks>
        Task RequestMediaSessionStatisticsAsync();

        /// <summary>
        /// Requests the cumulative media session statistics for both audio and video, for either media session architecture, or both.
        /// </summary>
        /// <param name="request">The request's object that contains desired media session statistics (and architecture).</param>
        /// <remarks>This method raises the event associated with MediaEventType.MediaSessionStatsEvent, with cumulative media session statistics.</remarks>
        Task RequestMediaSessionStatisticsAsync(MediaSessionStatsRequest request);

        /// <summary>
        /// Sends audio device statistics.
        /// </summary>
        /// <param name="stats">The dictionary containing the audio device statistics.</param>
        /// <returns>Awaitable task.</returns>
        Task SendAudioDeviceStatisticsAsync(AudioDeviceStats stats);
        
        /// <summary>
        /// Starts video composition in the session.
        /// </summary>
        /// <param name="videoCompositionMode">Video composition mode.</param>
        /// <param name="videoCompositionSettings">Video composition settings.</param>
        /// <returns>Awaitable task.</returns>
        Task StartVideoCompositionAsync(VideoCompositionMode videoCompositionMode, VideoCompositionSettings videoCompositionSettings);

        /// <summary>
        /// Stops video composition in the session.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task StopVideoCompositionAsync();

        /// <summary>
        /// Updates video composition settings.
        /// </summary>
        /// <param name="videoCompositionSettings">Video composition settings.</param>
        /// <returns>Awaitable task.</returns>
        Task UpdateVideoCompositionSettingsAsync(VideoCompositionSettings videoCompositionSettings);
    }
}
