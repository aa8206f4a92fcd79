using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Controlling view of a media client, handed out by IMediaClient.GetMediaClientProxy. It has
    /// no Initialize, Connect or Disconnect members, so a proxy can read the client's lifecycle and
    /// session state (State, CaptureState, MediaSessionState) but cannot change them. It re-exposes
    /// a subset of the client's events and adds content sharing. ContentShareTokenEvent,
    /// ContentShareEvent, ContentShareState, ContentShareInfo, GetDisplayDevicesAsync and the share
    /// start, stop, pause and resume calls appear here and not on IMediaClient. The client
    /// information is exposed as Info here but as MediaClientInfo on IMediaClient. Disposal is
    /// synchronous through IDisposable, while IMediaClient is IAsyncDisposable, so disposing a
    /// proxy and disposing the client are separate calls. IsExpired and IsDisposed are separate
    /// flags, and a held proxy should be checked against both before use.
    /// </summary>
    public interface IMediaClientProxy : IDisposable
    {
        #region Events Definition

        /// <summary>
        /// Event is triggered when the state of the media client changes.
        /// </summary>
        event EventHandler<MediaClientStateChangedEventArgs> StateChangedEvent;

        /// <summary>
        /// This event is triggered when the video capture gets a change.
        /// </summary>
        event EventHandler<VideoCaptureEventArgs> CaptureEvent;

        /// <summary>
        /// This event is triggered when the DCP connection status changes.
        /// </summary>
        event EventHandler<DCPConnectionStatusEventArgs> DCPConnectionStatusEvent;

        /// <summary>
        /// This event is triggered when stream attach has done.
        /// </summary>
        event EventHandler<MediaStreamAttachEventArgs> StreamAttachEvent;

        /// <summary>
        /// This event is triggered when a stream has updated.
        /// </summary>
        event EventHandler<MediaStreamUpdateEventArgs> StreamUpdateEvent;

        /// <summary>
        /// This event is triggered when a stream is detached.
        /// </summary>
        event EventHandler<MediaStreamDetachEventArgs> StreamDetachEvent;

        /// <summary>
        /// This event is triggered when the media session state is changed.
        /// </summary>
        event EventHandler<MediaSessionStateChangedEventArgs> MediaSessionStateChangedEvent;

        /// <summary>
        /// This event is triggered when the client receive a remote video message.
        /// </summary>
        event EventHandler<RemoteVideoEventArgs> RemoteVideoEvent;
        
        /// <summary>
        /// This event is triggered when the local client receive an audio message.
        /// </summary>
        event EventHandler<LocalAudioEventArgs> LocalAudioEvent;

        /// <summary>
        /// This event is triggered when the local client receive a video message 
        /// </summary>
        event EventHandler<LocalVideoEventArgs> LocalVideoEvent;

        /// <summary>
        /// This event is triggered when the media session is lost.
        /// </summary>
        event EventHandler<MediaLostEventArgs> MediaLostEvent;

        /// <summary>
        /// This event is triggered when the media session is recovered from the lost state.
        /// </summary>
        event EventHandler<MediaRecoveredEventArgs> MediaRecoveredEvent;

        /// <summary>
        /// This event is triggered when media has degradated.
        /// </summary>
        event EventHandler<MediaDegradationEventArgs> MediaDegradationEvent;

        /// <summary>
        /// This event is triggered when the share token has updated.
        /// </summary>
        event EventHandler<ContentShareTokenEventArgs> ContentShareTokenEvent;

        /// <summary>
        /// This event is triggered when the content share status changes.
        /// </summary>
        event EventHandler<ContentShareEventArgs> ContentShareEvent;

        #endregion

        /// <summary>
        /// This property indicates whether the media client proxy is disposed or not.
        /// </summary>
        bool IsDisposed { get; }

        /// <summary>
        /// This property indicates whether the media client proxy is expired or not.
        /// </summary>
        bool IsExpired { get; }

        /// <summary>
        /// The associated media client information.
        /// </summary>
        MediaClientInfo Info { get; }

        /// <summary>
        /// The state of the media client.
        /// </summary>
        MediaClientState State { get; }

        /// <summary>
        /// The video capture state.
        /// </summary>
        VideoCaptureState CaptureState { get; }

        /// <summary>
        /// The state of the media session.
        /// </summary>
        MediaSessionState MediaSessionState { get; }

        /// <summary>
        /// The state of the content share.
        /// </summary>
        ContentShareState ContentShareState { get; }

        /// <summary>
        /// The Collaboration Manager.
        /// </summary>
        ICollaborationManager CollaborationManager { get; }

        /// <summary>
        /// The Diagnostics Manager (media session statistics).
        /// </summary>
        IDiagnosticsManager DiagnosticsManager { get; }

        /// <summary>
        /// The information regarding the content being shared.
        /// </summary>
        ContentShareInfo ContentShareInfo { get; }

        /// <summary>
        /// Microphone level.
        /// </summary>
        uint MicrophoneLevel { get; }

        /// <summary>
        /// Search for the stream with given stream key.
        /// </summary>
        /// <param name="streamKey">key to search for streams</param>
        /// <returns>stream found for the given key</returns>
        IMediaStream FindStream(MediaStreamKey streamKey);

        /// <summary>
        /// Search for the stream with given stream key
        /// in async method.
        /// </summary>
        /// <param name="streamKey">key to search for streams</param>
        /// <returns>stream found for the given key</returns>
        Task<IMediaStream> FindStreamAsync(MediaStreamKey streamKey);

        /// <summary>
        /// Find all the streams configured.
        /// </summary>
        /// <returns>all the streams in a collection</returns>
        MediaStreamCollection FindStreams();

        /// <summary>
        /// Find all the streams configured
        /// in async method.
        /// </summary>
        /// <returns>all the streams in a collection</returns>
        Task<MediaStreamCollection> FindStreamsAsync();

        /// <summary>
        /// Find streams with the given stream type.
        /// </summary>
        /// <param name="streamType">stream type to filter the streams</param>
        /// <returns>streams in the given stream type</returns>
        MediaStreamCollection FindStreams(MediaStreamType streamType);

        /// <summary>
        /// Find streams with the given stream type
        /// in async method.
        /// </summary>
        /// <param name="streamType">stream type to filter the streams</param>
        /// <returns>streams in the given stream type</returns>
        Task<MediaStreamCollection> FindStreamsAsync(MediaStreamType streamType);

        /// <summary>
        /// This method toggles the video preview.
        /// </summary>
        /// <param name="enable">Boolean to specify whether to toggle the video</param>
        /// <returns></returns>
        Task ToggleVideoPreviewAsync(bool enable);

        /// <summary>
        /// Mute or unmute the audio from client.
        /// </summary>
        /// <param name="muteState">An audio mute state to update.</param>
        Task MuteAudioAsync(bool muteState);

        /// <summary>
        /// Mute or unmute the video from client.
        /// </summary>
        /// <param name="muteState">A video mute state to update.</param>
        Task MuteVideoAsync(bool muteState);

        /// <summary>
        /// Get our display devices.
        /// </summary>
        /// <returns>The display devices we have.</returns>
        Task<DisplayDeviceSet> GetDisplayDevicesAsync();

        /// <summary>
        /// Start sharing content.
        /// </summary>
        /// <param name="shareParams">Parameters used to determine which content to share.</param>
        /// <returns>Information on what's being shared.</returns>
		Task<ContentShareInfo> StartContentShareAsync(ContentShareSettings shareParams);

        /// <summary>
        /// Stop the sharing of content.
        /// </summary>
        /// <returns>The status of the operation.</returns>
		Task StopContentShareAsync();

        /// <summary>
        /// Pause the sharing of content.
        /// </summary>
        /// <returns>The status of the operation.</returns>
		Task PauseContentShareAsync();

        /// <summary>
        /// Resume the sharing of content.
        /// </summary>
        /// <returns>The status of the operation.</returns>
        Task ResumeContentShareAsync();

        /// <summary>
        /// Start content share audio share.
        /// </summary>
        /// <returns>The status of the operation.</returns>
		Task StartAudioContentShareAsync();

        /// <summary>
        /// Start content share audio share with a given settings.
        /// </summary>
        /// <param name="settings">The settings for content share.</param>
        /// <returns>The status of the operation.</returns>
        Task StartAudioContentShareAsync(AudioContentShareSettings settings);

        /// <summary>
        /// Stop content share audio share.
        /// </summary>
        /// <returns>The status of the operation.</returns>
		Task StopAudioContentShareAsync();

        /// <summary>
        /// The video composition manager of the media client.
        /// </summary>
        IVideoCompositionManager VideoCompositionManager { get; }

        /// <summary>
        /// The video effects manager of the media client.
        /// </summary>
        IVideoEffectsManager VideoEffectsManager { get; }

        /// <summary>
        /// Start reflecting the shared content back to this client.
        /// </summary>
        /// <returns>The status of the operation.</returns>
        Task StartContentShareReflectionAsync();

        /// <summary>
        /// Stop reflecting the shared content back to this client.
        /// </summary>
        /// <returns>The status of the operation.</returns>
        Task StopContentShareReflectionAsync();
    }
}
