/*
 * Builds every manager over one media facade, keeps two state machines (client life cycle and
 * media session), and re-raises facade and stream manager events with itself as sender. Life-cycle
 * and connect calls move a state to an in-between value (Initializing, Connecting, Deinitializing,
 * Disconnecting) before awaiting the facade. The facade's Initialized, Connected, Disconnected and
 * Deinitialized events then move it to the final value. When the initialize or connect call
 * throws, the state drops back at once. Stream lookups are routed by category to the participant
 * or media stream manager, and media calls go straight to the facade.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;
using IMediaFacade = SeldaNix.MediaFacade.Interfaces.IMediaFacade;

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// The media client that MediaClientFactory creates over a loaded media facade: it keeps the
    /// client and media session states, hands the facade's events on, and delegates every media
    /// call to the facade or to one of its managers.
    /// </summary>
    public sealed class MediaClient : DisposableObject, IMediaClient
    {
        #region Private Fields

        /// <summary>
        /// Guards only the read-and-swap of state and mediaSessionState. The change events are
        /// raised after the lock is released.
        /// </summary>
        private readonly object stateLocker = new object();
        private readonly ILogger logger;
        private readonly IMediaFacade mediaFacade;
        /// <summary>
        /// Written only through SetState, so that each real change raises StateChangedEvent.
        /// </summary>
        private MediaClientState state = MediaClientState.Created;
        private MediaSessionState mediaSessionState = MediaSessionState.Disconnected;
        /// <summary>
        /// Holds the session returned by the last successful ConnectAsync. The next successful
        /// connect disposes and replaces it, and Dispose disposes it with the client.
        /// </summary>
        private MediaSession mediaSession;
        /// <summary>
        /// Holds the settings of the latest connect attempt, so OnConnected can fill them into
        /// event arguments that arrive without settings.
        /// </summary>
        private MediaSessionConnectSettings connectSettings;

        #endregion

        #region Events

        public event EventHandler<MediaClientStateChangedEventArgs> StateChangedEvent;
        public event EventHandler<MediaClientInitializingEventArgs> InitializingEvent;
        public event EventHandler<MediaClientInitializedEventArgs> InitializedEvent;
        public event EventHandler<MediaClientDeinitializingEventArgs> DeinitializingEvent;
        public event EventHandler<MediaClientDeinitializedEventArgs> DeinitializedEvent;
        public event EventHandler<MediaFailedEventArgs> FailedEvent;
        public event EventHandler<VideoCaptureEventArgs> CaptureEvent;
        public event EventHandler<DCPConnectionStatusEventArgs> DCPConnectionStatusEvent;
        public event EventHandler<LocalAudioEventArgs> LocalAudioEvent;
        public event EventHandler<LocalVideoEventArgs> LocalVideoEvent;
        public event EventHandler<MediaDeviceAttachedEventArgs> MediaDeviceAttachedEvent;
        public event EventHandler<MediaDeviceErrorEventArgs> MediaDeviceErrorEvent;
        public event EventHandler<MediaStreamAttachEventArgs> StreamAttachEvent;
        public event EventHandler<MediaStreamUpdateEventArgs> StreamUpdateEvent;
        public event EventHandler<MediaStreamErrorEventArgs> StreamErrorEvent;
        public event EventHandler<MediaStreamDetachEventArgs> StreamDetachEvent;
        public event EventHandler<MediaSessionStateChangedEventArgs> MediaSessionStateChangedEvent;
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
        public event EventHandler<VideoResourcesLimitedEventArgs> VideoResourcesLimitedEvent;
        public event EventHandler<VideoQualityIndexChangedEventArgs> VideoQualityIndexChangedEvent;
        public event EventHandler<VideoStreamLayoutChangedEventArgs> VideoStreamLayoutChangedEvent;
        public event EventHandler<AnalyticsDataEventArgs> AnalyticsDataEvent;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the media client over a loaded media facade.
        /// </summary>
        /// <param name="mediaClientSettings">The settings the facade was loaded with.</param>
        /// <param name="mediaFacade">The loaded media facade.</param>
        /// <param name="loggerFacade">Logger facade.</param>
        public MediaClient(MediaClientSettings mediaClientSettings, IMediaFacade mediaFacade, ILoggerFacade loggerFacade)
            : base("MediaClient")
        {
            // Both argument checks run before any manager is created, so a failed construction
            // subscribes nothing on the facade.
            if (mediaClientSettings == null)
            {
                throw new ArgumentNullException(nameof(mediaClientSettings), "Media client settings argument is required!");
            }

            this.mediaFacade = mediaFacade ?? throw new ArgumentNullException(nameof(mediaFacade), "Media facade argument is required!");
            logger = new LazyLogger<MediaClient>(loggerFacade);
            // Only the facade settings are copied in. OnInitialized hands this object out when the
            // facade's Initialized event carries no client info.
            MediaClientInfo = new MediaClientInfo { MediaFacadeSettings = mediaClientSettings.MediaFacadeSettings };

            DeviceManager = new MediaDeviceManager(mediaFacade, loggerFacade);
            // One frame source factory is shared by the stream factory, the participant stream
            // manager and the MediaFrameSourceFactory property.
            var mediaFrameSourceFactory = new MediaFrameSourceFactory(loggerFacade);
            MediaFrameSourceFactory = mediaFrameSourceFactory;
            var mediaStreamManager = new MediaStreamManager(mediaFacade, new MediaStreamFactory(mediaFacade, mediaFrameSourceFactory, loggerFacade), loggerFacade);
            MediaStreamManager = mediaStreamManager;
            // This manager takes the media stream manager, so it has to be created after it.
            // Initialize runs before the manager is published through its property.
            var participantStreamManager = new ParticipantStreamManager(mediaFacade, mediaStreamManager, mediaFrameSourceFactory, loggerFacade);
            participantStreamManager.Initialize();
            ParticipantStreamManager = participantStreamManager;
            AudioSystemManager = new AudioSystemManager(mediaFacade);
            AudioConferenceManager = new AudioConferenceManager(mediaFacade);
            MediaCaptureManager = new MediaCaptureManager(mediaFacade);
            VideoEffectsManager = new VideoEffectsManager(mediaFacade, loggerFacade);
            VideoFrameCacheManager = new VideoFrameCacheManager(mediaFacade, loggerFacade);
            var contentShareManager = new ContentShareManager(mediaFacade, loggerFacade);
            contentShareManager.Initialize();
            ContentShareManager = contentShareManager;
            // The RDC and video share managers are created here and held by the collaboration
            // manager. Dispose reaches them through its properties.
            CollaborationManager = new CollaborationManager(new RdcManager(mediaFacade), new VideoShareSessionManager(mediaFacade, loggerFacade));
            DiagnosticsManager = new DiagnosticsManager(mediaFacade, loggerFacade);

            // Stream manager events are re-raised with the client as sender.
            mediaStreamManager.StreamAttachEvent += (s, e) => StreamAttachEvent?.Invoke(this, e);
            mediaStreamManager.StreamDetachEvent += (s, e) => StreamDetachEvent?.Invoke(this, e);
            mediaStreamManager.StreamUpdateEvent += (s, e) => StreamUpdateEvent?.Invoke(this, e);
            mediaStreamManager.StreamErrorEvent += (s, e) => StreamErrorEvent?.Invoke(this, e);

            // FailedEvent comes from the facade itself and the other media events from its
            // MediaEventSource. Dispose removes this subscription before closing the facade.
            mediaFacade.FailedEvent += OnFailed;
            SubscribeToMediaEvents(mediaFacade.MediaEventSource);
            logger.Trace("Created");
        }

        #endregion

        #region Properties

        public MediaClientInfo MediaClientInfo { get; }

        public MediaClientState State => state;

        /// <summary>
        /// Updated by OnCapture from each facade capture event. It keeps its default value until
        /// the first one arrives.
        /// </summary>
        public VideoCaptureState CaptureState { get; private set; }

        public MediaSessionState MediaSessionState => mediaSessionState;

        /// <summary>
        /// Set only by a successful Initialized event. A later failed initialization leaves the
        /// previous value in place.
        /// </summary>
        public MediaClientCapabilities MediaClientCapabilities { get; private set; }

        public IMediaDeviceManager DeviceManager { get; }

        public IContentShareManager ContentShareManager { get; }

        public ICollaborationManager CollaborationManager { get; }

        public IDiagnosticsManager DiagnosticsManager { get; }

        public IMediaStreamManager MediaStreamManager { get; }

        /// <summary>
        /// Gets the factory of the frame sources of the client's streams (handed on by its proxy).
        /// </summary>
        internal IMediaFrameSourceFactory MediaFrameSourceFactory { get; }

        /// <summary>
        /// Gets the participant stream manager: it follows each participant (contributing source) across the
        /// media streams that carry it.
        /// </summary>
        public IParticipantStreamManager ParticipantStreamManager { get; }

        public IAudioSystemManager AudioSystemManager { get; }

        public IAudioConferenceManager AudioConferenceManager { get; }

        public IMediaCaptureManager MediaCaptureManager { get; }

        public IVideoEffectsManager VideoEffectsManager { get; }

        public IVideoFrameCacheManager VideoFrameCacheManager { get; }

        /// <summary>
        /// Asks the facade on every read, with nothing cached.
        /// </summary>
        public uint MicrophoneLevel => mediaFacade.GetMicrophoneLevel();

        #endregion

        #region Life cycle

        public async Task InitializeAsync(MediaClientInitializationSettings settings)
        {
            AssertDisposed();
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings), "Initialization settings argument is required!");
            }

            // The state becomes Initializing and the event is raised before the facade call. A
            // successful return leaves the state at Initializing, because only OnInitialized (the
            // facade's Initialized event) sets Initialized, or Deinitialized when the result is a
            // failure.
            SetState(MediaClientState.Initializing);
            InitializingEvent?.Invoke(this, new MediaClientInitializingEventArgs(settings));
            try
            {
                await mediaFacade.InitializeMediaAsync(settings).ConfigureAwait(false);
            }
            catch
            {
                // A throwing facade raises no Initialized event here, so the state is reset
                // directly. For example, Created goes to Initializing and then Deinitialized,
                // which raises StateChangedEvent twice, and then the exception is rethrown
                // unchanged.
                SetState(MediaClientState.Deinitialized);
                throw;
            }
        }

        public async Task DeinitializeAsync()
        {
            AssertDisposed();
            SetState(MediaClientState.Deinitializing);
            DeinitializingEvent?.Invoke(this, new MediaClientDeinitializingEventArgs());
            await mediaFacade.DeinitializeMediaAsync().ConfigureAwait(false);

            // The local facade stops its media events before the engine deinitializes and raises
            // none after it, so its return ends the deinitialization, unless the facade's own
            // Deinitialized event (the remote one's, from its server) already did.
            if (State == MediaClientState.Deinitializing)
            {
                OnDeinitialized(mediaFacade, new MediaClientDeinitializedEventArgs());
            }
        }

        /// <summary>
        /// Each call wraps this client in a new proxy; proxies are neither cached nor tracked here.
        /// </summary>
        public IMediaClientProxy GetMediaClientProxy()
        {
            AssertDisposed();
            return new MediaClientProxy(this);
        }

        public async Task<IMediaSession> ConnectAsync(MediaSessionConnectSettings settings)
        {
            AssertDisposed();
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings), "Connect settings argument is required!");
            }

            // Connecting is set before the facade call. On success the state stays there until
            // OnConnected decides between Connected and Disconnected from the event result.
            SetMediaSessionState(MediaSessionState.Connecting);
            // Stored before the facade call, so a Connected event raised during the await can
            // already use it.
            connectSettings = settings;
            ConnectingEvent?.Invoke(this, new MediaSessionConnectingEventArgs(settings));
            try
            {
                await mediaFacade.ConnectAsync(settings).ConfigureAwait(false);
            }
            catch
            {
                // The failed attempt returns the session state to Disconnected and rethrows. The
                // previous session, if any, stays in place.
                SetMediaSessionState(MediaSessionState.Disconnected);
                throw;
            }

            // The session object is created only after the facade call returns. Any previous
            // session is disposed first, so at most one is held.
            mediaSession?.Dispose();
            mediaSession = new MediaSession(this, settings);
            return mediaSession;
        }

        public async Task DisconnectAsync()
        {
            AssertDisposed();
            // Disconnected is not set here; it comes from the facade's Disconnected event or from
            // OnDeinitialized. When no session exists yet, the event carries null session info.
            SetMediaSessionState(MediaSessionState.Disconnecting);
            DisconnectingEvent?.Invoke(this, new MediaSessionDisconnectingEventArgs(mediaSession?.SessionInfo));
            await mediaFacade.DisconnectAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Runs the synchronous Dispose on a thread-pool thread, and the task completes when
        /// disposal has finished.
        /// </summary>
        public Task DisposeAsync() => Task.Run(() => Dispose());

        protected override void Dispose(bool disposing)
        {
            // A second Dispose only lets the base class run, so the teardown below happens once.
            if (CheckDisposed())
            {
                base.Dispose(disposing);
                return;
            }

            IsDisposing = true;
            if (disposing)
            {
                mediaSession?.Dispose();
                // Managers are disposed before the facade is closed, so their teardown still meets
                // an open facade. The as-cast skips any manager that is not IDisposable.
                foreach (var manager in new object[] { DeviceManager, ParticipantStreamManager, MediaStreamManager, AudioSystemManager, AudioConferenceManager, MediaCaptureManager,
                    VideoEffectsManager, VideoFrameCacheManager, ContentShareManager, CollaborationManager.RdcManager, CollaborationManager.VideoShareSessionManager, DiagnosticsManager })
                {
                    (manager as IDisposable)?.Dispose();
                }

                // Removes the handler on the facade itself before Close, so a failure raised while
                // closing would not be passed on to subscribers.
                mediaFacade.FailedEvent -= OnFailed;
                mediaFacade.Close();
                // With disposing false, nothing in this block runs and the state stays as it was.
                SetState(MediaClientState.Defunct);
            }

            logger.Trace("Disposed");
            base.Dispose(disposing);
        }

        #endregion

        #region Streams

        public IMediaStream FindStream(MediaStreamKey streamKey) => MediaStreamManager.FindStream(streamKey);

        public Task<IMediaStream> FindStreamAsync(MediaStreamKey streamKey) => MediaStreamManager.FindStreamAsync(streamKey);

        /// <summary>
        /// A key of category Participant is converted with GetParticipantKey and sent to the
        /// participant stream manager. Every other category is converted with GetMediaStreamKey and
        /// sent to the media stream manager.
        /// </summary>
        public async Task<IMediaStream> FindStreamAsync(StreamKey streamKey)
        {
            return streamKey.Category == StreamCategory.Participant
                ? await ParticipantStreamManager.FindStreamAsync(streamKey.GetParticipantKey()).ConfigureAwait(false)
                : await MediaStreamManager.FindStreamAsync(streamKey.GetMediaStreamKey()).ConfigureAwait(false);
        }

        /// <summary>
        /// Uses the same category routing as FindStreamAsync.
        /// </summary>
        public bool HasStream(StreamKey streamKey)
        {
            return streamKey.Category == StreamCategory.Participant
                ? ParticipantStreamManager.HasStream(streamKey.GetParticipantKey())
                : MediaStreamManager.HasStream(streamKey.GetMediaStreamKey());
        }

        public IMediaStream FindStream(StreamKey streamKey)
        {
            return streamKey.Category == StreamCategory.Participant
                ? ParticipantStreamManager.FindStream(streamKey.GetParticipantKey())
                : MediaStreamManager.FindStream(streamKey.GetMediaStreamKey());
        }

        /// <summary>
        /// For a non-participant category, all media streams are fetched and filtered on
        /// StreamCategory, so a category with no streams gives an empty collection.
        /// </summary>
        public MediaStreamCollection FindStreams(StreamCategory streamCategory)
        {
            return streamCategory == StreamCategory.Participant
                ? new MediaStreamCollection(ParticipantStreamManager.FindStreams())
                : new MediaStreamCollection(MediaStreamManager.FindStreams().Where(s => s.StreamCategory == streamCategory));
        }

        /// <summary>
        /// Uses the same routing as FindStreams(category), awaiting the manager before filtering.
        /// </summary>
        public async Task<MediaStreamCollection> FindStreamsAsync(StreamCategory streamCategory)
        {
            if (streamCategory == StreamCategory.Participant)
            {
                return new MediaStreamCollection(await ParticipantStreamManager.FindStreamsAsync().ConfigureAwait(false));
            }

            var streams = await MediaStreamManager.FindStreamsAsync().ConfigureAwait(false);
            return new MediaStreamCollection(streams.Where(s => s.StreamCategory == streamCategory));
        }

        /// <summary>
        /// Without a category, only the media stream manager is asked; participant streams are
        /// reached through the category overloads.
        /// </summary>
        public MediaStreamCollection FindStreams() => MediaStreamManager.FindStreams();

        public Task<MediaStreamCollection> FindStreamsAsync() => MediaStreamManager.FindStreamsAsync();

        public MediaStreamCollection FindStreams(MediaStreamType streamType) => MediaStreamManager.FindStreams(streamType);

        public Task<MediaStreamCollection> FindStreamsAsync(MediaStreamType streamType) => MediaStreamManager.FindStreamsAsync(streamType);

        public Task ResetAllStreamsAsync() => mediaFacade.ResetAllStreamsAsync();

        public Task<bool> SetStreamPropertyAsync(MediaStreamKey streamKey, PropertyObject propertyObject) => mediaFacade.SetStreamPropertyAsync(streamKey, propertyObject);

        #endregion

        #region Media

        public Task ToggleVideoPreviewAsync(bool enable) => mediaFacade.ToggleVideoPreviewAsync(enable);

        public Task MuteAudioAsync(bool muteState) => mediaFacade.MuteAudioAsync(muteState);

        public Task MuteVideoAsync(bool muteState) => mediaFacade.MuteVideoAsync(muteState);

        public Task UpdateMediaFlowStateAsync(MediaFlowState state) => mediaFacade.UpdateMediaFlowStateAsync(state);

        /// <summary>
        /// Profiles are not mapped to flow states anywhere in the program; callers pass the state.
        /// </summary>
        public Task UpdateMediaFlowStateAsync(MediaFlowProfile profile) => throw new NotSupportedException("Pass the media flow state");

        /// <summary>
        /// Profiles are not mapped to flow states anywhere in the program; callers pass the state.
        /// </summary>
        public Task UpdateMediaFlowStateAsync(MediaFlowProfile profile, MediaFlowState customMediaFlowState) =>
            profile == MediaFlowProfile.Custom ? UpdateMediaFlowStateAsync(customMediaFlowState) : UpdateMediaFlowStateAsync(profile);

        public Task<bool> SetPropertyAsync(PropertyObject propertyObject) => mediaFacade.SetPropertyAsync(propertyObject);

        public Task<bool> SendCommandAsync(string command, VariantObject commandParameter) => mediaFacade.SendCommandAsync(command, commandParameter);

        public Task SendAudioDeviceStatisticsAsync(AudioDeviceStats statistics) => mediaFacade.SendAudioDeviceStatisticsAsync(statistics);

        public Task<VideoQualityIndex> GetMaxVideoQualityIndexAsync() => mediaFacade.GetMaxVideoQualityIndexAsync();

        /// <summary>
        /// Uses the current session's architecture. With no session or no session info, the enum's
        /// default value is passed.
        /// </summary>
        public Task<MediaConstraints> GetMediaConstraintsAsync() => GetMediaConstraintsAsync(mediaSession?.SessionInfo?.MediaArchitectureType ?? default(MediaArchitectureType));

        public Task<MediaConstraints> GetMediaConstraintsAsync(MediaArchitectureType mediaArchitecture) => mediaFacade.GetMediaConstraintsAsync(mediaArchitecture);

        public Task<bool> SetMediaConfigurationAsync(MediaConfigSettings mediaConfigSettings) => mediaFacade.SetMediaConfigurationAsync(mediaConfigSettings);

        public Task ResetMediaConfigurationAsync() => mediaFacade.ResetMediaConfigurationAsync();

        public Task SetVideoPreviewMirrorModeAsync(MirrorViewMode mirrorViewMode) => mediaFacade.SetVideoPreviewMirrorModeAsync(mirrorViewMode);

        public Task SetVideoReceiveQualityAsync(VideoQuality quality) => mediaFacade.SetVideoReceiveQualityAsync(quality);

        public Task UpdateVideoStreamLayoutSettingsAsync(VideoStreamLayoutSettings settings) => mediaFacade.UpdateVideoStreamLayoutSettingsAsync(settings);

        #endregion

        #region Facade events

        /// <summary>
        /// Five events update client state before being re-raised. All the others are passed
        /// straight on with the client as sender.
        /// </summary>
        private void SubscribeToMediaEvents(SeldaNix.MediaFacade.Interfaces.IMediaEventSource source)
        {
            source.InitializedEvent += OnInitialized;
            source.DeinitializedEvent += OnDeinitialized;
            source.CaptureEvent += OnCapture;
            source.ConnectedEvent += OnConnected;
            source.DisconnectedEvent += OnDisconnected;
            source.DCPConnectionStatusEvent += (s, e) => DCPConnectionStatusEvent?.Invoke(this, e);
            source.MediaDeviceAttachedEvent += (s, e) => MediaDeviceAttachedEvent?.Invoke(this, e);
            source.MediaDeviceErrorEvent += (s, e) => MediaDeviceErrorEvent?.Invoke(this, e);
            source.LocalAudioEvent += (s, e) => LocalAudioEvent?.Invoke(this, e);
            source.LocalVideoEvent += (s, e) => LocalVideoEvent?.Invoke(this, e);
            source.RemoteAudioEvent += (s, e) => RemoteAudioEvent?.Invoke(this, e);
            source.RemoteVideoEvent += (s, e) => RemoteVideoEvent?.Invoke(this, e);
            source.ContentStreamEvent += (s, e) => ContentStreamEvent?.Invoke(this, e);
            source.MediaLostEvent += (s, e) => MediaLostEvent?.Invoke(this, e);
            source.MediaRecoveredEvent += (s, e) => MediaRecoveredEvent?.Invoke(this, e);
            source.MediaDegradationEvent += (s, e) => MediaDegradationEvent?.Invoke(this, e);
            source.VideoResourcesLimitedEvent += (s, e) => VideoResourcesLimitedEvent?.Invoke(this, e);
            source.VideoQualityIndexChangedEvent += (s, e) => VideoQualityIndexChangedEvent?.Invoke(this, e);
            source.VideoStreamLayoutChangedEvent += (s, e) => VideoStreamLayoutChangedEvent?.Invoke(this, e);
            source.AnalyticsDataEvent += (s, e) => AnalyticsDataEvent?.Invoke(this, e);
        }

        private void OnInitialized(object sender, MediaClientInitializedEventArgs e)
        {
            // Only an explicit true result counts as success. A null event or a null result leads
            // to Deinitialized.
            var success = e?.Result?.Success == true;
            if (success)
            {
                MediaClientCapabilities = e.MediaClientCapabilities;
            }

            if (e != null)
            {
                // Mutates the facade's argument object, so InitializedEvent handlers always see
                // client info, falling back to the one built in the constructor.
                e.MediaClientInfo = e.MediaClientInfo ?? MediaClientInfo;
            }

            // Runs after the capabilities are stored, so StateChangedEvent handlers for
            // Initialized already read the new capabilities.
            SetState(success ? MediaClientState.Initialized : MediaClientState.Deinitialized);
            InitializedEvent?.Invoke(this, e);
        }

        private void OnDeinitialized(object sender, MediaClientDeinitializedEventArgs e)
        {
            // Session state is reset first, so MediaSessionStateChangedEvent, when the session was
            // not already Disconnected, is raised before StateChangedEvent.
            SetMediaSessionState(MediaSessionState.Disconnected);
            SetState(MediaClientState.Deinitialized);
            DeinitializedEvent?.Invoke(this, e);
        }

        private void OnCapture(object sender, VideoCaptureEventArgs e)
        {
            // A null event or missing capture info sets Unknown rather than keeping the old value.
            CaptureState = e?.CaptureInfo?.CaptureState ?? VideoCaptureState.Unknown;
            CaptureEvent?.Invoke(this, e);
        }

        private void OnConnected(object sender, MediaSessionConnectedEventArgs e)
        {
            if (e != null)
            {
                // Fills in the settings stored by ConnectAsync when the facade sends none.
                e.Settings = e.Settings ?? connectSettings;
            }

            // Only an explicit false result disconnects; a true result, a missing result or a null
            // event all count as connected. For example, with e null, e?.Result?.Success is null,
            // and null == false is false, so the state becomes Connected.
            SetMediaSessionState(e?.Result?.Success == false ? MediaSessionState.Disconnected : MediaSessionState.Connected);
            ConnectedEvent?.Invoke(this, e);
        }

        private void OnDisconnected(object sender, MediaSessionDisconnectedEventArgs e)
        {
            SetMediaSessionState(MediaSessionState.Disconnected);
            DisconnectedEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Only a fixed message is logged, and the facade's arguments are passed on unchanged.
        /// </summary>
        private void OnFailed(object sender, MediaFailedEventArgs e)
        {
            logger.Error("The media facade failed");
            FailedEvent?.Invoke(this, e);
        }

        #endregion

        #region State

        private void SetState(MediaClientState newState)
        {
            MediaClientState oldState;
            lock (stateLocker)
            {
                oldState = state;
                state = newState;
            }

            // Setting the same state again raises nothing. For example, OnDeinitialized setting
            // Disconnected after OnDisconnected already did causes no second session event. Events
            // are raised outside the lock.
            if (oldState != newState)
            {
                StateChangedEvent?.Invoke(this, new MediaClientStateChangedEventArgs(oldState, newState));
            }
        }

        /// <summary>
        /// Uses the same swap-and-compare steps as SetState, for the session state, under the same
        /// lock.
        /// </summary>
        private void SetMediaSessionState(MediaSessionState newState)
        {
            MediaSessionState oldState;
            lock (stateLocker)
            {
                oldState = mediaSessionState;
                mediaSessionState = newState;
            }

            if (oldState != newState)
            {
                MediaSessionStateChangedEvent?.Invoke(this, new MediaSessionStateChangedEventArgs(oldState, newState));
            }
        }

        #endregion
    }
}
