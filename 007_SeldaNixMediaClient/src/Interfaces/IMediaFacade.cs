using System;
using System.Threading.Tasks;
using System.Collections.ObjectModel;

using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.DTOs.Rdc;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interop;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// This interface specifies our video clients functional behaviors.
    /// </summary>
    public interface IMediaFacade
    {
        #region Event Definitions
        /// <summary>
        /// This event is triggered when the media is closed.
        /// </summary>
        event EventHandler<MediaClosedEventArgs> ClosedEvent;

        /// <summary>
        /// This event is triggered when the failure occurred.
        /// </summary>
        event EventHandler<Events.MediaFailedEventArgs> FailedEvent;
        #endregion
        /// <summary>
        /// This property specifies whether the service has been initialized.
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// This property specifies whether the service has been closed.
        /// </summary>
        bool IsClosed { get; }

        /// <summary>
        /// The Media facade information.
        /// </summary>
        MediaFacadeInfo MediaFacadeInfo { get; }

        /// <summary>
        /// The media event source.
        /// </summary>
        IMediaEventSource MediaEventSource { get; }

        /// <summary>
        /// The media device event source
        /// </summary>
        IDeviceEventSource DeviceEventSource { get; }

        /// <summary>
        /// The media stream event source.
        /// </summary>
        IMediaStreamManagerEventSource MediaStreamManagerEventSource { get; }

        /// <summary>
        /// The diagnostics event source.
        /// </summary>
        IDiagnosticsEventSource DiagnosticsEventSource { get; }

        /// <summary>
        /// Release interop resources
        /// </summary>
        void Close();

        /// <summary>
        /// Takes the same MediaClientInitializationSettings as IMediaClient.InitializeAsync, and
        /// IsInitialized reports its outcome. Unlike Deinitialize and Disconnect, initialization
        /// has no blocking form. Connecting here returns a plain Task, while
        /// IMediaClient.ConnectAsync returns the IMediaSession.
        /// </summary>
        Task InitializeAsync(MediaClientInitializationSettings settings);

        /// <summary>
        /// Blocking form of DeinitializeAsync, for callers that cannot await. Disconnect and
        /// DisconnectAsync form the same pair. Deinitializing is distinct from Close: Close is the
        /// member documented as releasing interop resources, and it is tracked separately through
        /// IsClosed.
        /// </summary>
        void Deinitialize();

        /// <summary>
        /// Awaitable counterpart of Deinitialize. Both forms are part of the contract, so an
        /// implementation has to keep them equivalent.
        /// </summary>
        Task DeinitializeAsync();

        /// <summary>
        /// Toggles the video preview.
        /// </summary>
        /// <param name="enable">Boolean to specify whether to toggle the video</param>
        /// <returns>No return value</returns>
        Task ToggleVideoPreviewAsync(bool enable);

        /// <summary>
        /// Maute or unmute the audio from gui.
        /// </summary>
        /// <param name="muteState">Audio mute state to update</param>
        /// <returns>No return value</returns>
        Task MuteAudioAsync(bool muteState);

        /// <summary>
        /// Mute or unmute the video from gui.
        /// </summary>
        /// <param name="muteState">Video mute state to update</param>
        /// <returns>No return value</returns>
        Task MuteVideoAsync(bool muteState);

        /// <summary>
        /// Updates media-flow state.
        /// </summary>
        /// <param name="mediaFlowState">media-flow state to update</param>
        /// <returns>No return value</returns>
		Task UpdateMediaFlowStateAsync(MediaFlowState mediaFlowState);

        /// <summary>
        /// Connecting media session.
        /// </summary>
        /// <param name="settings">information required to connect media</param>
        /// <returns>No return value</returns>
		Task ConnectAsync(MediaSessionConnectSettings settings);

        /// <summary>
        /// Disconnecting media session.
        /// </summary>
        void Disconnect();

        /// <summary>
        /// Disconnecting media session.
        /// </summary>
        Task DisconnectAsync();

        /// <summary>
        /// Gets the microphone input level.
        /// </summary>
        /// <returns>integer value representing the mic volume.</returns>
        uint GetMicrophoneLevel();

        /// <summary>
        /// Getting available media devices.
        /// </summary>
        /// <returns>device collection.</returns>
		Task<MediaDeviceCollection> GetMediaDevicesAsync();

        /// <summary>
        /// Selecting a media device.
        /// </summary>
        /// <param name="mediaDeviceSelection">mediaDeviceSelection object.</param>
		Task SelectMediaDevicesAsync(MediaDeviceSelection mediaDeviceSelection);

        /// <summary>
        /// Get our display devices.
        /// </summary>
        /// <returns>display devices we have</returns>
        Task<DisplayDeviceSet> GetDisplayDevicesAsync();

        /// <summary>
        /// Start sharing content.
        /// </summary>
        /// <param name="settings">parameters used to determine which content to share</param>
        /// <returns>information on what's being shared</returns>
        Task<ContentShareInfo> StartContentShareAsync(ContentShareSettings settings);

        /// <summary>
        /// Stop the sharing of content.
        /// </summary>
        /// <returns>status of the operation</returns>
		Task StopContentShareAsync();

        /// <summary>
        /// Pause the sharing of content.
        /// </summary>
        /// <returns>status of the operation</returns>
		Task PauseContentShareAsync();

        /// <summary>
        /// Resume the sharing of content.
        /// </summary>
        Task ResumeContentShareAsync();

        ///<summary>
        /// Release the collaboration token.
        /// </summary>
        Task ReleaseCollaborationTokenAsync();

        /// <summary>
        /// Start content share reflection.
        /// </summary>
        Task StartContentShareReflectionAsync();

        /// <summary>
        /// Stop content share reflection.
        /// </summary>
        Task StopContentShareReflectionAsync();

        /// <summary>
        /// Initialize RDC session.
        /// </summary>
        /// <returns>handle of the RDC session</returns>
        IntPtr InitializeRdcSession(RdcEventCallback callback);

        /// <summary>
        /// Uninitialize RDC session
        /// </summary>
        /// <param name="handle"></param>
        void DeinitializeRdcSession(IntPtr handle);

        /// <summary>
        /// Release RDC control
        /// </summary>
        /// <param name="handle">RDC session</param>
        void RdcRelease(IntPtr handle, string guid);

        /// <summary>
        /// Request RDC control.
        /// </summary>
        /// <param name="handle">RDC Handle</param>
        /// <param name="controlleeGuid">Controllee guid</param>
        void RdcRequest(IntPtr handle, string controlleeGuid);

        /// <summary>
        /// Grant RDC control.
        /// </summary>
        /// <param name="handle">RDC handle of session</param>
        /// <param name="controllerGuid">Participant request RDC ControlGuid</param>
        /// <param name="statusType">grant status of the RDC control</param>
        void RdcGrantStatus(IntPtr handle, string controllerGuid, ControlGrantStatusType statusType);

        /// <summary>
        /// Send collaboration events for the RDC session.
        /// </summary>
        /// <param name="handle">reference of a RDC session</param>
        /// <param name="collaborationObjects">collaboration events collection</param>
        void SendCollaborationEvents(IntPtr handle, Collection<CollaborationObject> collaborationObjects);

        /// <summary>
        /// Start audio content share with given settings.
        /// </summary>
        /// <param name="settings">AudioContentShareSettings object to refer to.</param>
        Task StartAudioContentShareAsync(AudioContentShareSettings settings);

        /// <summary>
        /// Stop audio content share.
        /// </summary>
        Task StopAudioContentShareAsync();

        /// <summary>
        /// Subscribe to the video share session.
        /// </summary>
        Task SubscribeToVideoShareSessionAsync();

        /// <summary>
        /// Unsubscribe from the video share session.
        /// </summary>
        Task UnsubscribeFromVideoShareSessionAsync();

        /// <summary>
        /// Gets the event source of the stream with the given key.
        /// </summary>
        /// <param name="mediaStreamKey">key of the stream</param>
        /// <returns>event source of the stream</returns>
        IMediaStreamEventSource GetMediaStreamEventSource(MediaStreamKey mediaStreamKey);

        /// <summary>
        /// Resets the stream associated with given key.
        /// </summary>
        /// <returns>status of reset operation</returns>
        Task ResetStreamAsync(MediaStreamKey streamKey);

        /// <summary>
        /// Resets all the streams.
        /// </summary>
        /// <returns>status of reset operation</returns>
        Task ResetAllStreamsAsync();

        /// <summary>
        /// Set property on media client.
        /// </summary>
        /// <param name="streamKey">stream key on which the property is to be applied</param>
        /// <param name="propertyObject">property to update</param>
        /// <returns>Whether the operation is successful then return true</returns>
		Task<bool> SetStreamPropertyAsync(MediaStreamKey streamKey, PropertyObject propertyObject);

        /// <summary>
        /// Set property on media client.
        /// </summary>
        /// <param name="propertyObject">property to update</param>
        /// <returns>Whether the operation is successful then return true</returns>
		Task<bool> SetPropertyAsync(PropertyObject propertyObject);

        /// <summary>
        /// Sending the commands in async mechanism.
        /// </summary>
        /// <param name="command">command string to send to client</param>
        /// <param name="commandParameter">command parameter to specify the command</param>
        /// <returns>Whether the operation is successful then return true</returns>
		Task<bool> SendCommandAsync(String command, VariantObject commandParameter);

        /// <summary>
        /// Requesting the Media Session Statistics in async mechanism
        /// </summary>
        /// <returns></returns>
        Task RequestMediaSessionStatisticsAsync();       

        /// <summary>
        /// Send client audio device stats in async mechanism
        /// </summary>
        /// <param name="stats">audio device statistics to send</param>
        Task SendAudioDeviceStatisticsAsync(AudioDeviceStats stats);
    }
}
