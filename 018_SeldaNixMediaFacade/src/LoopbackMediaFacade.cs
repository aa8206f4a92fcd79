/*
 * Implements IMediaFacade on top of RemoteMediaFacadeBase, which provides the connection and the
 * SendRequest and SendRequestMessageAsync methods used throughout. The overrides hand the base a
 * media session client and no logging client. The constructor builds the event sources up front.
 * InitializeAsync connects, subscribes the media, device and stream manager sources, and only then
 * sets IsInitialized. CreateMessageDispatcher ties each event MessageType to one Raise call on one
 * source, and Dispose closes the sources before the base disposal runs. Members without a request
 * message throw NotSupportedException at the call itself, not through a faulted task.
 */
using System;
using System.Collections.ObjectModel;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.DTOs.Extensions;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Events;
using SeldaNix.MediaClient.Protocol.Messages;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Session;
using SeldaNix.MediaClient.Protocol.Transport.TCP;
using SeldaNix.MediaFacade.Interfaces;
using SeldaNix.WindowTracking.Interfaces;
using CollaborationObject = SeldaNix.MediaClient.DTOs.Rdc.CollaborationObject;
using CoordinateConvertionParameters = SeldaNix.MediaClient.DTOs.Rdc.CoordinateConvertionParameters;
using MediaDegradationEvent = SeldaNix.MediaClient.Protocol.Messages.MediaDegradationEvent;
using RdcGrantSettings = SeldaNix.MediaClient.DTOs.Rdc.RdcGrantSettings;
using RdcRequestSettings = SeldaNix.MediaClient.DTOs.Rdc.RdcRequestSettings;

namespace SeldaNix.MediaFacade
{
    /// <summary>
    /// The media facade of the main program: it runs no engine itself but reaches the media client
    /// server (SeldaNix.MediaClient.Server, which runs the local facade) over the media client
    /// protocol on 127.0.0.1. This side listens (TCPServerConnection, which starts the server
    /// process with the port it listens on) and talks through a MediaProtocolSessionClient: each
    /// facade call is a request message, and the server's event messages are raised on this
    /// facade's event sources. A call whose request message the protocol does not have throws
    /// NotSupportedException.
    /// </summary>
    public class LoopbackMediaFacade : RemoteMediaFacadeBase, IMediaFacade
    {
        #region Constants

        /// <summary>The media client server program the connection starts.</summary>
        public const string RemotingServerAppName = "SeldaNix.MediaClient.Server.exe";

        /// <summary>The ports the connection tries to listen on, in order.</summary>
        public const int MinPort = 7102;
        /// <summary>
        /// This is the upper end of the range that the short constructor passes with MinPort. A
        /// facade built through the other constructor uses whatever range its connection settings
        /// name.
        /// </summary>
        public const int MaxPort = 7112;

        #endregion

        #region Fields

        /// <summary>
        /// Kept for the facade's lifetime: every CreateMediaProtocolSessionClient call builds a new
        /// TCPServerConnection from it, and its Name also names the protocol session.
        /// </summary>
        private readonly TCPServerConnectionSettings connectionSettings;
        private readonly ILoggerFacade loggerFacade;
        /// <summary>
        /// Built once from the settings; in this class it is handed out only through the DeepCopy
        /// call in MediaFacadeInfo.
        /// </summary>
        private readonly MediaFacadeInfo mediaFacadeInfo;
        /// <summary>
        /// These four sources live as long as the facade. The dispatcher raises on them,
        /// InitializeAsync subscribes three of them, and Dispose closes all four.
        /// </summary>
        private readonly RemotingMediaEventSource mediaEventSource;
        private readonly RemotingDeviceEventSource deviceEventSource;
        private readonly RemotingMediaStreamManagerEventSource mediaStreamManagerEventSource;
        private readonly RemotingDiagnosticsEventSource diagnosticsEventSource;
        /// <summary>
        /// Hands out per-stream event sources on demand, keyed by MediaStreamKey.
        /// </summary>
        private readonly RemotingMediaStreamEventSourceFactory mediaStreamEventSourceFactory;

        #endregion

        #region Constructors

        /// <summary>
        /// The default settings name the session MediaClient and listen on the loopback address,
        /// with the program named by RemotingServerAppName and the ports MinPort to MaxPort.
        /// </summary>
        public LoopbackMediaFacade(MediaClientSettings settings, ITrackingManagerFactory trackingManagerFactory, ILoggerFacade loggerFacade)
            : this(settings, trackingManagerFactory, loggerFacade,
                  new TCPServerConnectionSettings(RemotingServerAppName, MinPort, MaxPort) { Name = "MediaClient", Address = IPAddress.Loopback })
        {
        }

