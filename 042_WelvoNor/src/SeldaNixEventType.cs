namespace WelvoNor
{
    /// <summary>
    /// Defines the type of SeldaNix event.
    /// </summary>
    public enum SeldaNixEventType
    {
        /// <summary>
        /// Media controller creating.
        /// </summary>
        Creating,

        /// <summary>
        /// Media controller created.
        /// </summary>
        Created,

        /// <summary>
        /// Media controller creation failed.
        /// </summary>
        CreatedFailed,

        /// <summary>
        /// Media controller state changed.
        /// </summary>
        StateChanged,

        /// <summary>
        /// Media controller initializing.
        /// </summary>
        Initializing,

        /// <summary>
        /// Media controller initialized.
        /// </summary>
        Initialized,

        /// <summary>
        /// Media controller initialization failed.
        /// </summary>
        InitializationFailed,

        /// <summary>
        /// Media controller de-initializing.
        /// </summary>
        Deinitializing,

        /// <summary>
        /// Media controller de-initialized.
        /// </summary>
        Deinitialized,

        /// <summary>
        /// General media controller failure.
        /// </summary>
        Failed,

        /// <summary>
        /// Session state change.
        /// </summary>
        MediaSessionStateChanged,

        /// <summary>
        /// Media controller connecting.
        /// </summary>
        Connecting,

        /// <summary>
        /// Media connected.
        /// </summary>
        Connected,

        /// <summary>
        /// Media controller connecting failed.
        /// </summary>
        ConnectionFailed,

        /// <summary>
        /// Media controller disconnecting.
        /// </summary>
        Disconnecting,

        /// <summary>
        /// Media controller disconnected.
        /// </summary>
        Disconnected,

        /// <summary>
        /// Media controller disconnecting failed.
        /// </summary>
        DisconnectFailed,

        /// <summary>
        /// Media connection has been lost.
        /// </summary>
        MediaLost,

        /// <summary>
        /// Media connection has been lost and is recovered.
        /// </summary>
        MediaRecovered,

        /// <summary>
        /// Media connection has been lost and is being recovered.
        /// </summary>
        MediaDegradation,

        /// <summary>
        /// Capturing has started.
        /// </summary>
        CaptureStarted,

        /// <summary>
        /// Capturing has been stopped.
        /// </summary>
        CaptureStopped,

        /// <summary>
        /// Capturing has failed.
        /// </summary>
        CaptureFailed,

        /// <summary>
        /// Primary stream has been added to call.
        /// </summary>
        StreamAttached,

        /// <summary>
        /// Primary stream publishing attributes has been updated to call.
        /// </summary>
        StreamUpdated,

        /// <summary>
        /// Primary stream source has been updated in this call.
        /// </summary>
        StreamSourceUpdated,

        /// <summary>
        /// Primary stream has been removed from call.
        /// </summary>
        StreamDetached,

        /// <summary>
        /// Participant stream has been added to call.
        /// </summary>
        ParticipantStreamAttached,

        /// <summary>
        /// Participant stream updated.
        /// </summary>
        ParticipantStreamUpdated,

        /// <summary>
        /// Participant stream has been removed from call.
        /// </summary>
        ParticipantStreamDetached,

        /// <summary>
        /// Whether the collaboration token has been updated.
        /// </summary>
        CollaborationTokenEvent,

        /// <summary>
        /// Indicates completion of collaboration token revocation.
        /// </summary>
        CollaborationTokenRevokeCompletedEvent,

        /// <summary>
        /// Content sharing started event type.
        /// </summary>
        ContentStarted,

        /// <summary>
        /// Content sharing stopped event type.
        /// </summary>
        ContentStopped,

        /// <summary>
        /// Content sharing started event type.
        /// </summary>
        ContentShareStarted,

        /// <summary>
        /// Content sharing updated event type.
        /// </summary>
        ContentShareUpdated,

        /// <summary>
        /// Content sharing start failed event type.
        /// </summary>
        ContentShareStartFailed,

        /// <summary>
        /// Content sharing stopped event type.
        /// </summary>
        ContentShareStopped,

        /// <summary>
        /// Media paused event type.
        /// </summary>
        ContentSharePaused,

        /// <summary>
        /// Media resumed event type.
        /// </summary>
        ContentShareResumed,

        /// <summary>
        /// Platform video scale factor changed.
        /// </summary>
        ScaleFactorChanged,

        /// <summary>
        /// Video muted event.
        /// </summary>
        VideoMuted,

        /// <summary>
        /// Video unmuted event.
        /// </summary>
        VideoUnmuted,

        /// <summary>
        /// Audio muted event.
        /// </summary>
        AudioMuted,

        /// <summary>
        /// Audio unmuted event.
        /// </summary>
        AudioUnmuted,

        /// <summary>
        /// Hardware audio muted event.
        /// </summary>
        HardwareAudioMuted,

        /// <summary>
        /// Hardware audio unmuted event.
        /// </summary>
        HardwareAudioUnmuted,

        /// <summary>
        /// Remote audio enabled event.
        /// </summary>
        RemoteAudioEnabled,

        /// <summary>
        /// Remote audio disabled event.
        /// </summary>
        RemoteAudioDisabled,

        /// <summary>
        /// Remote video enabled event.
        /// </summary>
        RemoteVideoEnabled,

        /// <summary>
        /// Remote video disabled event.
        /// </summary>
        RemoteVideoDisabled,

        /// <summary>
        /// Content stream enabled event.
        /// </summary>
        ContentStreamEnabled,

        /// <summary>
        /// Content stream disabled event.
        /// </summary>
        ContentStreamDisabled,

        /// <summary>
        /// The media device has been updated.
        /// </summary>
        MediaDeviceUpdated,

        /// <summary>
        /// The media device has been attached.
        /// </summary>
        MediaDeviceAttached,

        /// <summary>
        /// The media device has an error.
        /// </summary>
        MediaDeviceError,

        /// <summary>
        /// The desktop device has been updated.
        /// </summary>
        DesktopDeviceUpdated,

        /// <summary>
        /// An error has occurred.
        /// </summary>
        Error,

        /// <summary>
        /// Remote desktop control has been released.
        /// </summary>
        RdcReleased,

        /// <summary>
        /// Remote desktop control has been requested.
        /// </summary>
        RdcRequested,

        /// <summary>
        /// Remote desktop control request has been granted.
        /// </summary>
        RdcStatusGranted,

        /// <summary>
        /// Remote desktop control indication.
        /// </summary>
        RdcIndication,

        /// <summary>
        /// Remote desktop control timeout.
        /// </summary>
        RdcRequestTimeout,

        /// <summary>
        /// Video share session open.
        /// </summary>
        VideoShareSessionOpen,

        /// <summary>
        /// Video share session close.
        /// </summary>
        VideoShareSessionClose,

        /// <summary>
        /// Video share session play.
        /// </summary>
        VideoShareSessionPlay,

        /// <summary>
        /// Video share session pause.
        /// </summary>
        VideoShareSessionPause,

        /// <summary>
        /// Video resources are limited.
        /// </summary>
        VideoResourcesLimited,

        /// <summary>
        /// Video quality index changed.
        /// </summary>
        VideoQualityIndexChangedEvent,

        /// <summary>
        /// Video stream layout changed.
        /// </summary>
        VideoStreamLayoutChangedEvent,

        /// <summary>
        /// Media session statistics.
        /// </summary>
        MediaSessionStatisticsEvent,

        /// <summary>
        /// Video effects change notification.
        /// </summary>
        VideoEffectsEvent,

        /// <summary>
        /// Video binding error notification.
        /// </summary>
        VideoBindingErrorEvent,

        /// <summary>
        /// Analytics (trifecta) data.
        /// </summary>
        AnalyticsData,

        /// <summary>
        /// Audio conference event
        /// </summary>
        AudioConferenceEvent,

        /// <summary>
        /// Photo capture completed
        /// </summary>
        PhotoCaptureToFileCompletedEvent,

        /// <summary>
        /// Unknown event type encountered.
        /// </summary>
        Unknown
    }
}
