/*
 * Defines the message contract the protocol session sends and receives. Each message reports its
 * MessageType and converts itself to and from a protobuf Any. IMessageAdapter converts to and from
 * a typed protobuf message. The enums below name each message kind, plus the packet destination,
 * packet kind and payload format.
 */
namespace SeldaNix.MediaClient.Protocol.Packet
{
    using Google.Protobuf.WellKnownTypes;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// This IMessage is distinct from Google.Protobuf.IMessage, which is why the adapter constraint
    /// below names that one through global::.
    /// </summary>
    public interface IMessage
    {
        /// <summary>
        /// JsonIgnore keeps the type out of the message's own JSON output.
        /// </summary>
        [JsonIgnore]
        MessageType MessageType { get; }

        /// <summary>
        /// Any wraps a packed protobuf message together with its type URL, so Deserialize can be
        /// handed an Any holding a different message type; how that case is handled is left to each
        /// implementation.
        /// </summary>
        Any Serialize();
        void Deserialize(Any message);
    }

    /// <summary>
    /// TProto must be a protobuf message; MessageToProto converts this object to a TProto, and
    /// ProtoToMessage loads this object's state from one.
    /// </summary>
    public interface IMessageAdapter<TProto>
        where TProto : global::Google.Protobuf.IMessage
    {
        TProto MessageToProto();
        void ProtoToMessage(TProto proto);
    }