        /// <summary>
        /// The connection settings name the server program and the ports; with
        /// SkipRemotingServerApp the server is started by someone else (a test does its part).
        /// </summary>
        public LoopbackMediaFacade(MediaClientSettings settings, ITrackingManagerFactory trackingManagerFactory, ILoggerFacade loggerFacade,
            TCPServerConnectionSettings connectionSettings)
            : base(new LazyLogger<LoopbackMediaFacade>(loggerFacade))
        {
            // settings is checked before anything is built. loggerFacade and
            // trackingManagerFactory are not checked here.
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings), "Settings argument is required!");
            }

            // The connection settings are checked next, with the throw expression doing the check
            // and the assignment in one step.
            this.connectionSettings = connectionSettings ?? throw new ArgumentNullException(nameof(connectionSettings));
            this.loggerFacade = loggerFacade;
            this.TrackingManagerFactory = trackingManagerFactory;
            // settings.MediaFacadeSettings is read at construction, so it must already be set when
            // the facade is created.
            this.mediaFacadeInfo = settings.MediaFacadeSettings.ToMediaFacadeInfo();
            // The sources are created before any connection exists, so handlers can attach before
            // InitializeAsync; within this class only the dispatcher raises on them.
            this.mediaEventSource = new RemotingMediaEventSource(loggerFacade);
            this.deviceEventSource = new RemotingDeviceEventSource(loggerFacade);
            this.mediaStreamManagerEventSource = new RemotingMediaStreamManagerEventSource(loggerFacade);
            this.diagnosticsEventSource = new RemotingDiagnosticsEventSource(loggerFacade);
            this.mediaStreamEventSourceFactory = new RemotingMediaStreamEventSourceFactory(loggerFacade);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Raised only when the media session disconnects while the facade is not closed; its
        /// arguments carry no reason.
        /// </summary>
        public event EventHandler<MediaFailedEventArgs> FailedEvent;

        /// <summary>
        /// Set only after the connection and the three subscriptions succeed, and cleared by Close;
        /// if the first InitializeAsync throws, it stays false.
        /// </summary>
        public bool IsInitialized { get; private set; }

        /// <summary>
        /// A disposal in progress already counts as closed, so a disconnect that arrives during
        /// Dispose does not raise FailedEvent.
        /// </summary>
        public bool IsClosed => IsDisposed || IsDisposing;

        /// <summary>
        /// Each read calls DeepCopy on the stored info instead of returning the field itself.
        /// </summary>
        public MediaFacadeInfo MediaFacadeInfo => mediaFacadeInfo.DeepCopy();

        public IMediaEventSource MediaEventSource => mediaEventSource;

        public IDeviceEventSource DeviceEventSource => deviceEventSource;

        public IMediaStreamManagerEventSource MediaStreamManagerEventSource => mediaStreamManagerEventSource;

        public IDiagnosticsEventSource DiagnosticsEventSource => diagnosticsEventSource;

        /// <summary>The window tracking the factory hands in, for the video views of the server.</summary>
        protected ITrackingManagerFactory TrackingManagerFactory { get; }

        #endregion

        #region RemoteMediaFacadeBase

        /// <summary>
        /// Each call builds a fresh TCPServerConnection and a fresh dispatcher, so no subscriptions
        /// carry over from an earlier client.
        /// </summary>
        protected override IProtocolSessionClient CreateMediaProtocolSessionClient()
        {
            var client = new MediaProtocolSessionClient(
                new ProtocolSessionSettings { Name = connectionSettings.Name },
                new TCPServerConnection(connectionSettings, loggerFacade),
                loggerFacade);
            // The dispatcher is attached before the client is returned, so the client has its
            // handler table before anything else can use it.
            client.MessageDispatcher = CreateMessageDispatcher();
            return client;
        }

        /// <summary>
        /// The media client server serves one connection, the media one; there is no logging
        /// session to reach, so the logging facility stays unavailable.
        /// </summary>
        protected override ILoggingSessionClient CreateLoggingProtocolSessionClient()
        {
            return null;
        }

        /// <summary>
        /// e may be null; the null-conditional read then logs an empty reason instead of throwing.
        /// </summary>
        protected override void OnMediaProtocolSessionDisconnected(ProtocolSessionDisconnectedEventArgs e)
        {
            Logger.Warn($"The media client server disconnected - {e?.Reason}");
            // For example, a disconnect while Close is running logs the warning but raises
            // nothing, so only a loss of the server during normal use reaches FailedEvent
            // subscribers.
            if (!IsClosed)
            {
                FailedEvent?.Invoke(this, new MediaFailedEventArgs());
            }
        }

        protected override void OnLoggingProtocolSessionDisconnected(ProtocolSessionDisconnectedEventArgs e)
        {
            // This is only logged; since no logging session client is created, its disconnect is
            // not treated as a failure.
            Logger.Info($"The logging session disconnected - {e?.Reason}");
        }

        /// <summary>The server runs on this machine, so a path means the same to it.</summary>
        protected override string AdaptPathToFacade(string absolutePath)
        {
            return absolutePath;
        }

        #endregion

        #region Lifetime

        /// <summary>
        /// Connects to the media client server; from then on its events are raised here.
        /// </summary>
        public async Task InitializeAsync()
        {
            // The connection comes first; if it throws, no source is subscribed and IsInitialized
            // is left unchanged.
            await ConnectRemotingHostAsync().ConfigureAwait(false);
            // Three sources are subscribed here. The diagnostics source gets its statistics
            // through the dispatcher and has no Subscribe call in this class.
            mediaEventSource.Subscribe();
            deviceEventSource.Subscribe();
            mediaStreamManagerEventSource.Subscribe();
            // Set last, so a true value means both the connection and all three subscriptions were
            // made.
            IsInitialized = true;
        }

        public void Close()
        {
            // Cleared before disposal, so IsInitialized is already false while Dispose runs.
            IsInitialized = false;
            Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            // IsDisposed is read before base.Dispose runs, so once the base reports the facade
            // disposed, a second Dispose does not close the sources again. On the disposing false
            // path they are left alone.
            if (disposing && !IsDisposed)
            {
                mediaEventSource.Close();
                deviceEventSource.Close();
                mediaStreamManagerEventSource.Close();
                diagnosticsEventSource.Close();
            }

            // Always forwarded, even when the sources were skipped, so the base still runs its own
            // disposal.
            base.Dispose(disposing);
        }

        #endregion

        #region Media

        /// <summary>
        /// Untyped form: the task from SendRequestMessageAsync is returned as is, and no reply
        /// value is read.
        /// </summary>
        public Task InitializeMediaAsync(MediaClientInitializationSettings settings) => SendRequestMessageAsync(new InitializeMediaClientRequest { Settings = settings });

        /// <summary>
        /// This is the blocking form of DeinitializeMediaAsync, going through SendRequest with the
        /// same request message.
        /// </summary>
        public void DeinitializeMedia() => SendRequest(new DeinitializeMediaClientRequest());

        public Task DeinitializeMediaAsync() => SendRequestMessageAsync(new DeinitializeMediaClientRequest());

        /// <summary>
        /// Typed form: the reply is awaited as GetMaxVideoQualityIndexResponse and its Value is
        /// returned. ConfigureAwait(false) keeps the continuation off the caller's synchronization
        /// context.
        /// </summary>
        public async Task<VideoQualityIndex> GetMaxVideoQualityIndexAsync()
            => (await SendRequestMessageAsync<GetMaxVideoQualityIndexResponse>(new GetMaxVideoQualityIndexRequest()).ConfigureAwait(false)).Value;

        public async Task<MediaConstraints> GetMediaConstraintsAsync(MediaArchitectureType mediaArchitecture)
            => (await SendRequestMessageAsync<GetMediaConstraintsResponse>(new GetMediaConstraintsRequest { MediaArchitecture = mediaArchitecture }).ConfigureAwait(false)).Value;

        /// <summary>
        /// This reply is read through Handled rather than Value; SetPropertyAsync, SendCommandAsync
        /// and the lighting effect do the same.
        /// </summary>
        public async Task<bool> SetMediaConfigurationAsync(MediaConfigSettings mediaConfigSettings)
            => (await SendRequestMessageAsync<SetMediaConfigurationResponse>(new SetMediaConfigurationRequest { MediaConfigSettings = mediaConfigSettings }).ConfigureAwait(false)).Handled;

        public Task ResetMediaConfigurationAsync() => SendRequestMessageAsync(new ResetMediaConfigurationRequest());

        public Task ToggleVideoPreviewAsync(bool enable) => SendRequestMessageAsync(new ToggleVideoPreviewRequest { Enable = enable });

        public Task SetVideoPreviewMirrorModeAsync(MirrorViewMode mirrorViewMode) => SendRequestMessageAsync(new SetVideoPreviewMirrorModeRequest { MirrorViewMode = mirrorViewMode });

        #endregion

        #region Devices

        /// <summary>
        /// Device and display lists come back as the Value of their typed replies.
        /// </summary>
        public async Task<MediaDeviceCollection> GetMediaDevicesAsync()
            => (await SendRequestMessageAsync<GetMediaDevicesResponse>(new GetMediaDevicesRequest()).ConfigureAwait(false)).Value;

        public Task SelectMediaDevicesAsync(MediaDeviceSelection mediaDeviceSelection) => SendRequestMessageAsync(new SelectMediaDevicesRequest { Selection = mediaDeviceSelection });

        public async Task<DisplayDeviceSet> GetDisplayDevicesAsync()
            => (await SendRequestMessageAsync<GetDisplayDevicesResponse>(new GetDisplayDevicesRequest()).ConfigureAwait(false)).Value;

        /// <summary>
        /// Activate, deactivate and mute are separate request messages, and the activate request
        /// also carries the mute state.
        /// </summary>
        public Task ActivateHardwareDeviceAsync(bool muteState) => SendRequestMessageAsync(new ActivateHardwareDeviceRequest { MuteState = muteState });

        public Task DeactivateHardwareDeviceAsync() => SendRequestMessageAsync(new DeactivateHardwareDeviceRequest());

        public Task MuteHardwareDeviceAsync(bool muteState) => SendRequestMessageAsync(new MuteHardwareDeviceRequest { MuteState = muteState });

        /// <summary>
        /// The token is checked only once, before sending; it is not passed on, so cancelling later
        /// does not end the await.
        /// </summary>
        public async Task<IResult<CapturedPhotoFile>> CameraPhotoCaptureToFileAsync(PhotoCaptureSettings photoCaptureSettings, SaveFileSettings saveFileSettings, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var response = await SendRequestMessageAsync<CameraPhotoCaptureToFileResponse>(
                new CameraPhotoCaptureToFileRequest { PhotoCaptureSettings = photoCaptureSettings }).ConfigureAwait(false);
            // The Result from the reply is handed back to the caller as is.
            return response.Result;
        }

        public Task EnableHDCameraCaptureAsync(bool enable) => SendRequestMessageAsync(new EnableHDCameraCaptureRequest { Enable = enable });

        public Task SetAudioDebuggingModeAsync(bool enable) => SendRequestMessageAsync(new SetAudioDebuggingModeRequest { Enable = enable });

        public Task SetAudioStateDumpingModeAsync(bool enable) => SendRequestMessageAsync(new SetAudioStateDumpingModeRequest { Enable = enable });

        /// <summary>
        /// The capture mode travels inside the request as the typed enum.
        /// </summary>
        public Task SetAudioCaptureModeAsync(AudioCaptureMode audioCaptureMode) => SendRequestMessageAsync(new SetAudioCaptureModeRequest { AudioCaptureMode = audioCaptureMode });

        public Task StartAudioFilePlaybackAsync(AudioFilePlaybackSettings settings) => SendRequestMessageAsync(new StartAudioFilePlaybackRequest { AudioFilePlaybackSettings = settings });

        public Task StopAudioFilePlaybackAsync() => SendRequestMessageAsync(new StopAudioFilePlaybackRequest());

        #endregion

        #region Video effects

        /// <summary>
        /// This member is expression-bodied and not async, so NotSupportedException is thrown by
        /// the call itself before any Task exists; the same holds for every NotOnTheProtocol member
        /// here.
        /// </summary>
        public Task<bool> InitializeVideoEffectsAsync(VideoEffectsSettings settings) => throw NotOnTheProtocol("InitializeVideoEffects");

        public Task<bool> DeinitializeVideoEffectsAsync() => throw NotOnTheProtocol("DeinitializeVideoEffects");

        public Task<bool> EnableVideoEffectsAsync() => throw NotOnTheProtocol("EnableVideoEffects");

        public Task<bool> DisableVideoEffectsAsync() => throw NotOnTheProtocol("DisableVideoEffects");

        public Task<VideoEffectType> GetVideoEffectTypeAsync() => throw NotOnTheProtocol("GetVideoEffectType");

        public Task<bool> SetBlurVideoEffectAsync(VideoBlurEffectSettings settings) => throw NotOnTheProtocol("SetBlurVideoEffect");

        public Task<bool> SetBackgroundVideoEffectAsync(VideoBackgroundEffectSettings settings) => throw NotOnTheProtocol("SetBackgroundVideoEffect");

        public Task<bool> EnablePersonFramingAsync(bool enable) => throw NotOnTheProtocol("EnablePersonFraming");

        /// <summary>
        /// Lighting is the only video effect with a request message, and its reply is read through
        /// Handled.
        /// </summary>
        public async Task<bool> SetLightingVideoEffectAsync(VideoLightingEffectSettings settings)
            => (await SendRequestMessageAsync<SetLightingVideoEffectResponse>(new SetLightingVideoEffectRequest { Settings = settings }).ConfigureAwait(false)).Handled;

        #endregion

        #region Media session

        /// <summary>
        /// The connect settings travel inside the request, and no reply value is read.
        /// </summary>
        public Task ConnectAsync(MediaSessionConnectSettings settings) => SendRequestMessageAsync(new ConnectMediaSessionRequest { Settings = settings });

        /// <summary>
        /// The blocking disconnect sends the same message as DisconnectAsync.
        /// </summary>
        public void Disconnect() => SendRequest(new DisconnectMediaSessionRequest());

        public Task DisconnectAsync() => SendRequestMessageAsync(new DisconnectMediaSessionRequest());

        /// <summary>
        /// The flow state update and the two mute requests below each return the untyped request
        /// task.
        /// </summary>
        public Task UpdateMediaFlowStateAsync(MediaFlowState mediaFlowState) => SendRequestMessageAsync(new UpdateMediaFlowStateRequest { MediaFlowState = mediaFlowState });

        public Task MuteAudioAsync(bool muteState) => SendRequestMessageAsync(new MuteAudioRequest { Mute = muteState });

        public Task MuteVideoAsync(bool muteState) => SendRequestMessageAsync(new MuteVideoRequest { Mute = muteState });

        /// <summary>
        /// Synchronous and unsupported, so it throws at once.
        /// </summary>
        public uint GetMicrophoneLevel() => throw NotOnTheProtocol("GetMicrophoneLevel");

        public Task SetVideoReceiveQualityAsync(VideoQuality quality) => SendRequestMessageAsync(new SetVideoReceiveQualityRequest { VideoReceiveQuality = quality });

        public Task UpdateVideoStreamLayoutSettingsAsync(VideoStreamLayoutSettings settings) => SendRequestMessageAsync(new UpdateVideoStreamLayoutSettingsRequest { VideoStreamLayoutSettings = settings });

        /// <summary>
        /// Served locally from the factory, with no request message sent.
        /// </summary>
        public IMediaStreamEventSource GetMediaStreamEventSource(MediaStreamKey mediaStreamKey) => mediaStreamEventSourceFactory.Create(mediaStreamKey);

        /// <summary>
        /// Resetting one stream sends its MediaStreamKey, while ResetAllStreamsAsync sends an empty
        /// request.
        /// </summary>
        public Task ResetStreamAsync(MediaStreamKey mediaStreamKey) => SendRequestMessageAsync(new ResetMediaStreamRequest { MediaStreamKey = mediaStreamKey });

        public Task ResetAllStreamsAsync() => SendRequestMessageAsync(new ResetAllMediaStreamsRequest());

        /// <summary>
        /// true is returned once the request task completes; nothing is read from the reply, so
        /// this method never returns false.
        /// </summary>
        public async Task<bool> SelectAudioConferenceAsync(AudioConferenceRequest request)
        {
            await SendRequestMessageAsync(new SelectAudioConferenceRequest { AudioConferenceRequest = request }).ConfigureAwait(false);
            return true;
        }

        /// <summary>
        /// The cache settings go out in a request, and the last-frame calls below read
        /// VideoFrameData from their replies.
        /// </summary>
        public Task UpdateVideoFrameCacheSettingsAsync(VideoFrameCacheSettings videoFrameCacheSettings) => SendRequestMessageAsync(new UpdateVideoFrameCacheSettingsRequest { VideoFrameCacheSettings = videoFrameCacheSettings });

        /// <summary>
        /// Blocking form: Task.Run starts the async call on a thread-pool thread, so its
        /// continuations never need the caller's synchronization context. GetAwaiter().GetResult()
        /// rethrows the exception itself rather than an AggregateException.
        /// </summary>
        public VideoFrameData GetLastFrameForMediaStream(MediaStreamKey mediaStreamKey) => Task.Run(() => GetLastFrameForMediaStreamAsync(mediaStreamKey)).GetAwaiter().GetResult();

        public async Task<VideoFrameData> GetLastFrameForMediaStreamAsync(MediaStreamKey mediaStreamKey)
            => (await SendRequestMessageAsync<GetLastFrameForMediaStreamResponse>(new GetLastFrameForMediaStreamRequest { MediaStreamKey = mediaStreamKey }).ConfigureAwait(false)).VideoFrameData;

        /// <summary>
        /// Same blocking pattern as GetLastFrameForMediaStream, keyed by a participant instead of a
        /// stream.
        /// </summary>
        public VideoFrameData GetLastFrameForParticipant(CSRCKey participantKey) => Task.Run(() => GetLastFrameForParticipantAsync(participantKey)).GetAwaiter().GetResult();

        public async Task<VideoFrameData> GetLastFrameForParticipantAsync(CSRCKey participantKey)
            => (await SendRequestMessageAsync<GetLastFrameForParticipantResponse>(new GetLastFrameForParticipantRequest { ParticipantKey = participantKey }).ConfigureAwait(false)).VideoFrameData;

        /// <summary>
        /// Clearing the cache is an empty request.
        /// </summary>
        public Task ClearVideoFrameCacheAsync() => SendRequestMessageAsync(new ClearVideoFrameCacheRequest());

        #endregion

        #region Content share and collaboration

        /// <summary>
        /// Returns the ContentShareInfo carried by the reply.
        /// </summary>
        public async Task<ContentShareInfo> StartContentShareAsync(ContentShareSettings settings)
            => (await SendRequestMessageAsync<StartContentShareResponse>(new StartContentShareRequest { Settings = settings }).ConfigureAwait(false)).ContentShareInfo;

        /// <summary>
        /// Stop, pause and resume are empty requests with untyped tasks.
        /// </summary>
        public Task StopContentShareAsync() => SendRequestMessageAsync(new StopContentShareRequest());

        public Task PauseContentShareAsync() => SendRequestMessageAsync(new PauseContentShareRequest());

        public Task ResumeContentShareAsync() => SendRequestMessageAsync(new ResumeContentShareRequest());

        /// <summary>
        /// Unsupported and thrown at the call, so the token is never read.
        /// </summary>
        public Task<CollaborationTokenAcquisitionResult> AcquireCollaborationTokenAsync(CollaborationTokenAcquisitionSettings settings, CancellationToken cancellationToken)
            => throw NotOnTheProtocol("AcquireCollaborationToken");

        /// <summary>
        /// Release is an untyped request, while revoke below reads Value from its reply.
        /// </summary>
        public Task ReleaseCollaborationTokenAsync() => SendRequestMessageAsync(new ReleaseCollaborationTokenRequest());

        public async Task<bool> RevokeCollaborationTokenAsync()
            => (await SendRequestMessageAsync<RevokeCollaborationTokenResponse>(new RevokeCollaborationTokenRequest()).ConfigureAwait(false)).Value;

        /// <summary>
        /// Reflection start and stop are empty requests.
        /// </summary>
        public Task StartContentShareReflectionAsync() => SendRequestMessageAsync(new StartContentShareReflectionRequest());

        public Task StopContentShareReflectionAsync() => SendRequestMessageAsync(new StopContentShareReflectionRequest());

        /// <summary>
        /// Audio sharing sends its settings in the start request, and stop is empty.
        /// </summary>
        public Task StartAudioContentShareAsync(AudioContentShareSettings settings) => SendRequestMessageAsync(new StartAudioContentShareRequest { Settings = settings });

        public Task StopAudioContentShareAsync() => SendRequestMessageAsync(new StopAudioContentShareRequest());

        #endregion

        #region Remote desktop control

        /// <summary>
        /// No remote desktop session is opened on this side, so no handle comes from here; the Rdc
        /// calls below ignore the handle they receive.
        /// </summary>
        public nint InitializeRdcSession(Action<int, string> callback) => throw NotOnTheProtocol("InitializeRdcSession");

        public void DeinitializeRdcSession(nint handle) => throw NotOnTheProtocol("DeinitializeRdcSession");

        // The server holds the remote desktop session, so the handle stays on this side.
        public void RdcRelease(nint handle, string guid) => SendRequest(new RdcReleaseRequest { Guid = guid });

        /// <summary>
        /// Only the settings are sent; the handle argument is dropped, as in RdcRelease.
        /// </summary>
        public void RdcRequest(nint handle, RdcRequestSettings settings) => SendRequest(new RdcRequestRequest { Settings = settings });

        /// <summary>
        /// The grant settings are sent on their own, and the handle is unused.
        /// </summary>
        public void RdcGrantStatus(nint handle, RdcGrantSettings settings) => SendRequest(new RdcGrantStatusRequest { Settings = settings });

        /// <summary>
        /// The whole collection goes out in one request, and the handle is unused.
        /// </summary>
        public void SendCollaborationEvents(nint handle, Collection<CollaborationObject> collaborationObjects) => SendRequest(new SendCollaborationEventsRequest { CollaborationObjects = collaborationObjects });

        /// <summary>
        /// Coordinate conversion has no request message, so this throws at the call.
        /// </summary>
        public void RdcEnableMouseCoordinatesConvertion(nint handle, CoordinateConvertionParameters convertionParams) => throw NotOnTheProtocol("RdcEnableMouseCoordinatesConvertion");

        #endregion

        #region Properties, commands and statistics

        /// <summary>
        /// Subscribing to and unsubscribing from the video share session both throw at once.
        /// </summary>
        public Task SubscribeToVideoShareSessionAsync() => throw NotOnTheProtocol("SubscribeToVideoShareSession");

        public Task UnsubscribeFromVideoShareSessionAsync() => throw NotOnTheProtocol("UnsubscribeFromVideoShareSession");

        /// <summary>
        /// The stream property reply is read through Value, unlike the general property below,
        /// which reads Handled.
        /// </summary>
        public async Task<bool> SetStreamPropertyAsync(MediaStreamKey mediaStreamKey, PropertyObject propertyObject)
            => (await SendRequestMessageAsync<SetStreamPropertyResponse>(new SetStreamPropertyRequest { MediaStreamKey = mediaStreamKey, PropertyObject = propertyObject }).ConfigureAwait(false)).Value;

        public async Task<bool> SetPropertyAsync(PropertyObject propertyObject)
            => (await SendRequestMessageAsync<SetPropertyResponse>(new SetPropertyRequest { PropertyObject = propertyObject }).ConfigureAwait(false)).Handled;

        /// <summary>
        /// Command and parameter go out together, and the reply's Handled is returned.
        /// </summary>
        public async Task<bool> SendCommandAsync(string command, VariantObject commandParameter)
            => (await SendRequestMessageAsync<SendCommandResponse>(new SendCommandRequest { Command = command, CommandParameter = commandParameter }).ConfigureAwait(false)).Handled;

        /// <summary>
        /// This overload without parameters sends the same empty message as the overload that takes
        /// a request.
        /// </summary>
        public Task RequestMediaSessionStatisticsAsync() => SendRequestMessageAsync(new RequestMediaSessionStatisticsRequest());

        // The request message carries no filter: the server requests all the statistics.
        public Task RequestMediaSessionStatisticsAsync(MediaSessionStatsRequest request) => SendRequestMessageAsync(new RequestMediaSessionStatisticsRequest());

        /// <summary>
        /// The statistics travel inside the request, and no reply value is read.
        /// </summary>
        public Task SendAudioDeviceStatisticsAsync(AudioDeviceStats stats) => SendRequestMessageAsync(new SendAudioDeviceStatisticsRequest { AudioDeviceStats = stats });

        /// <summary>
        /// Starting, stopping and updating video composition all throw at the call.
        /// </summary>
        public Task StartVideoCompositionAsync(VideoCompositionMode videoCompositionMode, VideoCompositionSettings videoCompositionSettings) => throw NotOnTheProtocol("StartVideoComposition");

        public Task StopVideoCompositionAsync() => throw NotOnTheProtocol("StopVideoComposition");

        public Task UpdateVideoCompositionSettingsAsync(VideoCompositionSettings videoCompositionSettings) => throw NotOnTheProtocol("UpdateVideoCompositionSettings");

        #endregion

        #region Events from the server

        /// <summary>
        /// Raises each event message of the server on the event source that carries it.
        /// </summary>
        private MessageDispatcher CreateMessageDispatcher()
        {
            // A new dispatcher is built for each session client, so each call returns a handler
            // table of its own.
            var dispatcher = new MessageDispatcher(loggerFacade);
            // The local helper subscribes one MessageType and converts the notification with
            // GetMessage<T>. T must be the class sent under that type; for example,
            // MessageType.VideoCaptureEvent goes with VideoCaptureEvent.
            void On<T>(MessageType type, Action<T> raise) where T : class, IMessage
                => dispatcher.SubscribeToNotification(type, notification => raise(notification.GetMessage<T>()));

            // Most event messages go to mediaEventSource and pass their EventArgs on unchanged.
            On<MediaClientInitializedEvent>(MessageType.MediaClientInitializedEvent, m => mediaEventSource.RaiseInitializedEvent(m.EventArgs));
            On<MediaClientDeinitializedEvent>(MessageType.MediaClientDeinitializedEvent, m => mediaEventSource.RaiseDeinitializedEvent(m.EventArgs));
            On<VideoCaptureEvent>(MessageType.VideoCaptureEvent, m => mediaEventSource.RaiseCaptureEvent(m.EventArgs));
            On<LocalAudioEvent>(MessageType.LocalAudioEvent, m => mediaEventSource.RaiseLocalAudioEvent(m.EventArgs));
            On<LocalVideoEvent>(MessageType.LocalVideoEvent, m => mediaEventSource.RaiseLocalVideoEvent(m.EventArgs));
            On<RemoteAudioEvent>(MessageType.RemoteAudioEvent, m => mediaEventSource.RaiseRemoteAudioEvent(m.EventArgs));
            On<RemoteVideoEvent>(MessageType.RemoteVideoEvent, m => mediaEventSource.RaiseRemoteVideoEvent(m.EventArgs));
            On<ContentStreamEvent>(MessageType.ContentStreamEvent, m => mediaEventSource.RaiseContentStreamEvent(m.EventArgs));
            On<MediaSessionConnectedEvent>(MessageType.MediaSessionConnectedEvent, m => mediaEventSource.RaiseConnectedEvent(m.EventArgs));
            On<MediaSessionDisconnectedEvent>(MessageType.MediaSessionDisconnectedEvent, m => mediaEventSource.RaiseDisconnectedEvent(m.EventArgs));
            // Device attach and device error events go to the media source, not to
            // deviceEventSource, which gets only the device and display events further down.
            On<MediaDeviceAttachedEvent>(MessageType.MediaDeviceAttachedEvent, m => mediaEventSource.RaiseMediaDeviceAttachedEvent(m.EventArgs));
            On<MediaDeviceErrorEvent>(MessageType.MediaDeviceErrorEvent, m => mediaEventSource.RaiseMediaDeviceErrorEvent(m.EventArgs));
            On<CollaborationTokenEvent>(MessageType.CollaborationTokenEvent, m => mediaEventSource.RaiseCollaborationTokenEvent(m.EventArgs));
            On<CollaborationTokenRevokeCompletedEvent>(MessageType.CollaborationTokenRevokeCompletedEvent, m => mediaEventSource.RaiseCollaborationTokenRevokeCompletedEvent(m.EventArgs));
            On<ContentShareEvent>(MessageType.ContentShareEvent, m => mediaEventSource.RaiseContentShareEvent(m.EventArgs));
            On<AudioContentShareEvent>(MessageType.AudioContentShareEvent, m => mediaEventSource.RaiseAudioContentShareEvent(m.EventArgs));
            On<MediaLostEvent>(MessageType.MediaLostEvent, m => mediaEventSource.RaiseMediaLostEvent(m.EventArgs));
            On<MediaRecoveredEvent>(MessageType.MediaRecoveredEvent, m => mediaEventSource.RaiseMediaRecoveredEvent(m.EventArgs));
            // MediaDegradationEvent here is the protocol message type, chosen by the using alias
            // at the top of the file.
            On<MediaDegradationEvent>(MessageType.MediaDegradationEvent, m => mediaEventSource.RaiseMediaDegradationEvent(m.EventArgs));
            On<VideoResourcesLimitedEvent>(MessageType.VideoResourcesLimitedEvent, m => mediaEventSource.RaiseVideoResourcesLimitedEvent(m.EventArgs));
            On<VideoQualityIndexChangedEvent>(MessageType.VideoQualityIndexChangedEvent, m => mediaEventSource.RaiseVideoQualityIndexChangedEvent(m.EventArgs));
            On<AnalyticsDataEvent>(MessageType.AnalyticsDataEvent, m => mediaEventSource.RaiseAnalyticsDataEvent(m.EventArgs));
            On<AudioConferenceEvent>(MessageType.AudioConferenceEvent, m => mediaEventSource.RaiseAudioConferenceEvent(m.EventArgs));
            // Only these two messages reach deviceEventSource.
            On<MediaDeviceEvent>(MessageType.MediaDeviceEvent, m => deviceEventSource.RaiseMediaDeviceEvent(m.EventArgs));
            On<DisplayDeviceEvent>(MessageType.DisplayDeviceEvent, m => deviceEventSource.RaiseDisplayDeviceEvent(m.EventArgs));
            // Stream attach and detach carry a MediaStreamKey instead of EventArgs, and the key is
            // passed to the stream manager source.
            On<MediaStreamAttachedEvent>(MessageType.MediaStreamAttachedEvent, m => mediaStreamManagerEventSource.RaiseStreamAttachEvent(m.MediaStreamKey));
            On<MediaStreamDetachedEvent>(MessageType.MediaStreamDetachedEvent, m => mediaStreamManagerEventSource.RaiseStreamDetachEvent(m.MediaStreamKey));
            // Statistics are the only messages routed to the diagnostics source.
            On<MediaSessionStatsReceivedEvent>(MessageType.MediaSessionStatsReceivedEvent, m => diagnosticsEventSource.RaiseMediaSessionStatisticsReceivedEvent(m.EventArgs));
            // Any event type not listed above has no handler in this dispatcher.
            return dispatcher;
        }

        /// <summary>
        /// Returns the exception instead of throwing it, so expression-bodied members can write
        /// throw NotOnTheProtocol(...). For GetMicrophoneLevel the message reads
        /// "GetMicrophoneLevel has no message on the media client protocol."
        /// </summary>
        private static NotSupportedException NotOnTheProtocol(object call)
        {
            return new NotSupportedException($"{call} has no message on the media client protocol.");
        }

        #endregion
    }
}
