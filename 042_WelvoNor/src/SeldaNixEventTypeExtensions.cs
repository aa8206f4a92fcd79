/*
 * Turns each SeldaNixEventType value into the string name under which the event is emitted to
 * JavaScript. WelvoNorEvent reads this name through its EventName property and emits its payload
 * under it. Most names are "seldanix" followed by the member name, but several cases rename,
 * shorten or re-prefix the member. So a name cannot be derived from the enum, and each new member
 * needs its own case here.
 */
namespace WelvoNor
{
    /// <summary>
    /// Holds only this extension method, so callers write eventType.GetJavaScriptEventName() with
    /// no instance to create.
    /// </summary>
    internal static class SeldaNixEventTypeExtensions
    {
        /// <summary>
        /// Returns a fixed string for every event type. Types not listed, including any added to
        /// the enum later, fall through to "seldanixUnknown" instead of throwing.
        /// </summary>
        public static string GetJavaScriptEventName(this SeldaNixEventType eventType)
        {
            // Every case returns directly, so no break statements are needed. A value cast from an
            // integer outside the declared members also reaches the default case.
            switch (eventType)
            {
                // Creation, initialization and state events follow the plain pattern: for example,
                // Creating gives "seldanix" + "Creating" = "seldanixCreating".
                case SeldaNixEventType.Creating: return "seldanixCreating";
                case SeldaNixEventType.Created: return "seldanixCreated";
                case SeldaNixEventType.CreatedFailed: return "seldanixCreatedFailed";
                case SeldaNixEventType.Initializing: return "seldanixInitializing";
                case SeldaNixEventType.StateChanged: return "seldanixStateChanged";
                case SeldaNixEventType.Initialized: return "seldanixInitialized";
                case SeldaNixEventType.InitializationFailed: return "seldanixInitializationFailed";
                case SeldaNixEventType.Deinitializing: return "seldanixDeinitializing";
                case SeldaNixEventType.Deinitialized: return "seldanixDeinitialized";
                // The generic failure type is published under a media-specific name, not
                // "seldanixFailed".
                case SeldaNixEventType.Failed: return "seldanixMediaFailed";
                // The JavaScript name says Call where the enum says MediaSession, so a search on
                // the JavaScript side for MediaSessionStateChanged will not find this event.
                case SeldaNixEventType.MediaSessionStateChanged: return "seldanixCallStateChanged";
                // Connection lifecycle names follow the plain pattern, so Connecting, Connected
                // and ConnectionFailed keep their member names.
                case SeldaNixEventType.Connecting: return "seldanixConnecting";
                case SeldaNixEventType.Connected: return "seldanixConnected";
                case SeldaNixEventType.ConnectionFailed: return "seldanixConnectionFailed";
                case SeldaNixEventType.Disconnecting: return "seldanixDisconnecting";
                case SeldaNixEventType.Disconnected: return "seldanixDisconnected";
                case SeldaNixEventType.DisconnectFailed: return "seldanixDisconnectFailed";
                case SeldaNixEventType.MediaLost: return "seldanixMediaLost";
                case SeldaNixEventType.MediaRecovered: return "seldanixMediaRecovered";
                case SeldaNixEventType.MediaDegradation: return "seldanixMediaDegradation";
                // Capture and remote audio or video toggles also follow the plain pattern, with no
                // renaming.
                case SeldaNixEventType.CaptureStarted: return "seldanixCaptureStarted";
                case SeldaNixEventType.CaptureStopped: return "seldanixCaptureStopped";
                case SeldaNixEventType.CaptureFailed: return "seldanixCaptureFailed";
                case SeldaNixEventType.RemoteAudioEnabled: return "seldanixRemoteAudioEnabled";
                case SeldaNixEventType.RemoteAudioDisabled: return "seldanixRemoteAudioDisabled";
                case SeldaNixEventType.RemoteVideoEnabled: return "seldanixRemoteVideoEnabled";
                case SeldaNixEventType.RemoteVideoDisabled: return "seldanixRemoteVideoDisabled";
                case SeldaNixEventType.ContentStreamEnabled: return "seldanixContentStreamEnabled";
                case SeldaNixEventType.ContentStreamDisabled: return "seldanixContentStreamDisabled";
                // Local and participant stream events keep their member names unchanged.
                case SeldaNixEventType.StreamAttached: return "seldanixStreamAttached";
                case SeldaNixEventType.StreamUpdated: return "seldanixStreamUpdated";
                case SeldaNixEventType.StreamSourceUpdated: return "seldanixStreamSourceUpdated";
                case SeldaNixEventType.StreamDetached: return "seldanixStreamDetached";
                case SeldaNixEventType.ParticipantStreamAttached: return "seldanixParticipantStreamAttached";
                case SeldaNixEventType.ParticipantStreamUpdated: return "seldanixParticipantStreamUpdated";
                case SeldaNixEventType.ParticipantStreamDetached: return "seldanixParticipantStreamDetached";
                case SeldaNixEventType.CollaborationTokenEvent: return "seldanixCollaborationTokenEvent";
                // The enum says Collaboration but the published name says ContentShare, while
                // CollaborationTokenEvent above keeps Collaboration. Listeners for both token
                // events must use the two different words.
                case SeldaNixEventType.CollaborationTokenRevokeCompletedEvent: return "seldanixContentShareTokenRevokeCompletedEvent";
                case SeldaNixEventType.ContentStarted: return "seldanixContentStarted";
                case SeldaNixEventType.ContentStopped: return "seldanixContentStopped";
                // Started, Updated, StartFailed and Stopped for content sharing are published as
                // Presentation names, but Paused and Resumed below keep ContentShare. A listener
                // for one share session needs both name families.
                case SeldaNixEventType.ContentShareStarted: return "seldanixPresentationStarted";
                case SeldaNixEventType.ContentSharePaused: return "seldanixContentSharePaused";
                case SeldaNixEventType.ContentShareResumed: return "seldanixContentShareResumed";
                case SeldaNixEventType.ContentShareUpdated: return "seldanixPresentationUpdated";
                case SeldaNixEventType.ContentShareStartFailed: return "seldanixPresentationStartFailed";
                case SeldaNixEventType.ContentShareStopped: return "seldanixPresentationStopped";
                case SeldaNixEventType.ScaleFactorChanged: return "seldanixScaleFactorChanged";
                case SeldaNixEventType.VideoMuted: return "seldanixVideoMuted";
                case SeldaNixEventType.VideoUnmuted: return "seldanixVideoUnmuted";
                case SeldaNixEventType.AudioMuted: return "seldanixAudioMuted";
                case SeldaNixEventType.AudioUnmuted: return "seldanixAudioUnmuted";
                case SeldaNixEventType.HardwareAudioMuted: return "seldanixHardwareAudioMuted";
                case SeldaNixEventType.HardwareAudioUnmuted: return "seldanixHardwareAudioUnmuted";
                case SeldaNixEventType.MediaDeviceUpdated: return "seldanixMediaDeviceUpdated";
                case SeldaNixEventType.MediaDeviceAttached: return "seldanixMediaDeviceAttached";
                case SeldaNixEventType.MediaDeviceError: return "seldanixMediaDeviceError";
                case SeldaNixEventType.DesktopDeviceUpdated: return "seldanixDesktopDeviceUpdated";
                case SeldaNixEventType.Error: return "seldanixError";
                case SeldaNixEventType.RdcRequested: return "seldanixRdcRequested";
                case SeldaNixEventType.RdcReleased: return "seldanixRdcReleased";
                case SeldaNixEventType.RdcStatusGranted: return "seldanixRdcStatusGranted";
                case SeldaNixEventType.RdcIndication: return "seldanixRdcIndication";
                case SeldaNixEventType.VideoResourcesLimited: return "seldanixVideoResourcesLimited";
                // The enum's trailing "Event" is dropped here and in the next case, while the
                // token and statistics cases keep it. So the suffix in the published name cannot
                // be predicted from the enum.
                case SeldaNixEventType.VideoQualityIndexChangedEvent: return "seldanixVideoQualityIndexChanged";
                case SeldaNixEventType.VideoStreamLayoutChangedEvent: return "seldanixVideoStreamLayoutChanged";
                case SeldaNixEventType.RdcRequestTimeout: return "seldanixRdcRequestTimeout";
                // VideoShareSession is shortened to Vss in these four names, so
                // "seldanixVideoShareSessionOpen" never appears.
                case SeldaNixEventType.VideoShareSessionOpen: return "seldanixVssOpen";
                case SeldaNixEventType.VideoShareSessionClose: return "seldanixVssClose";
                case SeldaNixEventType.VideoShareSessionPlay: return "seldanixVssPlay";
                case SeldaNixEventType.VideoShareSessionPause: return "seldanixVssPause";
                case SeldaNixEventType.MediaSessionStatisticsEvent: return "seldanixMediaSessionStatisticsEvent";
                // From here on some names use "seldaNix" with a capital J. Event names are
                // case-sensitive, so listeners must match this casing exactly.
                case SeldaNixEventType.VideoEffectsEvent: return "seldaNixVideoEffectsEvent";
                case SeldaNixEventType.VideoBindingErrorEvent: return "seldaNixVideoBindingErrorEvent";
                case SeldaNixEventType.AnalyticsData: return "seldaNixAnalyticsData";
                case SeldaNixEventType.AudioConferenceEvent: return "seldaNixAudioConferenceEvent";
                // This name carries a "blue" prefix instead of any seldanix form, so listeners
                // filtering by a seldanix prefix will miss it.
                case SeldaNixEventType.PhotoCaptureToFileCompletedEvent: return "bluePhotoCaptureToFileCompletedEvent";
                // All unmatched values share this one name, so JavaScript cannot tell which
                // unlisted type fired; only a new case above gives a member its own name.
                default: return "seldanixUnknown";

            }
        }
    }

}
