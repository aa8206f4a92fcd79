/*
 * Defines fixed string identifiers for media client events and two internal facade labels, with no
 * logic or state. MediaClientEventType mostly groups its values in paired transitions, such as
 * muted and unmuted or lost and recovered, plus single events like analytics or capturer notices.
 * MediaFacadeConstants holds two internal labels that share one value. Every member is a const, so
 * its value is compiled into each caller.
 */
using 
 System.Collections.Generic;
using SeldaNix.MediaFacade.Interop;
using SeldaNix.Logging.Core;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;

namespace SeldaNix.MediaFacade.Core
{
    /// <summary>
    /// Because these are const fields, a changed value only reaches assemblies recompiled against
    /// this one; older builds keep the old string.
    /// </summary>
    public static class MediaClientEventType
    {
        public const string InitializedEvent = "MEDIA_CLIENT_INITIALIZED";

        /// <summary>
        /// The two disconnect events are kept apart, so a handler that matches only
        /// MediaSessionDisconnected will not see the unexpected case.
        /// </summary>
        public const string MediaSessionConnected = "MEDIA_SESSION_CONNECTED";
        public const string MediaSessionDisconnected = "MEDIA_SESSION_DISCONNECTED";
        public const string MediaSessionDisconnectedUnexpectedly = "MEDIA_SESSION_DISCONNECTED_UNEXPECTEDLY";

        public const string ShowRemoteVideo = "SHOW_REMOTE_VIDEO";
        public const string HideRemoteVideo = "HIDE_REMOTE_VIDEO";

        public const string RemoteAudioEnabled = "REMOTE_AUDIO_ENABLED";
        public const string RemoteAudioDisabled = "REMOTE_AUDIO_DISABLED";

        public const string ContentStreamEnabled = "CONTENT_STREAM_ENABLED";
        public const string ContentStreamDisabled = "CONTENT_STREAM_DISABLED";

        public const string LocalVideoMuted = "LOCAL_VIDEO_MUTED";
        public const string LocalVideoUnmuted = "LOCAL_VIDEO_UNMUTED";

        public const string LocalAudioMuted = "LOCAL_AUDIO_MUTED";
        public const string LocalAudioUnmuted = "LOCAL_AUDIO_UNMUTED";

        public const string CapturerEvent = "CAPTURER_EVENT";

        public const string ContentReceiveStarted = "CONTENT_RECEIVE_STARTED";
        public const string ContentReceiveStopped = "CONTENT_RECEIVE_STOPPED";

        public const string ContentSendFailed = "CONTENT_SEND_FAILED";
        public const string ContentSendStarted = "CONTENT_SEND_STARTED";
        public const string ContentSendUpdated = "CONTENT_SEND_UPDATED";
        public const string ContentSendPaused = "CONTENT_SEND_PAUSED";
        public const string ContentSendResumed = "CONTENT_SEND_RESUMED";
        public const string ContentSendStopped = "CONTENT_SEND_STOPPED";
        public const string ContentSendHijacked = "CONTENT_SEND_HIJACKED";

        public const string CollaborationTokenEvent = "COLLABORATION_TOKEN_EVENT";
        public const string CollaborationTokenRevokeCompleted = "COLLABORATION_TOKEN_REVOKE_COMPLETED";
        /// <summary>
        /// The value puts CONTENT before AUDIO, the reverse of the member name, so code that
        /// compares raw strings must use the value shown here.
        /// </summary>
        public const string AudioContentShareEvent = "CONTENT_AUDIO_SHARE_EVENT";

        /// <summary>
        /// The media flow values carry a MEDIA_FLOW_ prefix that the member names leave out.
        /// </summary>
        public const string AudioMediaLost = "MEDIA_FLOW_AUDIO_LOST";
        public const string AudioMediaRecovered = "MEDIA_FLOW_AUDIO_RECOVERED";
        public const string VideoMediaLost = "MEDIA_FLOW_VIDEO_LOST";
        public const string VideoMediaRecovered = "MEDIA_FLOW_VIDEO_RECOVERED";
        public const string ContentMediaLost = "MEDIA_FLOW_CONTENT_LOST";
        public const string ContentMediaRecovered = "MEDIA_FLOW_CONTENT_RECOVERED";

        public const string MediaDeviceAttached = "MEDIA_DEVICE_ATTACHED";
        /// <summary>
        /// The member name says Failure while its string says ERROR, and the string is what any
        /// comparison sees.
        /// </summary>
        public const string MediaDeviceFailure = "MEDIA_DEVICE_ERROR";
        public const string DCPConnectionStatusChanged = "DCP_CONNECTION_STATUS_CHANGED";

        public const string VideoResourcesLimited = "VIDEO_RESOURCES_LIMITED";

        public const string VideoShareSessionEvent = "VIDEO_SHARE_SESSION_EVENT";

        public const string VideoQualityIndexChanged = "VIDEO_QUALITY_INDEX_CHANGED";

        public const string VideoEffectsEvent = "VIDEO_EFFECTS_EVENT";

        public const string AnalyticsData = "ANALYTICS_DATA";

        public const string AudioConferenceEvent = "AUDIO_CONFERENCE_EVENT";

        public const string PhotoCaptureToFileCompletedEvent = "PHOTO_CAPTURE_TO_FILE_COMPLETED_EVENT";
    }
}

namespace SeldaNix.MediaFacade.Core
{
    internal static class MediaFacadeConstants
    {
        /// <summary>
        /// FacadeType and SourceKind hold the same value but are separate constants, so editing one
        /// leaves the other unchanged.
        /// </summary>
        public const string FacadeType = "FIBER";

        public const string SourceKind = "FIBER";
    }
}
