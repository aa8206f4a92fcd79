/*
 * Wraps an IMediaClient behind a weak reference, so holding the proxy does not keep the client
 * alive, and forwards most state reads, manager lookups, stream queries and content-share calls to
 * the live target. At construction it registers handlers through a WeakEventManager on events of
 * the client and of its media-stream, participant-stream and content-share managers. Each handler
 * re-raises the event from the proxy, with the proxy as sender, and some stream handlers drop
 * events whose stream type is Unknown. Reads go through a getter that throws
 * InvalidOperationException once the target is collected or the proxy is disposed, while IsExpired
 * tests the same condition without throwing. Dispose clears the registered listeners and drops the
 * weak reference; the finalizer only marks the proxy disposed.
 */
#region NameSpaces

using System;
using System.Threading.Tasks;

using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.Utilities;

#endregion NameSpaces

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// Implements IMediaClientProxy over one IMediaClient fixed at construction; the target cannot
    /// be swapped later, and once it is gone the proxy stays expired.
    /// </summary>
    public sealed class MediaClientProxy: IMediaClientProxy
    {
        #region private

        /// <summary>
        /// Weak handle to the wrapped client. Dispose(true) sets it to null, and
        /// GetMediaClientReference treats a null field and a collected target the same way, as no
        /// client.
        /// </summary>
        private WeakReference<IMediaClient> mediaClientWeakReference;
        /// <summary>
        /// Strong accessor used by nearly every member: it resolves the weak reference on each
        /// read, so a member that reads it twice may in principle see the target vanish between
        /// reads.
        /// </summary>
        private IMediaClient MediaClientReference
        {
            // Throws rather than returning null, so any member reading this property raises
            // InvalidOperationException once the client is collected or the proxy is disposed;
            // GetMediaClientReference is the non-throwing form.
            get => GetMediaClientReference() ?? throw new InvalidOperationException("Media client reference has expired");
        }
        /// <summary>
        /// Holds every listener registered in SubscribeToMediaClientEvents;
        /// UnsubscribeFromMediaClientEvents removes them all at once through
        /// ClearWeakEventListeners.
        /// </summary>
        private readonly WeakEventManager weakEventManager = new WeakEventManager();

        #endregion private

        #region Constructor & Destructor & Dispose

        /// <summary>
        /// Rejects a null client up front, so a proxy can never be built without a target.
        /// </summary>
        public MediaClientProxy(IMediaClient mediaClient)
        {
            if (mediaClient == null)
            {
                throw new ArgumentNullException(nameof(mediaClient), "Failed to create media client proxy");
            }

            // The reference must be stored before subscribing, because
            // SubscribeToMediaClientEvents reads it back through MediaClientReference and would
            // throw if the field were still null.
            mediaClientWeakReference = new WeakReference<IMediaClient>(mediaClient);
            SubscribeToMediaClientEvents();
        }

        /// <summary>
        /// Shared by Dispose and the finalizer; the flag limits the work to the first call, and
        /// only the disposing path touches listeners and the reference.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (IsDisposed)
            {
                return;
            }

            try
            {
                // On the finalizer path this block is skipped, so listeners are neither cleared
                // nor the reference dropped; only IsDisposed is set.
                if (disposing)
                {
                    // Listeners are cleared before the reference is nulled, because
                    // UnsubscribeFromMediaClientEvents returns early when it cannot resolve the
                    // client.
                    UnsubscribeFromMediaClientEvents();
                    mediaClientWeakReference = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs even when unsubscribing throws, since that exception is caught and ignored,
                // so the proxy is marked disposed in every case.
                IsDisposed = true;
            }
        }

        /// <summary>
        /// Reached only when Dispose() was never called, because Dispose() suppresses finalization.
        /// </summary>
        ~MediaClientProxy()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already done the cleanup, so the finalizer is suppressed and will
            // not run Dispose(false) later.
            GC.SuppressFinalize(this);
        }

        #endregion Constructor & Destructor & Dispose

        #region events

        /// <summary>
        /// Each event below is raised by a private handler that forwards the matching client or
        /// manager event, replacing the original sender with this proxy.
        /// </summary>
        public event EventHandler<MediaClientStateChangedEventArgs>          StateChangedEvent;
        public event EventHandler<VideoCaptureEventArgs>                     CaptureEvent;
        public event EventHandler<DCPConnectionStatusEventArgs>              DCPConnectionStatusEvent;
        public event EventHandler<MediaStreamAttachEventArgs>                StreamAttachEvent;
        public event EventHandler<MediaStreamUpdateEventArgs>                StreamUpdateEvent;
        public event EventHandler<MediaStreamSourceUpdateEventArgs>          StreamSourceUpdateEvent;
        public event EventHandler<MediaStreamDetachEventArgs>                StreamDetachEvent;
        public event EventHandler<ParticipantStreamAttachEventArgs>          ParticipantStreamAttachEvent;
        public event EventHandler<ParticipantStreamUpdateEventArgs>          ParticipantStreamUpdateEvent;
        public event EventHandler<ParticipantStreamDetachEventArgs>          ParticipantStreamDetachEvent;
        public event EventHandler<MediaSessionConnectedEventArgs>            MediaSessionConnectedEvent;
        public event EventHandler<MediaSessionDisconnectedEventArgs>         MediaSessionDisconnectedEvent;
        public event EventHandler<MediaSessionStateChangedEventArgs>         MediaSessionStateChangedEvent;
        public event EventHandler<RemoteVideoEventArgs>                      RemoteVideoEvent;
        public event EventHandler<LocalAudioEventArgs>                       LocalAudioEvent;
        public event EventHandler<LocalVideoEventArgs>                       LocalVideoEvent;
        public event EventHandler<MediaLostEventArgs>                        MediaLostEvent;
        public event EventHandler<MediaRecoveredEventArgs>                   MediaRecoveredEvent;
        public event EventHandler<MediaDegradationEventArgs>                 MediaDegradationEvent;
        public event EventHandler<CollaborationTokenEventArgs>               CollaborationTokenEvent;
        public event EventHandler<ContentShareEventArgs>                     ContentShareEvent;
        /// <summary>
        /// Nothing in the media client raises a content share token event: the engine's token
        /// changes come as <see cref="CollaborationTokenEvent"/>.
        /// </summary>
        public event EventHandler<ContentShareTokenEventArgs>                ContentShareTokenEvent;

        #endregion events

        #region public - properties

        /// <summary>
        /// Set only by Dispose(bool); it gates repeat disposal but is not checked by the other
        /// members.
        /// </summary>
        public bool IsDisposed { private set; get; }
        /// <summary>
        /// Unlike the other properties this one never throws: it is true after Dispose(true) nulls
        /// the reference or after the client has been collected.
        /// </summary>
        public bool IsExpired
        {
            get => GetIsExpired();
        }
        public MediaClientInfo Info
        {
            get => GetClientInfo();
        }
        public MediaClientState State
        {
            get => GetClientState();
        }
        public VideoCaptureState CaptureState
        {
            // Backed by GeCaptureState.
            get => GeCaptureState();
        }
        public MediaSessionState MediaSessionState
        {
            get => GetMediaSessionState();
        }
        public ContentShareState ContentShareState
        {
            get => GetContentShareState();
        }
        public ContentShareInfo ContentShareInfo
        {
            get => GetContentShareInfo();
        }
        public IAudioSystemManager AudioSystemManager
        {
            get => GetAudioSystemManager();
        }
        public IMediaStreamManager MediaStreamManager
        {
            get => GetMediaStreamManager();
        }
        public IParticipantStreamManager ParticipantStreamManager
        {
            get => GetParticipantStreamManager();
        }
        public IVideoFrameCacheManager VideoFrameCacheManager
        {
            get => GetVideoFrameCacheManager();
        }
        public ICollaborationManager CollaborationManager
        {
            get => GetCollaborationManager();
        }
        public IDiagnosticsManager DiagnosticsManager
        {
            get => GetDiagnosticsManager();
        }
        /// <summary>
        /// Resolved only when the target is the concrete MediaClient type; see
        /// GetMediaFrameSourceFactory.
        /// </summary>
        public IMediaFrameSourceFactory MediaFrameSourceFactory
        {
            get => GetMediaFrameSourceFactory();
        }
        public uint MicrophoneLevel
        {
            get => GetMicrophoneLevel();
        }
        /// <summary>
        /// Reading this property always throws NotSupportedException; see
        /// GetVideoCompositionManager.
        /// </summary>
        public IVideoCompositionManager VideoCompositionManager
        {
            get => GetVideoCompositionManager();
        }
        public IVideoEffectsManager VideoEffectsManager
        {
            get => GetVideoEffectsManager();
        }

        #endregion public - properties

        #region public - methods

        /// <summary>
        /// Each forwarding method reads MediaClientReference, so on an expired or disposed proxy
        /// the call ends in InvalidOperationException from that getter.
        /// </summary>
        public async Task ToggleVideoPreviewAsync(bool enable)
        {
            if (MediaClientReference == null)
            {
                return;
            }

            await MediaClientReference.ToggleVideoPreviewAsync(enable).ConfigureAwait(false);
        }
        public async Task SetVideoPreviewMirrorModeAsync(MirrorViewMode mirrorViewMode)
        {
            if (MediaClientReference == null)
            {
                return;
            }

            await MediaClientReference.SetVideoPreviewMirrorModeAsync(mirrorViewMode).ConfigureAwait(false);
        }
        /// <summary>
        /// Returns null, with no exception, when the client is alive but has no content share
        /// manager; this null-manager guard is shared by all the content-share methods below.
        /// </summary>
        public async Task<DisplayDeviceSet> GetDisplayDevicesAsync()
        {
            if (MediaClientReference?.ContentShareManager == null)
            {
                return null;
            }

            return await MediaClientReference.ContentShareManager.GetDisplayDevicesAsync().ConfigureAwait(false);
        }
        public async Task MuteAudioAsync(bool muteState)
        {
            if (MediaClientReference == null)
            {
                return;
            }

            await MediaClientReference.MuteAudioAsync(muteState).ConfigureAwait(false);
        }
        public async Task MuteVideoAsync(bool muteState)
        {
            if (MediaClientReference == null)
            {
                return;
            }

            await MediaClientReference.MuteVideoAsync(muteState).ConfigureAwait(false);
        }
        public async Task SetVideoReceiveQualityAsync(VideoQuality quality)
        {
            if (MediaClientReference == null)
            {
                return;
            }

            await MediaClientReference.SetVideoReceiveQualityAsync(quality);
        }
        /// <summary>
        /// The guarded branch returns the default VideoQualityIndex instead of awaiting the client.
        /// </summary>
        public async Task<VideoQualityIndex> GetMaxVideoQualityIndexAsync()
        {
            if (MediaClientReference == null)
            {
                return default(VideoQualityIndex);
            }

            return await MediaClientReference.GetMaxVideoQualityIndexAsync().ConfigureAwait(false);
        }
        /// <summary>
        /// Short-circuits, so HasStream on the client is called only after the reference read has
        /// succeeded.
        /// </summary>
        public bool HasStream(StreamKey streamKey)
        {
            return MediaClientReference != null && MediaClientReference.HasStream(streamKey);
        }
        /// <summary>
        /// Two key types select separate overloads on the client: StreamKey here, MediaStreamKey
        /// further down.
        /// </summary>
        public IMediaStream FindStream(StreamKey streamKey)
        {
            return MediaClientReference?.FindStream(streamKey);
        }
        public async Task<IMediaStream> FindStreamAsync(StreamKey streamKey)
        {
            if (MediaClientReference == null)
            {
                return null;
            }

            return await MediaClientReference.FindStreamAsync(streamKey).ConfigureAwait(false);
        }
        public IMediaStream FindStream(MediaStreamKey streamKey)
        {
            return MediaClientReference?.FindStream(streamKey);
        }
        public async Task<IMediaStream> FindStreamAsync(MediaStreamKey streamKey)
        {
            if (MediaClientReference == null)
            {
                return null;
            }

            return await MediaClientReference.FindStreamAsync(streamKey).ConfigureAwait(false);
        }
        public MediaStreamCollection FindStreams()
        {
            return MediaClientReference?.FindStreams();
        }
        /// <summary>
        /// The guarded branch returns a new empty collection rather than null, while the
        /// synchronous FindStreams passes along whatever the null-conditional call yields.
        /// </summary>
        public async Task<MediaStreamCollection> FindStreamsAsync()
        {
            if (MediaClientReference == null)
            {
                return new MediaStreamCollection();
            }

            return await MediaClientReference.FindStreamsAsync().ConfigureAwait(false);
        }
        public MediaStreamCollection FindStreams(MediaStreamType streamType)
        {
            return MediaClientReference?.FindStreams(streamType);
        }
        public async Task<MediaStreamCollection> FindStreamsAsync(MediaStreamType streamType)
        {
            if (MediaClientReference == null)
            {
                return new MediaStreamCollection();
            }

            return await MediaClientReference.FindStreamsAsync(streamType).ConfigureAwait(false);
        }
        public MediaStreamCollection FindStreams(StreamCategory streamCategory)
        {
            return MediaClientReference?.FindStreams(streamCategory);
        }
        public async Task<MediaStreamCollection> FindStreamsAsync(StreamCategory streamCategory)
        {
            if (MediaClientReference == null)
            {
                return new MediaStreamCollection();
            }

            return await MediaClientReference.FindStreamsAsync(streamCategory).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns the ContentShareInfo produced by the manager, or null when the client has no
        /// content share manager.
        /// </summary>
        public async Task<ContentShareInfo> StartContentShareAsync(ContentShareSettings shareParams)
        {
            if (MediaClientReference?.ContentShareManager == null)
            {
                return null;
            }

            return await MediaClientReference.ContentShareManager.StartContentShareAsync(shareParams).ConfigureAwait(false);
        }
        /// <summary>
        /// Stop, pause and resume do nothing when the client has no content share manager,
        /// returning a completed task.
        /// </summary>
        public async Task StopContentShareAsync()
        {
            if (MediaClientReference?.ContentShareManager == null)
            {
                return;
            }

            await MediaClientReference.ContentShareManager.StopContentShareAsync().ConfigureAwait(false);
        }
        public async Task PauseContentShareAsync()
        {
            if (MediaClientReference?.ContentShareManager == null)
            {
                return;
            }

            await MediaClientReference.ContentShareManager.PauseContentShareAsync().ConfigureAwait(false);
        }
        public async Task ResumeContentShareAsync()
        {
            if (MediaClientReference?.ContentShareManager == null)
            {
                return;
            }

            await MediaClientReference.ContentShareManager.ResumeContentShareAsync().ConfigureAwait(false);
        }
        /// <summary>
        /// Convenience overload: builds settings with local audio playback turned on and delegates,
        /// so a caller who wants playback off must pass its own settings.
        /// </summary>
        public async Task StartAudioContentShareAsync()
        {
            var settings=new AudioContentShareSettings{EnableLocalAudioPlayback=true};

            await StartAudioContentShareAsync( settings).ConfigureAwait(false);
        }
        public async Task StartAudioContentShareAsync(AudioContentShareSettings settings)
        {
            // A null settings object is treated like a missing manager: the call returns quietly
            // instead of throwing ArgumentNullException.
            if (MediaClientReference?.ContentShareManager == null || settings is null)
            {
                return;
            }

            await MediaClientReference.ContentShareManager.StartAudioContentShareAsync(settings).ConfigureAwait(false);
        }

        public async Task StopAudioContentShareAsync()
        {
            if (MediaClientReference?.ContentShareManager == null)
            {
                return;
            }

            await MediaClientReference.ContentShareManager.StopAudioContentShareAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Reflection start and stop follow the same guard as the other content-share calls and
        /// forward without arguments.
        /// </summary>
        public async Task StartContentShareReflectionAsync()
        {
            if (MediaClientReference?.ContentShareManager == null)
            {
                return;
            }

            await MediaClientReference.ContentShareManager.StartContentShareReflectionAsync().ConfigureAwait(false);
        }
        public async Task StopContentShareReflectionAsync()
        {
            if (MediaClientReference?.ContentShareManager == null)
            {
                return;
            }

            await MediaClientReference.ContentShareManager.StopContentShareReflectionAsync().ConfigureAwait(false);
        }

        #endregion public - methods

        #region private - methods
        /// <summary>
        /// Called from the constructor. The client is read once into a local, which keeps a strong
        /// reference for the length of the registration, and the same instance is used to reach
        /// each manager.
        /// </summary>
        private void SubscribeToMediaClientEvents()
        {
            var mediaClient = MediaClientReference;
            // Clears any earlier registrations first, so running this again does not leave
            // duplicate listeners behind.
            UnsubscribeFromMediaClientEvents();

            // Each registration pairs a source object, an event name given as a string, and a
            // handler. The string is not checked at compile time, so renaming a source event means
            // changing the matching literal here.
            weakEventManager.AddWeakEventListener<IMediaClient, MediaClientStateChangedEventArgs>(mediaClient, "StateChangedEvent", OnMediaClientStateChangedEvent);
            weakEventManager.AddWeakEventListener<IMediaClient, VideoCaptureEventArgs>(mediaClient, "CaptureEvent", OnMediaClientCaptureEvent);
            weakEventManager.AddWeakEventListener<IMediaClient, DCPConnectionStatusEventArgs>(mediaClient, "DCPConnectionStatusEvent", OnDCPConnectionStatusEvent);
            // The stream events come from the MediaStreamManager, not from the client itself; the
            // same manager instance is read for each of the four registrations.
            weakEventManager.AddWeakEventListener<IMediaStreamManager, MediaStreamAttachEventArgs>(mediaClient.MediaStreamManager, "StreamAttachEvent", OnMediaStreamAttachEvent);
            weakEventManager.AddWeakEventListener<IMediaStreamManager, MediaStreamUpdateEventArgs>(mediaClient.MediaStreamManager, "StreamUpdateEvent", OnMediaStreamUpdateEvent);
            weakEventManager.AddWeakEventListener<IMediaStreamManager, MediaStreamSourceUpdateEventArgs>(mediaClient.MediaStreamManager, "StreamSourceUpdateEvent", OnMediaStreamSourceUpdateEvent);
            weakEventManager.AddWeakEventListener<IMediaStreamManager, MediaStreamDetachEventArgs>(mediaClient.MediaStreamManager, "StreamDetachEvent", OnMediaStreamDetachEvent);
            // Participant stream events are registered on the ParticipantStreamManager the client
            // exposes at this moment; a manager replaced later is not followed.
            weakEventManager.AddWeakEventListener<IParticipantStreamManager, ParticipantStreamAttachEventArgs>(mediaClient.ParticipantStreamManager, "ParticipantStreamAttachEvent", OnParticipantStreamAttachEvent);
            weakEventManager.AddWeakEventListener<IParticipantStreamManager, ParticipantStreamUpdateEventArgs>(mediaClient.ParticipantStreamManager, "ParticipantStreamUpdateEvent", OnParticipantStreamUpdateEvent);
            weakEventManager.AddWeakEventListener<IParticipantStreamManager, ParticipantStreamDetachEventArgs>(mediaClient.ParticipantStreamManager, "ParticipantStreamDetachEvent", OnParticipantStreamDetachEvent);
            // The client-side names ConnectedEvent and DisconnectedEvent differ from this class's
            // MediaSessionConnectedEvent and MediaSessionDisconnectedEvent; the handlers do the
            // renaming.
            weakEventManager.AddWeakEventListener<IMediaClient, MediaSessionConnectedEventArgs>(mediaClient, "ConnectedEvent", OnMediaSessionConnectedEvent);
            weakEventManager.AddWeakEventListener<IMediaClient, MediaSessionDisconnectedEventArgs>(mediaClient, "DisconnectedEvent", OnMediaSessionDisconnectedEvent);
            weakEventManager.AddWeakEventListener<IMediaClient, MediaSessionStateChangedEventArgs>(mediaClient, "MediaSessionStateChangedEvent", OnMediaSessionStateChangedEvent);
            weakEventManager.AddWeakEventListener<IMediaClient, RemoteVideoEventArgs>(mediaClient, "RemoteVideoEvent", OnRemoteVideoEvent);
            weakEventManager.AddWeakEventListener<IMediaClient, LocalAudioEventArgs>(mediaClient, "LocalAudioEvent", OnLocalAudioEvent);
            weakEventManager.AddWeakEventListener<IMediaClient, LocalVideoEventArgs>(mediaClient, "LocalVideoEvent", OnLocalVideoEvent);
            // Lost and recovered share the handler name OnMediaStatusChangedEvent; the overload is
            // told apart by its event args type.
            weakEventManager.AddWeakEventListener<IMediaClient, MediaLostEventArgs>(mediaClient, "MediaLostEvent", OnMediaStatusChangedEvent);
            weakEventManager.AddWeakEventListener<IMediaClient, MediaRecoveredEventArgs>(mediaClient, "MediaRecoveredEvent", OnMediaStatusChangedEvent);
            weakEventManager.AddWeakEventListener<IMediaClient, MediaDegradationEventArgs>(mediaClient, "MediaDegradationEvent", OnMediaDegradationEvent);
            // The collaboration token and content share events come from the ContentShareManager.
            // No listener feeds ContentShareTokenEvent.
            weakEventManager.AddWeakEventListener<IContentShareManager, CollaborationTokenEventArgs>(mediaClient.ContentShareManager, "CollaborationTokenEvent", OnCollaborationTokenEvent);
            weakEventManager.AddWeakEventListener<IContentShareManager, ContentShareEventArgs>(mediaClient.ContentShareManager, "ContentShareEvent", OnContentShareEvent);
        }

        /// <summary>
        /// Uses the non-throwing lookup so it is safe to call from the constructor and from
        /// Dispose. When the client is already gone it returns without clearing, and the manager
        /// keeps its listener entries.
        /// </summary>
        private void UnsubscribeFromMediaClientEvents()
        {
            var mediaClient = GetMediaClientReference();
            if (mediaClient == null)
            {
                return;
            }

            weakEventManager.ClearWeakEventListeners();
        }

        /// <summary>
        /// Forwarding handlers pass the event args through unchanged; only the sender is replaced
        /// with this proxy, so subscribers never see the client or its managers as sender.
        /// </summary>
        private void OnMediaClientStateChangedEvent(object sender, MediaClientStateChangedEventArgs e)
        {
            StateChangedEvent?.Invoke(this, e);
        }

        private void OnMediaClientCaptureEvent(object sender, VideoCaptureEventArgs e)
        {
            CaptureEvent?.Invoke(this, e);
        }

        private void OnDCPConnectionStatusEvent(object sender, DCPConnectionStatusEventArgs e)
        {
            DCPConnectionStatusEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Drops the event when the args or StreamInfo is null, or when the stream type is Unknown;
        /// only typed streams reach StreamAttachEvent subscribers.
        /// </summary>
        private void OnMediaStreamAttachEvent(object sender, MediaStreamAttachEventArgs e)
        {
            if (e?.StreamInfo == null)
            {
                return;
            }

            if (e.StreamInfo.MediaStreamType == MediaStreamType.Unknown)
            {
                return;
            }

            StreamAttachEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Uses the same filter as attach, so an update for an Unknown stream is never forwarded.
        /// </summary>
        private void OnMediaStreamUpdateEvent(object sender, MediaStreamUpdateEventArgs e)
        {
            if (e?.StreamInfo == null)
            {
                return;
            }

            if (e.StreamInfo.MediaStreamType == MediaStreamType.Unknown)
            {
                return;
            }

            StreamUpdateEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Source updates carry no StreamInfo check and are always forwarded.
        /// </summary>
        private void OnMediaStreamSourceUpdateEvent(object sender, MediaStreamSourceUpdateEventArgs e)
        {
            StreamSourceUpdateEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Filters more narrowly than attach and update. The lifted comparison is false when
        /// StreamInfo is null, so a detach with no StreamInfo is forwarded, and only a StreamInfo
        /// typed Unknown is dropped.
        /// </summary>
        private void OnMediaStreamDetachEvent(object sender, MediaStreamDetachEventArgs e)
        {
            if (e.StreamInfo?.MediaStreamType == MediaStreamType.Unknown)
            {
                return;
            }

            StreamDetachEvent?.Invoke(this, e);
        }

        private void OnParticipantStreamAttachEvent(object sender, ParticipantStreamAttachEventArgs e)
        {
            ParticipantStreamAttachEvent?.Invoke(this, e);
        }

        private void OnParticipantStreamUpdateEvent(object sender, ParticipantStreamUpdateEventArgs e)
        {
            ParticipantStreamUpdateEvent?.Invoke(this, e);
        }

        private void OnParticipantStreamDetachEvent(object sender, ParticipantStreamDetachEventArgs e)
        {
            ParticipantStreamDetachEvent?.Invoke(this, e);
        }

        private void OnMediaSessionConnectedEvent(object sender, MediaSessionConnectedEventArgs e)
        {
            MediaSessionConnectedEvent?.Invoke(this, e);
        }

        private void OnMediaSessionDisconnectedEvent(object sender, MediaSessionDisconnectedEventArgs e)
        {
            MediaSessionDisconnectedEvent?.Invoke(this, e);
        }

        private void OnMediaSessionStateChangedEvent(object sender, MediaSessionStateChangedEventArgs e)
        {
            MediaSessionStateChangedEvent?.Invoke(this, e);
        }

        private void OnRemoteVideoEvent(object sender, RemoteVideoEventArgs e)
        {
            RemoteVideoEvent?.Invoke(this, e);
        }
        private void OnLocalAudioEvent(object sender, LocalAudioEventArgs e)
        {
            LocalAudioEvent?.Invoke(this, e);
        }
        private void OnLocalVideoEvent(object sender, LocalVideoEventArgs e)
        {
            LocalVideoEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Overload for MediaLostEventArgs; it raises MediaLostEvent.
        /// </summary>
        private void OnMediaStatusChangedEvent(object sender, MediaLostEventArgs e)
        {
            MediaLostEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Overload for MediaRecoveredEventArgs; it raises MediaRecoveredEvent.
        /// </summary>
        private void OnMediaStatusChangedEvent(object sender, MediaRecoveredEventArgs e)
        {
            MediaRecoveredEvent?.Invoke(this, e);
        }

        private void OnMediaDegradationEvent(object sender, MediaDegradationEventArgs e)
        {
            MediaDegradationEvent?.Invoke(this, e);
        }

        private void OnCollaborationTokenEvent(object sender, CollaborationTokenEventArgs e)
        {
            CollaborationTokenEvent?.Invoke(this, e);
        }

        private void OnContentShareEvent(object sender, ContentShareEventArgs e)
        {
            ContentShareEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Returns null in two cases, Dispose having nulled the field or the target having been
        /// collected, and never throws. IsExpired and the unsubscribe path rely on this.
        /// </summary>
        private IMediaClient GetMediaClientReference()
        {
            if (mediaClientWeakReference == null)
            {
                return null;
            }

            if (!mediaClientWeakReference.TryGetTarget(out var mediaClient))
            {
                return null;
            }

            return mediaClient;
        }

        // Properties
        private IAudioSystemManager GetAudioSystemManager()
        {
            // The null-conditional here does not change the outcome on an expired proxy, because
            // MediaClientReference throws before ?. is evaluated.
            return MediaClientReference?.AudioSystemManager;
        }

        private IMediaStreamManager GetMediaStreamManager()
        {
            return MediaClientReference?.MediaStreamManager;
        }

        private IParticipantStreamManager GetParticipantStreamManager()
        {
            return MediaClientReference?.ParticipantStreamManager;
        }

        private IVideoFrameCacheManager GetVideoFrameCacheManager()
        {
            return MediaClientReference?.VideoFrameCacheManager;
        }

        private ICollaborationManager GetCollaborationManager()
        {
            return MediaClientReference?.CollaborationManager;
        }

        private IDiagnosticsManager GetDiagnosticsManager()
        {
            return MediaClientReference?.DiagnosticsManager;
        }

        private IMediaFrameSourceFactory GetMediaFrameSourceFactory()
        {
            // The cast to the concrete MediaClient makes this property null for any other
            // IMediaClient implementation, even while the target is alive.
            return (MediaClientReference as MediaClient)?.MediaFrameSourceFactory;
        }

        private MediaClientInfo GetClientInfo()
        {
            return MediaClientReference?.MediaClientInfo;
        }

        private MediaClientState GetClientState()
        {
            // Defunct is the value supplied when the left side yields null.
            return MediaClientReference?.State ?? MediaClientState.Defunct;
        }

        private VideoCaptureState GeCaptureState()
        {
            // Unknown is the value supplied when the left side yields null.
            return MediaClientReference?.CaptureState ?? VideoCaptureState.Unknown;
        }

        private MediaSessionState GetMediaSessionState()
        {
            return MediaClientReference?.MediaSessionState ?? MediaSessionState.Defunct;
        }

        private ContentShareState GetContentShareState()
        {
            // Only the client access is null-conditional; ContentShareManager is then dereferenced
            // directly, unlike in GetContentShareInfo.
            return MediaClientReference?.ContentShareManager.ContentShareState ?? ContentShareState.Unknown;
        }

        private ContentShareInfo GetContentShareInfo()
        {
            // Any null along the chain (client, manager or info) yields null; otherwise the caller
            // gets what DeepCopy returns rather than the manager's property value.
            return MediaClientReference?.ContentShareManager?.ContentShareInfo?.DeepCopy();
        }

        private bool GetIsExpired()
        {
            // Deliberately uses the non-throwing lookup so that the expiry test itself cannot
            // fail.
            var mediaClient = GetMediaClientReference();
            return mediaClient == null;
        }

        private uint GetMicrophoneLevel()
        {
            // Zero is returned when the left side yields null.
            return MediaClientReference?.MicrophoneLevel ?? 0;
        }

        private IVideoCompositionManager GetVideoCompositionManager()
        {
            // This version of the media client has no video composition manager.
            throw new NotSupportedException("The media client has no video composition manager");
        }

        /// <summary>
        /// Forwards the client's VideoEffectsManager as is; any null from the client is passed
        /// through.
        /// </summary>
        private IVideoEffectsManager GetVideoEffectsManager()
        {
            return MediaClientReference?.VideoEffectsManager;
        }

        #endregion private - methods
    }
}