    /// <summary>
    /// Serialized by member name without camel-casing, e.g. "PingRequest". No member has an
    /// explicit value, so numbers follow declaration order: Unknown is 0, GenericResponse 1 and
    /// PingRequest 5. Inserting a member shifts every later number, which changes anything that
    /// stores or exchanges the numeric form.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum MessageType
    {
        /// <summary>
        /// Unknown takes the default zero value, so an uninitialized MessageType reads as Unknown.
        /// </summary>
        Unknown,
        GenericResponse,
        BoolGenericResponse,

        StartupCommand,
        ShutdownCommand,
        PingRequest,

        VersionRequest,
        VersionResponse,

        // media client lifecycle
        MediaClientInitializedEvent,
        MediaClientDeinitializedEvent,

        // media client status
        MediaFailedEvent,
        MediaSessionStatsReceivedEvent,

        // media device  availability
        VideoCaptureEvent,

        // media client operations
        CreateMediaClientRequest,
        DestroyMediaClientRequest,
        InitializeMediaClientRequest,
        DeinitializeMediaClientRequest,
        RequestMediaSessionStatisticsRequest,
        ResetMediaStreamRequest,
        ResetAllMediaStreamsRequest,
        SetStreamPropertyRequest,
        SetStreamPropertyResponse,
        SetPropertyRequest,
        SetPropertyResponse,
        SendCommandRequest,
        SendCommandResponse,
        SendAudioDeviceStatisticsRequest,
        ToggleVideoPreviewRequest,
        SetVideoPreviewMirrorModeRequest,
        SetLightingVideoEffectRequest,
        SetLightingVideoEffectResponse,
        SelectAudioConferenceRequest,

        //Hardware device events
        MediaDeviceEvent,
        HardwareAudioMuteEvent,
        HardwareAudioOffHookEvent,
        HidDeviceManagerStateChangedEvent,
        GetMediaDevicesRequest,
        GetMediaDevicesResponse,
        SelectMediaDevicesRequest,
        ActivateHardwareDeviceRequest,
        DeactivateHardwareDeviceRequest,
        MuteHardwareDeviceRequest,


        // media session operations
        MediaSessionConnectedEvent,
        MediaSessionDisconnectedEvent,
        MediaLostEvent,
        MediaRecoveredEvent,
        MediaDegradationEvent,
        MediaDeviceAttachedEvent,
        VideoResourcesLimitedEvent,
        VideoQualityIndexChangedEvent,
        MediaDeviceErrorEvent,
        ConnectMediaSessionRequest,
        DisconnectMediaSessionRequest,
        MuteAudioRequest,
        MuteVideoRequest,
        UpdateMediaFlowStateRequest,
        SetVideoReceiveQualityRequest,
        GetMaxVideoQualityIndexRequest,
        GetMaxVideoQualityIndexResponse,
        GetMediaConstraintsRequest,
        GetMediaConstraintsResponse,
        SetMediaConfigurationRequest,
        SetMediaConfigurationResponse,
        ResetMediaConfigurationRequest,
        UpdateVideoStreamLayoutSettingsRequest,

        //Media stream events
        LocalAudioEvent,
        LocalVideoEvent,
        RemoteAudioEvent,
        RemoteVideoEvent,
        ContentStreamEvent,
        MediaStreamAttachedEvent,
        MediaStreamDetachedEvent,
        MediaStreamErrorEvent,
        FrameArrivedEvent,
        AudioContentShareEvent,

        //Content Share operations
        ContentShareEvent,
        CollaborationTokenEvent,
        RDCSessionUpdatedEvent,
        DisplayDeviceEvent,
        VideoShareSessionOpenEvent,
        VideoShareSessionCloseEvent,
        VideoShareSessionPlayEvent,
        VideoShareSessionPauseEvent,
        CollaborationTokenRevokeCompletedEvent,
        GetDisplayDevicesRequest,
        GetDisplayDevicesResponse,
        SetAudioDebuggingModeRequest,
        SetAudioStateDumpingModeRequest,
        SetAudioCaptureModeRequest,
        StartAudioFilePlaybackRequest,
        StopAudioFilePlaybackRequest,
        StartContentShareRequest,
        StartContentShareResponse,
        StopContentShareRequest,
        PauseContentShareRequest,
        ResumeContentShareRequest,
        ReleaseCollaborationTokenRequest,
        RevokeCollaborationTokenRequest,
        RevokeCollaborationTokenResponse,
        StartContentShareReflectionRequest,
        StopContentShareReflectionRequest,
        StartAudioContentShareRequest,
        StopAudioContentShareRequest,
        RdcRequestRequest,
        RdcReleaseRequest,
        RdcGrantStatusRequest,
        SendCollaborationEventsRequest,

        AddVideoViewCommand,
        RemoveVideoViewCommand,
        UpdateVideoViewCommand,
        ICAWindowChangedEvent,
        UpdateVideoFrameCacheSettingsRequest,
        GetLastFrameForMediaStreamRequest,
        GetLastFrameForMediaStreamResponse,
        GetLastFrameForParticipantRequest,
        GetLastFrameForParticipantResponse,
        ClearVideoFrameCacheRequest,
        
        CameraPhotoCaptureToFileRequest,
        CameraPhotoCaptureToFileResponse,
        CameraPhotoGetChunkRequest,
        CameraPhotoGetChunkResponse,
        
        EnableHDCameraCaptureRequest,

        //Whiteboarding commands
        StartTransmittingCommand,
        StopTransmittingCommand,
        TransmitDataRequest,

        //Analytics event
        AnalyticsDataEvent,

        //audio core 
        AudioConferenceEvent,

        // content share token and media stream updates
        ContentShareTokenEvent,
        ContentShareTokenRevokeCompletedEvent,
        /// <summary>
        /// Adding new members after MediaStreamUpdatedEvent keeps the numbers of all existing
        /// members unchanged.
        /// </summary>
        MediaStreamUpdatedEvent,
    }

    /// <summary>
    /// Byte-backed with explicit values 0 to 2 and, having no access modifier, internal to this
    /// assembly.
    /// </summary>
    enum PacketDestination : byte
    {
        All = 0,
        DriverOnly = 1,
        McpOnly = 2
    }

    /// <summary>
    /// Like MessageType, this is written to JSON as its name; Invalid takes the zero default, so an
    /// unset packet type is Invalid rather than Request.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum PacketType
    {
        Invalid,
        Request,
        Response,
        Notify,
    }

    /// <summary>
    /// Internal and byte-backed; only Invalid is set explicitly, so Protobuf is 1 and Binary is 2,
    /// and a zero byte reads as Invalid.
    /// </summary>
    enum PayloadType : byte
    {
        Invalid = 0,
        Protobuf,
        Binary,
    }
}
