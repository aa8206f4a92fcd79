using SeldaNix.MediaClient.DTOs;
using SeldaNix.Logging.Interfaces;
using System;

namespace SeldaNix.MediaClient.Protocol.Adapters
{
    /// <summary>
    /// Extension methods that map each model enum to its wire enum and back, one ToProto/ToModel
    /// pair per type. Every switch ends in a default that passes the value to ReportEnumError and
    /// then returns a fixed fallback, so a conversion never throws. This includes a value cast from
    /// an out-of-range integer, or a wire value the model has no case for. When a member is added
    /// to either enum, add a case to both methods of its pair. Otherwise the new member silently
    /// turns into the fallback in one or both directions.
    /// </summary>
    public static class EnumAdapter
    {
        #region AudioConferenceDirection

        /// <summary>
        /// The fallback for an unmatched value is Composite, the same in both directions.
        /// </summary>
        public static Protobuf.AudioConferenceDirection ToProto(this AudioConferenceDirection value)
        {
            switch (value)
            {
                case AudioConferenceDirection.Composite: return Protobuf.AudioConferenceDirection.Composite;
                case AudioConferenceDirection.Split: return Protobuf.AudioConferenceDirection.Split;
                default: ReportEnumError(value); return Protobuf.AudioConferenceDirection.Composite;
            }
        }

        public static AudioConferenceDirection ToModel(this Protobuf.AudioConferenceDirection value)
        {
            switch (value)
            {
                case Protobuf.AudioConferenceDirection.Composite: return AudioConferenceDirection.Composite;
                case Protobuf.AudioConferenceDirection.Split: return AudioConferenceDirection.Split;
                default: ReportEnumError(value); return AudioConferenceDirection.Composite;
            }
        }
        #endregion // AudioConferenceDirection

        #region ShareErrorType

        /// <summary>
        /// Unmatched values fall back to ApplicationNotSupported, not to Unknown, in both
        /// directions. A caller cannot tell a real ApplicationNotSupported from an unrecognised
        /// value except through ReportEnumError.
        /// </summary>
        public static Protobuf.AudioContentShareErrorType ToProto(this AudioContentShareErrorType value)
        {
            switch (value)
            {
                case AudioContentShareErrorType.ApplicationNotSupported: return Protobuf.AudioContentShareErrorType.ApplicationNotSupported;
                case AudioContentShareErrorType.MaxLimitExceeded: return Protobuf.AudioContentShareErrorType.MaxLimitExceeded;
                case AudioContentShareErrorType.OutOfResource: return Protobuf.AudioContentShareErrorType.OutOfResource;
                case AudioContentShareErrorType.PermissionDenied: return Protobuf.AudioContentShareErrorType.PermissionDenied;
                case AudioContentShareErrorType.Unknown: return Protobuf.AudioContentShareErrorType.Unknown;
                default: ReportEnumError(value); return Protobuf.AudioContentShareErrorType.ApplicationNotSupported;
            }
        }

        public static AudioContentShareErrorType ToModel(this Protobuf.AudioContentShareErrorType value)
        {
            switch (value)
            {
                case Protobuf.AudioContentShareErrorType.ApplicationNotSupported: return AudioContentShareErrorType.ApplicationNotSupported;
                case Protobuf.AudioContentShareErrorType.MaxLimitExceeded: return AudioContentShareErrorType.MaxLimitExceeded;
                case Protobuf.AudioContentShareErrorType.OutOfResource: return AudioContentShareErrorType.OutOfResource;
                case Protobuf.AudioContentShareErrorType.PermissionDenied: return AudioContentShareErrorType.PermissionDenied;
                case Protobuf.AudioContentShareErrorType.Unknown: return AudioContentShareErrorType.Unknown;
                default: ReportEnumError(value); return AudioContentShareErrorType.ApplicationNotSupported;
            }
        }
        #endregion // ShareErrorType

        #region AudioContentShareEventType

        /// <summary>
        /// Unmatched values fall back to PlayerStarted in both directions.
        /// </summary>
        public static Protobuf.AudioContentShareEventType ToProto(this AudioContentShareEventType value)
        {
            switch (value)
            {
                case AudioContentShareEventType.PlayerStarted: return Protobuf.AudioContentShareEventType.PlayerStarted;
                case AudioContentShareEventType.Buffering: return Protobuf.AudioContentShareEventType.Buffering;
                case AudioContentShareEventType.Stopped: return Protobuf.AudioContentShareEventType.Stopped;
                case AudioContentShareEventType.Ended: return Protobuf.AudioContentShareEventType.Ended;
                case AudioContentShareEventType.Playing: return Protobuf.AudioContentShareEventType.Playing;
                case AudioContentShareEventType.Paused: return Protobuf.AudioContentShareEventType.Paused;
                default: ReportEnumError(value); return Protobuf.AudioContentShareEventType.PlayerStarted;
            }
        }

        public static AudioContentShareEventType ToModel(this Protobuf.AudioContentShareEventType value)
        {
            switch (value)
            {
                case Protobuf.AudioContentShareEventType.PlayerStarted: return AudioContentShareEventType.PlayerStarted;
                case Protobuf.AudioContentShareEventType.Buffering: return AudioContentShareEventType.Buffering;
                case Protobuf.AudioContentShareEventType.Stopped: return AudioContentShareEventType.Stopped;
                case Protobuf.AudioContentShareEventType.Ended: return AudioContentShareEventType.Ended;
                case Protobuf.AudioContentShareEventType.Playing: return AudioContentShareEventType.Playing;
                case Protobuf.AudioContentShareEventType.Paused: return AudioContentShareEventType.Paused;
                default: ReportEnumError(value); return AudioContentShareEventType.PlayerStarted;
            }
        }
        #endregion // AudioContentShareEventType

        #region AudioDeviceRoleType

        /// <summary>
        /// Unmatched values fall back to Default, not to Unknown, even though both enums have an
        /// Unknown member.
        /// </summary>
        public static Protobuf.AudioDeviceRoleType ToProto(this AudioDeviceRoleType value)
        {
            switch (value)
            {
                case AudioDeviceRoleType.Default: return Protobuf.AudioDeviceRoleType.Default;
                case AudioDeviceRoleType.Communications: return Protobuf.AudioDeviceRoleType.Communications;
                case AudioDeviceRoleType.Multimedia: return Protobuf.AudioDeviceRoleType.Multimedia;
                case AudioDeviceRoleType.Unknown: return Protobuf.AudioDeviceRoleType.Unknown;
                default: ReportEnumError(value); return Protobuf.AudioDeviceRoleType.Default;
            }
        }

        public static AudioDeviceRoleType ToModel(this Protobuf.AudioDeviceRoleType value)
        {
            switch (value)
            {
                case Protobuf.AudioDeviceRoleType.Default: return AudioDeviceRoleType.Default;
                case Protobuf.AudioDeviceRoleType.Communications: return AudioDeviceRoleType.Communications;
                case Protobuf.AudioDeviceRoleType.Multimedia: return AudioDeviceRoleType.Multimedia;
                case Protobuf.AudioDeviceRoleType.Unknown: return AudioDeviceRoleType.Unknown;
                default: ReportEnumError(value); return AudioDeviceRoleType.Default;
            }
        }
        #endregion // AudioDeviceRoleType

        #region AudioCaptureMode

        /// <summary>
        /// Unmatched values fall back to Loopback, not to Unknown, in both directions.
        /// </summary>
        public static Protobuf.AudioCaptureMode ToProto(this AudioCaptureMode value)
        {
            switch (value)
            {
                case AudioCaptureMode.Loopback: return Protobuf.AudioCaptureMode.Loopback;
                case AudioCaptureMode.Capture: return Protobuf.AudioCaptureMode.Capture;
                case AudioCaptureMode.CaptureAndLoopback: return Protobuf.AudioCaptureMode.CaptureAndLoopback;
                case AudioCaptureMode.Unknown: return Protobuf.AudioCaptureMode.Unknown;
                default: ReportEnumError(value); return Protobuf.AudioCaptureMode.Loopback;
            }
        }

        public static AudioCaptureMode ToModel(this Protobuf.AudioCaptureMode value)
        {
            switch (value)
            {
                case Protobuf.AudioCaptureMode.Loopback: return AudioCaptureMode.Loopback;
                case Protobuf.AudioCaptureMode.Capture: return AudioCaptureMode.Capture;
                case Protobuf.AudioCaptureMode.CaptureAndLoopback: return AudioCaptureMode.CaptureAndLoopback;
                case Protobuf.AudioCaptureMode.Unknown: return AudioCaptureMode.Unknown;
                default: ReportEnumError(value); return AudioCaptureMode.Loopback;
            }
        }
        #endregion // AudioCaptureMode

        #region CollaborationEventType

        /// <summary>
        /// Unmatched values fall back to ContentShareInvitation in both directions.
        /// </summary>
        public static Protobuf.CollaborationEventType ToProto(this CollaborationEventType value)
        {
            switch (value)
            {
                case CollaborationEventType.ContentShareInvitation: return Protobuf.CollaborationEventType.ContentShareInvitation;
                case CollaborationEventType.RdcControlRequest: return Protobuf.CollaborationEventType.RdcControlRequest;
                case CollaborationEventType.RdcControlRequestStatus: return Protobuf.CollaborationEventType.RdcControlRequestStatus;
                case CollaborationEventType.RdcControlRevoke: return Protobuf.CollaborationEventType.RdcControlRevoke;
                case CollaborationEventType.RdcControlRevokeStatus: return Protobuf.CollaborationEventType.RdcControlRevokeStatus;
                case CollaborationEventType.RdcInputError: return Protobuf.CollaborationEventType.RdcInputError;
                case CollaborationEventType.RdcSessionUpdated: return Protobuf.CollaborationEventType.RdcSessionUpdated;
                case CollaborationEventType.RdcClipboardUploadNotification: return Protobuf.CollaborationEventType.RdcClipboardUploadNotification;
                default: ReportEnumError(value); return Protobuf.CollaborationEventType.ContentShareInvitation;
            }
        }

        public static CollaborationEventType ToModel(this Protobuf.CollaborationEventType value)
        {
            switch (value)
            {
                case Protobuf.CollaborationEventType.ContentShareInvitation: return CollaborationEventType.ContentShareInvitation;
                case Protobuf.CollaborationEventType.RdcControlRequest: return CollaborationEventType.RdcControlRequest;
                case Protobuf.CollaborationEventType.RdcControlRequestStatus: return CollaborationEventType.RdcControlRequestStatus;
                case Protobuf.CollaborationEventType.RdcControlRevoke: return CollaborationEventType.RdcControlRevoke;
                case Protobuf.CollaborationEventType.RdcControlRevokeStatus: return CollaborationEventType.RdcControlRevokeStatus;
                case Protobuf.CollaborationEventType.RdcInputError: return CollaborationEventType.RdcInputError;
                case Protobuf.CollaborationEventType.RdcSessionUpdated: return CollaborationEventType.RdcSessionUpdated;
                case Protobuf.CollaborationEventType.RdcClipboardUploadNotification: return CollaborationEventType.RdcClipboardUploadNotification;
                default: ReportEnumError(value); return CollaborationEventType.ContentShareInvitation;
            }
        }
        #endregion // CollaborationEventType

        #region ContentShareEventType

        /// <summary>
        /// Unmatched values fall back to ShareStarted. A receiver therefore sees an unrecognised
        /// event as the start of a share.
        /// </summary>
        public static Protobuf.ContentShareEventType ToProto(this ContentShareEventType value)
        {
            switch (value)
            {
                case ContentShareEventType.ShareStarted: return Protobuf.ContentShareEventType.ShareStarted;
                case ContentShareEventType.ShareViewStarted: return Protobuf.ContentShareEventType.ShareViewStarted;
                case ContentShareEventType.ShareViewEnded: return Protobuf.ContentShareEventType.ShareViewEnded;
                case ContentShareEventType.ShareEnded: return Protobuf.ContentShareEventType.ShareEnded;
                case ContentShareEventType.ShareError: return Protobuf.ContentShareEventType.ShareError;
                case ContentShareEventType.ViewSizeChanged: return Protobuf.ContentShareEventType.ViewSizeChanged;
                case ContentShareEventType.RdcControlRequest: return Protobuf.ContentShareEventType.RdcControlRequest;
                case ContentShareEventType.RdcControlRequestStatus: return Protobuf.ContentShareEventType.RdcControlRequestStatus;
                case ContentShareEventType.RdcControlRevoke: return Protobuf.ContentShareEventType.RdcControlRevoke;
                case ContentShareEventType.RdcControlRevokeStatus: return Protobuf.ContentShareEventType.RdcControlRevokeStatus;
                default: ReportEnumError(value); return Protobuf.ContentShareEventType.ShareStarted;
            }
        }

        public static ContentShareEventType ToModel(this Protobuf.ContentShareEventType value)
        {
            switch (value)
            {
                case Protobuf.ContentShareEventType.ShareStarted: return ContentShareEventType.ShareStarted;
                case Protobuf.ContentShareEventType.ShareViewStarted: return ContentShareEventType.ShareViewStarted;
                case Protobuf.ContentShareEventType.ShareViewEnded: return ContentShareEventType.ShareViewEnded;
                case Protobuf.ContentShareEventType.ShareEnded: return ContentShareEventType.ShareEnded;
                case Protobuf.ContentShareEventType.ShareError: return ContentShareEventType.ShareError;
                case Protobuf.ContentShareEventType.ViewSizeChanged: return ContentShareEventType.ViewSizeChanged;
                case Protobuf.ContentShareEventType.RdcControlRequest: return ContentShareEventType.RdcControlRequest;
                case Protobuf.ContentShareEventType.RdcControlRequestStatus: return ContentShareEventType.RdcControlRequestStatus;
                case Protobuf.ContentShareEventType.RdcControlRevoke: return ContentShareEventType.RdcControlRevoke;
                case Protobuf.ContentShareEventType.RdcControlRevokeStatus: return ContentShareEventType.RdcControlRevokeStatus;
                default: ReportEnumError(value); return ContentShareEventType.ShareStarted;
            }
        }
        #endregion // ContentShareEventType

        #region ContentShareParticipantType

        /// <summary>
        /// Unmatched values fall back to None in both directions.
        /// </summary>
        public static Protobuf.ContentShareParticipantType ToProto(this ContentShareParticipantType value)
        {
            switch (value)
            {
                case ContentShareParticipantType.None: return Protobuf.ContentShareParticipantType.None;
                case ContentShareParticipantType.Initiator: return Protobuf.ContentShareParticipantType.Initiator;
                case ContentShareParticipantType.Viewer: return Protobuf.ContentShareParticipantType.Viewer;
                default: ReportEnumError(value); return Protobuf.ContentShareParticipantType.None;
            }
        }

        public static ContentShareParticipantType ToModel(this Protobuf.ContentShareParticipantType value)
        {
            switch (value)
            {
                case Protobuf.ContentShareParticipantType.None: return ContentShareParticipantType.None;
                case Protobuf.ContentShareParticipantType.Initiator: return ContentShareParticipantType.Initiator;
                case Protobuf.ContentShareParticipantType.Viewer: return ContentShareParticipantType.Viewer;
                default: ReportEnumError(value); return ContentShareParticipantType.None;
            }
        }
        #endregion // ContentShareParticipantType

        #region ContentShareState

        /// <summary>
        /// Unmatched values fall back to NotStarted in both directions.
        /// </summary>
        public static Protobuf.ContentShareState ToProto(this ContentShareState value)
        {
            switch (value)
            {
                case ContentShareState.NotStarted: return Protobuf.ContentShareState.NotStarted;
                case ContentShareState.Connecting: return Protobuf.ContentShareState.Connecting;
                case ContentShareState.Buffering: return Protobuf.ContentShareState.Buffering;
                case ContentShareState.Started: return Protobuf.ContentShareState.Started;
                case ContentShareState.Ended: return Protobuf.ContentShareState.Ended;
                case ContentShareState.Error: return Protobuf.ContentShareState.Error;
                default: ReportEnumError(value); return Protobuf.ContentShareState.NotStarted;
            }
        }

        public static ContentShareState ToModel(this Protobuf.ContentShareState value)
        {
            switch (value)
            {
                case Protobuf.ContentShareState.NotStarted: return ContentShareState.NotStarted;
                case Protobuf.ContentShareState.Connecting: return ContentShareState.Connecting;
                case Protobuf.ContentShareState.Buffering: return ContentShareState.Buffering;
                case Protobuf.ContentShareState.Started: return ContentShareState.Started;
                case Protobuf.ContentShareState.Ended: return ContentShareState.Ended;
                case Protobuf.ContentShareState.Error: return ContentShareState.Error;
                default: ReportEnumError(value); return ContentShareState.NotStarted;
            }
        }
        #endregion // ContentShareState

        #region CollaborationTokenStatus

        /// <summary>
        /// Unmatched values fall back to TokenAcquired, not to Error, in both directions.
        /// </summary>
        public static Protobuf.CollaborationTokenStatus ToProto(this CollaborationTokenStatus value)
        {
            switch (value)
            {
                case CollaborationTokenStatus.TokenAcquired: return Protobuf.CollaborationTokenStatus.TokenAcquired;
                case CollaborationTokenStatus.TokenDenied: return Protobuf.CollaborationTokenStatus.TokenDenied;
                case CollaborationTokenStatus.TokenReleased: return Protobuf.CollaborationTokenStatus.TokenReleased;
                case CollaborationTokenStatus.TokenRevokeReceived: return Protobuf.CollaborationTokenStatus.TokenRevokeReceived;
                case CollaborationTokenStatus.TokenRevokeRejected: return Protobuf.CollaborationTokenStatus.TokenRevokeRejected;
                case CollaborationTokenStatus.TokenAcquisitionCancelled: return Protobuf.CollaborationTokenStatus.TokenAcquisitionCancelled;
                case CollaborationTokenStatus.Error: return Protobuf.CollaborationTokenStatus.Error;
                default: ReportEnumError(value); return Protobuf.CollaborationTokenStatus.TokenAcquired;
            }
        }

        public static CollaborationTokenStatus ToModel(this Protobuf.CollaborationTokenStatus value)
        {
            switch (value)
            {
                case Protobuf.CollaborationTokenStatus.TokenAcquired: return CollaborationTokenStatus.TokenAcquired;
                case Protobuf.CollaborationTokenStatus.TokenDenied: return CollaborationTokenStatus.TokenDenied;
                case Protobuf.CollaborationTokenStatus.TokenReleased: return CollaborationTokenStatus.TokenReleased;
                case Protobuf.CollaborationTokenStatus.TokenRevokeReceived: return CollaborationTokenStatus.TokenRevokeReceived;
                case Protobuf.CollaborationTokenStatus.TokenRevokeRejected: return CollaborationTokenStatus.TokenRevokeRejected;
                case Protobuf.CollaborationTokenStatus.TokenAcquisitionCancelled: return CollaborationTokenStatus.TokenAcquisitionCancelled;
                case Protobuf.CollaborationTokenStatus.Error: return CollaborationTokenStatus.Error;
                default: ReportEnumError(value); return CollaborationTokenStatus.TokenAcquired;
            }
        }
        #endregion // CollaborationTokenStatus

        #region CollaborationTokenAcquisitionMode

        /// <summary>
        /// Unmatched values fall back to All in both directions.
        /// </summary>
        public static Protobuf.CollaborationTokenAcquisitionMode ToProto(this CollaborationTokenAcquisitionMode value)
        {
            switch (value)
            {
                case CollaborationTokenAcquisitionMode.All: return Protobuf.CollaborationTokenAcquisitionMode.All;
                case CollaborationTokenAcquisitionMode.ContentShare: return Protobuf.CollaborationTokenAcquisitionMode.ContentShare;
                case CollaborationTokenAcquisitionMode.Rdc: return Protobuf.CollaborationTokenAcquisitionMode.Rdc;
                default: ReportEnumError(value); return Protobuf.CollaborationTokenAcquisitionMode.All;
            }
        }

        public static CollaborationTokenAcquisitionMode ToModel(this Protobuf.CollaborationTokenAcquisitionMode value)
        {
            switch (value)
            {
                case Protobuf.CollaborationTokenAcquisitionMode.All: return CollaborationTokenAcquisitionMode.All;
                case Protobuf.CollaborationTokenAcquisitionMode.ContentShare: return CollaborationTokenAcquisitionMode.ContentShare;
                case Protobuf.CollaborationTokenAcquisitionMode.Rdc: return CollaborationTokenAcquisitionMode.Rdc;
                default: ReportEnumError(value); return CollaborationTokenAcquisitionMode.All;
            }
        }
        #endregion // CollaborationTokenAcquisitionMode

        #region ContentShareType

        /// <summary>
        /// Unmatched values fall back to AudioExtended in both directions.
        /// </summary>
        public static Protobuf.ContentShareType ToProto(this ContentShareType value)
        {
            switch (value)
            {
                case ContentShareType.AudioExtended: return Protobuf.ContentShareType.AudioExtended;
                case ContentShareType.AudioOnly: return Protobuf.ContentShareType.AudioOnly;
                case ContentShareType.VideoExtended: return Protobuf.ContentShareType.VideoExtended;
                case ContentShareType.VideoOnly: return Protobuf.ContentShareType.VideoOnly;
                case ContentShareType.Rdc: return Protobuf.ContentShareType.Rdc;
                default: ReportEnumError(value); return Protobuf.ContentShareType.AudioExtended;
            }
        }

        public static ContentShareType ToModel(this Protobuf.ContentShareType value)
        {
            switch (value)
            {
                case Protobuf.ContentShareType.AudioExtended: return ContentShareType.AudioExtended;
                case Protobuf.ContentShareType.AudioOnly: return ContentShareType.AudioOnly;
                case Protobuf.ContentShareType.VideoExtended: return ContentShareType.VideoExtended;
                case Protobuf.ContentShareType.VideoOnly: return ContentShareType.VideoOnly;
                case Protobuf.ContentShareType.Rdc: return ContentShareType.Rdc;
                default: ReportEnumError(value); return ContentShareType.AudioExtended;
            }
        }
        #endregion // ContentShareType

        #region RDC

        /// <summary>
        /// Unlike most pairs here, the fallback is Rejected rather than the first listed member. An
        /// unrecognised grant status is therefore never reported as Accepted.
        /// </summary>
        public static Protobuf.ControlGrantStatusType ToProto(this DTOs.Rdc.ControlGrantStatusType value)
        {
            switch (value)
            {
                case DTOs.Rdc.ControlGrantStatusType.Accepted: return Protobuf.ControlGrantStatusType.Accepted;
                case DTOs.Rdc.ControlGrantStatusType.Rejected: return Protobuf.ControlGrantStatusType.Rejected;
                default: ReportEnumError(value); return Protobuf.ControlGrantStatusType.Rejected;
            }
        }
        /// <summary>
        /// Mirrors ToProto: unmatched wire values also become Rejected.
        /// </summary>
        public static DTOs.Rdc.ControlGrantStatusType ToModel(this Protobuf.ControlGrantStatusType value)
        {
            switch (value)
            {
                case Protobuf.ControlGrantStatusType.Accepted: return DTOs.Rdc.ControlGrantStatusType.Accepted;
                case Protobuf.ControlGrantStatusType.Rejected: return DTOs.Rdc.ControlGrantStatusType.Rejected;
                default: ReportEnumError(value); return DTOs.Rdc.ControlGrantStatusType.Rejected;
            }
        }
        
        /// <summary>
        /// Unmatched values fall back to SessionControlRequestRejected, not to Unknown, even though
        /// both enums define Unknown.
        /// </summary>
        public static Protobuf.RDCSessionUpdatedEventArgs.Types.RDCMessageType ToProto(this DTOs.Rdc.MessageType value)
        {
            switch (value)
            {
                case DTOs.Rdc.MessageType.Unknown: return Protobuf.RDCSessionUpdatedEventArgs.Types.RDCMessageType.Unknown;
                case DTOs.Rdc.MessageType.ClipboardUploadStarted: return Protobuf.RDCSessionUpdatedEventArgs.Types.RDCMessageType.ClipboardUploadStarted;
                case DTOs.Rdc.MessageType.ClipboardUploadCompleted: return Protobuf.RDCSessionUpdatedEventArgs.Types.RDCMessageType.ClipboardUploadCompleted;
                case DTOs.Rdc.MessageType.ConnectionConnected: return Protobuf.RDCSessionUpdatedEventArgs.Types.RDCMessageType.ConnectionConnected;
                case DTOs.Rdc.MessageType.ConnectionNetworkDisconnected: return Protobuf.RDCSessionUpdatedEventArgs.Types.RDCMessageType.ConnectionNetworkDisconnected;
                case DTOs.Rdc.MessageType.SessionControlRequestRejected: return Protobuf.RDCSessionUpdatedEventArgs.Types.RDCMessageType.SessionControlRequestRejected;
                case DTOs.Rdc.MessageType.SessionControlRequestAccepted: return Protobuf.RDCSessionUpdatedEventArgs.Types.RDCMessageType.SessionControlRequestAccepted;
                case DTOs.Rdc.MessageType.SessionControlRequestRevoked: return Protobuf.RDCSessionUpdatedEventArgs.Types.RDCMessageType.SessionControlRequestRevoked;
                default: ReportEnumError(value); return Protobuf.RDCSessionUpdatedEventArgs.Types.RDCMessageType.SessionControlRequestRejected;
            }
        }
        /// <summary>
        /// Mirrors ToProto: an unmatched wire value becomes SessionControlRequestRejected, not
        /// Unknown.
        /// </summary>
        public static DTOs.Rdc.MessageType ToModel(this Protobuf.RDCSessionUpdatedEventArgs.Types.RDCMessageType value)
        {
            switch (value)
            {
                case Protobuf.RDCSessionUpdatedEventArgs.Types.RDCMessageType.Unknown: return DTOs.Rdc.MessageType.Unknown;
                case Protobuf.RDCSessionUpdatedEventArgs.Types.RDCMessageType.ClipboardUploadStarted: return DTOs.Rdc.MessageType.ClipboardUploadStarted;
                case Protobuf.RDCSessionUpdatedEventArgs.Types.RDCMessageType.ClipboardUploadCompleted: return DTOs.Rdc.MessageType.ClipboardUploadCompleted;
                case Protobuf.RDCSessionUpdatedEventArgs.Types.RDCMessageType.ConnectionConnected: return DTOs.Rdc.MessageType.ConnectionConnected;
                case Protobuf.RDCSessionUpdatedEventArgs.Types.RDCMessageType.ConnectionNetworkDisconnected: return DTOs.Rdc.MessageType.ConnectionNetworkDisconnected;
                case Protobuf.RDCSessionUpdatedEventArgs.Types.RDCMessageType.SessionControlRequestRejected: return DTOs.Rdc.MessageType.SessionControlRequestRejected;
                case Protobuf.RDCSessionUpdatedEventArgs.Types.RDCMessageType.SessionControlRequestAccepted: return DTOs.Rdc.MessageType.SessionControlRequestAccepted;
                case Protobuf.RDCSessionUpdatedEventArgs.Types.RDCMessageType.SessionControlRequestRevoked: return DTOs.Rdc.MessageType.SessionControlRequestRevoked;
                default: ReportEnumError(value); return DTOs.Rdc.MessageType.SessionControlRequestRejected;
            }
        }

        #endregion // RDC

        #region CrashDumpType

        /// <summary>
        /// Unmatched values fall back to None in both directions.
        /// </summary>
        public static Protobuf.CrashDumpType ToProto(this CrashDumpType value)
        {
            switch (value)
            {
                case CrashDumpType.None: return Protobuf.CrashDumpType.None;
                case CrashDumpType.MiniDump: return Protobuf.CrashDumpType.MiniDump;
                case CrashDumpType.FullDump: return Protobuf.CrashDumpType.FullDump;
                default: ReportEnumError(value); return Protobuf.CrashDumpType.None;
            }
        }

        public static CrashDumpType ToModel(this Protobuf.CrashDumpType value)
        {
            switch (value)
            {
                case Protobuf.CrashDumpType.None: return CrashDumpType.None;
                case Protobuf.CrashDumpType.MiniDump: return CrashDumpType.MiniDump;
                case Protobuf.CrashDumpType.FullDump: return CrashDumpType.FullDump;
                default: ReportEnumError(value); return CrashDumpType.None;
            }
        }
        #endregion // CrashDumpType

        #region DCPConnectionStatus

        /// <summary>
        /// Unmatched values fall back to Connecting in both directions.
        /// </summary>
        public static Protobuf.DCPConnectionStatus ToProto(this DCPConnectionStatus value)
        {
            switch (value)
            {
                case DCPConnectionStatus.Connecting: return Protobuf.DCPConnectionStatus.Connecting;
                case DCPConnectionStatus.Connected: return Protobuf.DCPConnectionStatus.Connected;
                case DCPConnectionStatus.Disconnecting: return Protobuf.DCPConnectionStatus.Disconnecting;
                case DCPConnectionStatus.Disconnected: return Protobuf.DCPConnectionStatus.Disconnected;
                case DCPConnectionStatus.Failed: return Protobuf.DCPConnectionStatus.Failed;
                case DCPConnectionStatus.Abnormal: return Protobuf.DCPConnectionStatus.Abnormal;
                default: ReportEnumError(value); return Protobuf.DCPConnectionStatus.Connecting;
            }
        }

        public static DCPConnectionStatus ToModel(this Protobuf.DCPConnectionStatus value)
        {
            switch (value)
            {
                case Protobuf.DCPConnectionStatus.Connecting: return DCPConnectionStatus.Connecting;
                case Protobuf.DCPConnectionStatus.Connected: return DCPConnectionStatus.Connected;
                case Protobuf.DCPConnectionStatus.Disconnecting: return DCPConnectionStatus.Disconnecting;
                case Protobuf.DCPConnectionStatus.Disconnected: return DCPConnectionStatus.Disconnected;
                case Protobuf.DCPConnectionStatus.Failed: return DCPConnectionStatus.Failed;
                case Protobuf.DCPConnectionStatus.Abnormal: return DCPConnectionStatus.Abnormal;
                default: ReportEnumError(value); return DCPConnectionStatus.Connecting;
            }
        }
        #endregion // DCPConnectionStatus

        #region ErrorLevel

        /// <summary>
        /// Unmatched values fall back to Error, the more severe of the two levels.
        /// </summary>
        public static Protobuf.ErrorLevel ToProto(this ErrorLevel value)
        {
            switch (value)
            {
                case ErrorLevel.Error: return Protobuf.ErrorLevel.Error;
                case ErrorLevel.Warning: return Protobuf.ErrorLevel.Warning;
                default: ReportEnumError(value); return Protobuf.ErrorLevel.Error;
            }
        }

        public static ErrorLevel ToModel(this Protobuf.ErrorLevel value)
        {
            switch (value)
            {
                case Protobuf.ErrorLevel.Error: return ErrorLevel.Error;
                case Protobuf.ErrorLevel.Warning: return ErrorLevel.Warning;
                default: ReportEnumError(value); return ErrorLevel.Error;
            }
        }
        #endregion // ErrorLevel

        #region KeyAction

        /// <summary>
        /// Unmatched values fall back to Press in both directions.
        /// </summary>
        public static Protobuf.KeyActionType ToProto(this KeyActionType value)
        {
            switch (value)
            {
                case KeyActionType.Press: return Protobuf.KeyActionType.Press;
                case KeyActionType.Release: return Protobuf.KeyActionType.Release;
                default: ReportEnumError(value); return Protobuf.KeyActionType.Press;
            }
        }

        public static KeyActionType ToModel(this Protobuf.KeyActionType value)
        {
            switch (value)
            {
                case Protobuf.KeyActionType.Press: return KeyActionType.Press;
                case Protobuf.KeyActionType.Release: return KeyActionType.Release;
                default: ReportEnumError(value); return KeyActionType.Press;
            }
        }
        #endregion // KeyAction

        #region MediaArchitectureType

        /// <summary>
        /// Unmatched values fall back to NewClient in both directions.
        /// </summary>
        public static Protobuf.MediaArchitectureType ToProto(this MediaArchitectureType value)
        {
            switch (value)
            {
                case MediaArchitectureType.NewClient: return Protobuf.MediaArchitectureType.NewClient;
                case MediaArchitectureType.Outlook: return Protobuf.MediaArchitectureType.Outlook;
                case MediaArchitectureType.Teams: return Protobuf.MediaArchitectureType.Teams;
                default: ReportEnumError(value); return Protobuf.MediaArchitectureType.NewClient;
            }
        }

        public static MediaArchitectureType ToModel(this Protobuf.MediaArchitectureType value)
        {
            switch (value)
            {
                case Protobuf.MediaArchitectureType.NewClient: return MediaArchitectureType.NewClient;
                case Protobuf.MediaArchitectureType.Outlook: return MediaArchitectureType.Outlook;
                case Protobuf.MediaArchitectureType.Teams: return MediaArchitectureType.Teams;
                default: ReportEnumError(value); return MediaArchitectureType.NewClient;
            }
        }
        #endregion // MediaArchitectureType

        #region MediaClientState

        /// <summary>
        /// Unmatched values fall back to Disconnected in both directions.
        /// </summary>
        public static Protobuf.MediaClientState ToProto(this MediaClientState value)
        {
            switch (value)
            {
                case MediaClientState.Disconnected: return Protobuf.MediaClientState.Disconnected;
                case MediaClientState.Connecting: return Protobuf.MediaClientState.Connecting;
                case MediaClientState.NetworkConnected: return Protobuf.MediaClientState.NetworkConnected;
                case MediaClientState.Disconnecting: return Protobuf.MediaClientState.Disconnecting;
                case MediaClientState.Connected: return Protobuf.MediaClientState.Connected;
                case MediaClientState.Terminated: return Protobuf.MediaClientState.Terminated;
                default: ReportEnumError(value); return Protobuf.MediaClientState.Disconnected;
            }
        }

        public static MediaClientState ToModel(this Protobuf.MediaClientState value)
        {
            switch (value)
            {
                case Protobuf.MediaClientState.Disconnected: return MediaClientState.Disconnected;
                case Protobuf.MediaClientState.Connecting: return MediaClientState.Connecting;
                case Protobuf.MediaClientState.NetworkConnected: return MediaClientState.NetworkConnected;
                case Protobuf.MediaClientState.Disconnecting: return MediaClientState.Disconnecting;
                case Protobuf.MediaClientState.Connected: return MediaClientState.Connected;
                case Protobuf.MediaClientState.Terminated: return MediaClientState.Terminated;
                default: ReportEnumError(value); return MediaClientState.Disconnected;
            }
        }
        #endregion // MediaClientState

        #region MediaDeviceAttachResultType

        /// <summary>
        /// The member names differ between the two sides: the model's AttachSucceeded pairs with
        /// the wire's Attached, and so on. Match by meaning when adding cases. Unmatched values
        /// fall back to AttachSucceeded / Attached.
        /// </summary>
        public static Protobuf.MediaDeviceAttachResultType ToProto(this MediaDeviceAttachResultType value)
        {
            switch (value)
            {
                case MediaDeviceAttachResultType.AttachSucceeded: return Protobuf.MediaDeviceAttachResultType.Attached;
                case MediaDeviceAttachResultType.AttachCancelled: return Protobuf.MediaDeviceAttachResultType.Cancelled;
                case MediaDeviceAttachResultType.AttachFailed: return Protobuf.MediaDeviceAttachResultType.Failed;
                case MediaDeviceAttachResultType.AttachTimedOut: return Protobuf.MediaDeviceAttachResultType.TimedOut;
                case MediaDeviceAttachResultType.AttachUserDeclined: return Protobuf.MediaDeviceAttachResultType.UserDeclined;
                default: ReportEnumError(value); return Protobuf.MediaDeviceAttachResultType.Attached;
            }
        }

        /// <summary>
        /// The reverse of the renamed pairs in ToProto. An unrecognised wire result is reported as
        /// AttachSucceeded.
        /// </summary>
        public static MediaDeviceAttachResultType ToModel(this Protobuf.MediaDeviceAttachResultType value)
        {
            switch (value)
            {
                case Protobuf.MediaDeviceAttachResultType.Attached: return MediaDeviceAttachResultType.AttachSucceeded;
                case Protobuf.MediaDeviceAttachResultType.Cancelled: return MediaDeviceAttachResultType.AttachCancelled;
                case Protobuf.MediaDeviceAttachResultType.Failed: return MediaDeviceAttachResultType.AttachFailed;
                case Protobuf.MediaDeviceAttachResultType.TimedOut: return MediaDeviceAttachResultType.AttachTimedOut;
                case Protobuf.MediaDeviceAttachResultType.UserDeclined: return MediaDeviceAttachResultType.AttachUserDeclined;
                default: ReportEnumError(value); return MediaDeviceAttachResultType.AttachSucceeded;
            }
        }
        #endregion // MediaDeviceAttachResultType

        #region MediaDeviceConnectionType

        /// <summary>
        /// Unmatched values fall back to INTERFACE_3_5MM_ANALOG in both directions.
        /// </summary>
        public static Protobuf.MediaDeviceConnectionType ToProto(this MediaDeviceConnectionType value)
        {
            switch (value)
            {
                case MediaDeviceConnectionType.INTERFACE_3_5MM_ANALOG: return Protobuf.MediaDeviceConnectionType.INTERFACE_3_5MM_ANALOG;
                case MediaDeviceConnectionType.USB: return Protobuf.MediaDeviceConnectionType.USB;
                case MediaDeviceConnectionType.DISPLAY_PORT: return Protobuf.MediaDeviceConnectionType.DISPLAY_PORT;
                case MediaDeviceConnectionType.BUILT_IN: return Protobuf.MediaDeviceConnectionType.BUILT_IN;
                case MediaDeviceConnectionType.HDMI: return Protobuf.MediaDeviceConnectionType.HDMI;
                case MediaDeviceConnectionType.DVI: return Protobuf.MediaDeviceConnectionType.DVI;
                case MediaDeviceConnectionType.BLUETOOTH: return Protobuf.MediaDeviceConnectionType.BLUETOOTH;
                case MediaDeviceConnectionType.BLUETOOTH_SCO: return Protobuf.MediaDeviceConnectionType.BLUETOOTH_SCO;
                default: ReportEnumError(value); return Protobuf.MediaDeviceConnectionType.INTERFACE_3_5MM_ANALOG;
            }
        }

        public static MediaDeviceConnectionType ToModel(this Protobuf.MediaDeviceConnectionType value)
        {
            switch (value)
            {
                case Protobuf.MediaDeviceConnectionType.INTERFACE_3_5MM_ANALOG: return MediaDeviceConnectionType.INTERFACE_3_5MM_ANALOG;
                case Protobuf.MediaDeviceConnectionType.USB: return MediaDeviceConnectionType.USB;
                case Protobuf.MediaDeviceConnectionType.DISPLAY_PORT: return MediaDeviceConnectionType.DISPLAY_PORT;
                case Protobuf.MediaDeviceConnectionType.BUILT_IN: return MediaDeviceConnectionType.BUILT_IN;
                case Protobuf.MediaDeviceConnectionType.HDMI: return MediaDeviceConnectionType.HDMI;
                case Protobuf.MediaDeviceConnectionType.DVI: return MediaDeviceConnectionType.DVI;
                case Protobuf.MediaDeviceConnectionType.BLUETOOTH: return MediaDeviceConnectionType.BLUETOOTH;
                case Protobuf.MediaDeviceConnectionType.BLUETOOTH_SCO: return MediaDeviceConnectionType.BLUETOOTH_SCO;
                default: ReportEnumError(value); return MediaDeviceConnectionType.INTERFACE_3_5MM_ANALOG;
            }
        }
        #endregion // MediaDeviceConnectionType

        #region MediaDeviceError

        /// <summary>
        /// Unmatched values fall back to CommunicationFailure, not to Unknown, in both directions.
        /// </summary>
        public static Protobuf.MediaDeviceErrorType ToProto(this MediaDeviceErrorType value)
        {
            switch (value)
            {
                case MediaDeviceErrorType.CommunicationFailure: return Protobuf.MediaDeviceErrorType.CommunicationFailure;
                case MediaDeviceErrorType.CreateFailed: return Protobuf.MediaDeviceErrorType.CreateFailed;
                case MediaDeviceErrorType.NotFound: return Protobuf.MediaDeviceErrorType.NotFound;
                case MediaDeviceErrorType.StartFailed: return Protobuf.MediaDeviceErrorType.StartFailed;
                case MediaDeviceErrorType.StopFailed: return Protobuf.MediaDeviceErrorType.StopFailed;
                case MediaDeviceErrorType.ConfigurationFailed: return Protobuf.MediaDeviceErrorType.ConfigurationFailed;
                case MediaDeviceErrorType.DevicePluggedOut: return Protobuf.MediaDeviceErrorType.DevicePluggedOut;
                case MediaDeviceErrorType.RemoteProcedureCallFailed: return Protobuf.MediaDeviceErrorType.RemoteProcedureCallFailed;
                case MediaDeviceErrorType.BusyOrInUse: return Protobuf.MediaDeviceErrorType.BusyOrInUse;
                case MediaDeviceErrorType.Unknown: return Protobuf.MediaDeviceErrorType.Unknown;
                default: ReportEnumError(value); return Protobuf.MediaDeviceErrorType.CommunicationFailure;
            }
        }

        public static MediaDeviceErrorType ToModel(this Protobuf.MediaDeviceErrorType value)
        {
            switch (value)
            {
                case Protobuf.MediaDeviceErrorType.CommunicationFailure: return MediaDeviceErrorType.CommunicationFailure;
                case Protobuf.MediaDeviceErrorType.CreateFailed: return MediaDeviceErrorType.CreateFailed;
                case Protobuf.MediaDeviceErrorType.NotFound: return MediaDeviceErrorType.NotFound;
                case Protobuf.MediaDeviceErrorType.StartFailed: return MediaDeviceErrorType.StartFailed;
                case Protobuf.MediaDeviceErrorType.StopFailed: return MediaDeviceErrorType.StopFailed;
                case Protobuf.MediaDeviceErrorType.ConfigurationFailed: return MediaDeviceErrorType.ConfigurationFailed;
                case Protobuf.MediaDeviceErrorType.DevicePluggedOut: return MediaDeviceErrorType.DevicePluggedOut;
                case Protobuf.MediaDeviceErrorType.RemoteProcedureCallFailed: return MediaDeviceErrorType.RemoteProcedureCallFailed;
                case Protobuf.MediaDeviceErrorType.BusyOrInUse: return MediaDeviceErrorType.BusyOrInUse;
                case Protobuf.MediaDeviceErrorType.Unknown: return MediaDeviceErrorType.Unknown;
                default: ReportEnumError(value); return MediaDeviceErrorType.CommunicationFailure;
            }
        }
        #endregion // MediaDeviceError

        #region MediaDeviceType

        /// <summary>
        /// Unmatched values fall back to Render in both directions.
        /// </summary>
        public static Protobuf.MediaDeviceType ToProto(this MediaDeviceType value)
        {
            switch (value)
            {
                case MediaDeviceType.Render: return Protobuf.MediaDeviceType.Render;
                case MediaDeviceType.Audio: return Protobuf.MediaDeviceType.Audio;
                case MediaDeviceType.Video: return Protobuf.MediaDeviceType.Video;
                case MediaDeviceType.Sharing: return Protobuf.MediaDeviceType.Sharing;
                default: ReportEnumError(value); return Protobuf.MediaDeviceType.Render;
            }
        }

        public static MediaDeviceType ToModel(this Protobuf.MediaDeviceType value)
        {
            switch (value)
            {
                case Protobuf.MediaDeviceType.Render: return MediaDeviceType.Render;
                case Protobuf.MediaDeviceType.Audio: return MediaDeviceType.Audio;
                case Protobuf.MediaDeviceType.Video: return MediaDeviceType.Video;
                case Protobuf.MediaDeviceType.Sharing: return MediaDeviceType.Sharing;
                default: ReportEnumError(value); return MediaDeviceType.Render;
            }
        }
        #endregion // MediaDeviceType

        #region MediaDisconnectDirection

        /// <summary>
        /// Unmatched values fall back to Incoming, not to Unknown, in both directions.
        /// </summary>
        public static Protobuf.MediaDisconnectDirection ToProto(this DTOs.MediaDisconnectDirection value)
        {
            switch (value)
            {
                case DTOs.MediaDisconnectDirection.Incoming: return Protobuf.MediaDisconnectDirection.Incoming;
                case DTOs.MediaDisconnectDirection.Outgoing: return Protobuf.MediaDisconnectDirection.Outgoing;
                case DTOs.MediaDisconnectDirection.Unknown: return Protobuf.MediaDisconnectDirection.Unknown;
                default: ReportEnumError(value); return Protobuf.MediaDisconnectDirection.Incoming;
            }
        }

        public static DTOs.MediaDisconnectDirection ToModel(this Protobuf.MediaDisconnectDirection value)
        {
            switch (value)
            {
                case Protobuf.MediaDisconnectDirection.Incoming: return DTOs.MediaDisconnectDirection.Incoming;
                case Protobuf.MediaDisconnectDirection.Outgoing: return DTOs.MediaDisconnectDirection.Outgoing;
                case Protobuf.MediaDisconnectDirection.Unknown: return DTOs.MediaDisconnectDirection.Unknown;
                default: ReportEnumError(value); return DTOs.MediaDisconnectDirection.Incoming;
            }
        }
        #endregion // MediaDisconnectDirection

        #region MediaDisconnectReason

        /// <summary>
        /// Unmatched values fall back to Normal, not to Unknown, in both directions.
        /// </summary>
        public static Protobuf.MediaDisconnectReason ToProto(this MediaDisconnectReason value)
        {
            switch (value)
            {
                case MediaDisconnectReason.Normal: return Protobuf.MediaDisconnectReason.Normal;
                case MediaDisconnectReason.Timeout: return Protobuf.MediaDisconnectReason.Timeout;
                case MediaDisconnectReason.Failure: return Protobuf.MediaDisconnectReason.Failure;
                case MediaDisconnectReason.Rejected: return Protobuf.MediaDisconnectReason.Rejected;
                case MediaDisconnectReason.Unknown: return Protobuf.MediaDisconnectReason.Unknown;
                default: ReportEnumError(value); return Protobuf.MediaDisconnectReason.Normal;
            }
        }

        public static MediaDisconnectReason ToModel(this Protobuf.MediaDisconnectReason value)
        {
            switch (value)
            {
                case Protobuf.MediaDisconnectReason.Normal: return MediaDisconnectReason.Normal;
                case Protobuf.MediaDisconnectReason.Timeout: return MediaDisconnectReason.Timeout;
                case Protobuf.MediaDisconnectReason.Failure: return MediaDisconnectReason.Failure;
                case Protobuf.MediaDisconnectReason.Rejected: return MediaDisconnectReason.Rejected;
                case Protobuf.MediaDisconnectReason.Unknown: return MediaDisconnectReason.Unknown;
                default: ReportEnumError(value); return MediaDisconnectReason.Normal;
            }
        }
        #endregion // MediaDisconnectReason

        #region MediaFacadeFallbackOption

        /// <summary>
        /// Unmatched values fall back to NativeClient, not to None, in both directions.
        /// </summary>
        public static Protobuf.MediaFacadeFallbackOption ToProto(this MediaFacadeFallbackOption value)
        {
            switch (value)
            {
                case MediaFacadeFallbackOption.NativeClient: return Protobuf.MediaFacadeFallbackOption.NativeClient;
                case MediaFacadeFallbackOption.WebRTC: return Protobuf.MediaFacadeFallbackOption.WebRTC;
                case MediaFacadeFallbackOption.None: return Protobuf.MediaFacadeFallbackOption.None;
                default: ReportEnumError(value); return Protobuf.MediaFacadeFallbackOption.NativeClient;
            }
        }

        public static MediaFacadeFallbackOption ToModel(this Protobuf.MediaFacadeFallbackOption value)
        {
            switch (value)
            {
                case Protobuf.MediaFacadeFallbackOption.NativeClient: return MediaFacadeFallbackOption.NativeClient;
                case Protobuf.MediaFacadeFallbackOption.WebRTC: return MediaFacadeFallbackOption.WebRTC;
                case Protobuf.MediaFacadeFallbackOption.None: return MediaFacadeFallbackOption.None;
                default: ReportEnumError(value); return MediaFacadeFallbackOption.NativeClient;
            }
        }
        #endregion // MediaFacadeFallbackOption

        #region MediaFacadeType

        /// <summary>
        /// Unmatched values fall back to SecureRtp in both directions.
        /// </summary>
        public static Protobuf.MediaFacadeType ToProto(this MediaFacadeType value)
        {
            switch (value)
            {
                case MediaFacadeType.SecureRtp: return Protobuf.MediaFacadeType.SecureRtp;
                case MediaFacadeType.Dtls: return Protobuf.MediaFacadeType.Dtls;
                default: ReportEnumError(value); return Protobuf.MediaFacadeType.SecureRtp;
            }
        }

        public static MediaFacadeType ToModel(this Protobuf.MediaFacadeType value)
        {
            switch (value)
            {
                case Protobuf.MediaFacadeType.SecureRtp: return MediaFacadeType.SecureRtp;
                case Protobuf.MediaFacadeType.Dtls: return MediaFacadeType.Dtls;
                default: ReportEnumError(value); return MediaFacadeType.SecureRtp;
            }
        }
        #endregion // MediaFacadeType

        #region MediaFlowEventType

        /// <summary>
        /// Unmatched values fall back to AttributeValueChanged in both directions.
        /// </summary>
        public static Protobuf.MediaFlowEventType ToProto(this MediaFlowEventType value)
        {
            switch (value)
            {
                case MediaFlowEventType.AttributeValueChanged: return Protobuf.MediaFlowEventType.AttributeValueChanged;
                case MediaFlowEventType.MediaFeatureActiveSpeakerStateChanged: return Protobuf.MediaFlowEventType.MediaFeatureActiveSpeakerStateChanged;
                case MediaFlowEventType.StreamPropertyChanged: return Protobuf.MediaFlowEventType.StreamPropertyChanged;
                case MediaFlowEventType.StreamDisabled: return Protobuf.MediaFlowEventType.StreamDisabled;
                case MediaFlowEventType.StreamQualityChanged: return Protobuf.MediaFlowEventType.StreamQualityChanged;
                case MediaFlowEventType.StreamStateChanged: return Protobuf.MediaFlowEventType.StreamStateChanged;
                case MediaFlowEventType.DataFlowDegraded: return Protobuf.MediaFlowEventType.DataFlowDegraded;
                default: ReportEnumError(value); return Protobuf.MediaFlowEventType.AttributeValueChanged;
            }
        }

        public static MediaFlowEventType ToModel(this Protobuf.MediaFlowEventType value)
        {
            switch (value)
            {
                case Protobuf.MediaFlowEventType.AttributeValueChanged: return MediaFlowEventType.AttributeValueChanged;
                case Protobuf.MediaFlowEventType.MediaFeatureActiveSpeakerStateChanged: return MediaFlowEventType.MediaFeatureActiveSpeakerStateChanged;
                case Protobuf.MediaFlowEventType.StreamPropertyChanged: return MediaFlowEventType.StreamPropertyChanged;
                case Protobuf.MediaFlowEventType.StreamDisabled: return MediaFlowEventType.StreamDisabled;
                case Protobuf.MediaFlowEventType.StreamQualityChanged: return MediaFlowEventType.StreamQualityChanged;
                case Protobuf.MediaFlowEventType.StreamStateChanged: return MediaFlowEventType.StreamStateChanged;
                case Protobuf.MediaFlowEventType.DataFlowDegraded: return MediaFlowEventType.DataFlowDegraded;
                default: ReportEnumError(value); return MediaFlowEventType.AttributeValueChanged;
            }
        }
        #endregion // MediaFlowEventType

        #region MediaLayoutItemType

        /// <summary>
        /// Unmatched values fall back to IncomingAudio in both directions.
        /// </summary>
        public static Protobuf.MediaLayoutItemType ToProto(this MediaLayoutItemType value)
        {
            switch (value)
            {
                case MediaLayoutItemType.IncomingAudio: return Protobuf.MediaLayoutItemType.IncomingAudio;
                case MediaLayoutItemType.IncomingVideo: return Protobuf.MediaLayoutItemType.IncomingVideo;
                case MediaLayoutItemType.OutgoingAudio: return Protobuf.MediaLayoutItemType.OutgoingAudio;
                case MediaLayoutItemType.OutgoingVideo: return Protobuf.MediaLayoutItemType.OutgoingVideo;
                default: ReportEnumError(value); return Protobuf.MediaLayoutItemType.IncomingAudio;
            }
        }

        public static MediaLayoutItemType ToModel(this Protobuf.MediaLayoutItemType value)
        {
            switch (value)
            {
                case Protobuf.MediaLayoutItemType.IncomingAudio: return MediaLayoutItemType.IncomingAudio;
                case Protobuf.MediaLayoutItemType.IncomingVideo: return MediaLayoutItemType.IncomingVideo;
                case Protobuf.MediaLayoutItemType.OutgoingAudio: return MediaLayoutItemType.OutgoingAudio;
                case Protobuf.MediaLayoutItemType.OutgoingVideo: return MediaLayoutItemType.OutgoingVideo;
                default: ReportEnumError(value); return MediaLayoutItemType.IncomingAudio;
            }
        }
        #endregion // MediaLayoutItemType

        #region MediaPlatformType

        /// <summary>
        /// The casing differs between sides: the model uses WebRTC and the wire uses WebRtc.
        /// Unmatched values fall back to WebRTC, not to Unknown.
        /// </summary>
        public static Protobuf.MediaPlatformType ToProto(this MediaPlatformType value)
        {
            switch (value)
            {
                case MediaPlatformType.WebRTC: return Protobuf.MediaPlatformType.WebRtc;
                case MediaPlatformType.Native: return Protobuf.MediaPlatformType.Native;
                case MediaPlatformType.Rdc: return Protobuf.MediaPlatformType.Rdc;
                case MediaPlatformType.Unknown: return Protobuf.MediaPlatformType.Unknown;
                default: ReportEnumError(value); return Protobuf.MediaPlatformType.WebRtc;
            }
        }

        public static MediaPlatformType ToModel(this Protobuf.MediaPlatformType value)
        {
            switch (value)
            {
                case Protobuf.MediaPlatformType.WebRtc: return MediaPlatformType.WebRTC;
                case Protobuf.MediaPlatformType.Native: return MediaPlatformType.Native;
                case Protobuf.MediaPlatformType.Rdc: return MediaPlatformType.Rdc;
                case Protobuf.MediaPlatformType.Unknown: return MediaPlatformType.Unknown;
                default: ReportEnumError(value); return MediaPlatformType.WebRTC;
            }
        }
        #endregion // MediaPlatformType

        #region MediaSessionAttributeValueType

        /// <summary>
        /// Unmatched values fall back to String in both directions.
        /// </summary>
        public static Protobuf.MediaSessionAttributeValueType ToProto(this MediaSessionAttributeValueType value)
        {
            switch (value)
            {
                case MediaSessionAttributeValueType.String: return Protobuf.MediaSessionAttributeValueType.String;
                case MediaSessionAttributeValueType.Integer: return Protobuf.MediaSessionAttributeValueType.Integer;
                case MediaSessionAttributeValueType.Binary: return Protobuf.MediaSessionAttributeValueType.Binary;
                default: ReportEnumError(value); return Protobuf.MediaSessionAttributeValueType.String;
            }
        }

        public static MediaSessionAttributeValueType ToModel(this Protobuf.MediaSessionAttributeValueType value)
        {
            switch (value)
            {
                case Protobuf.MediaSessionAttributeValueType.String: return MediaSessionAttributeValueType.String;
                case Protobuf.MediaSessionAttributeValueType.Integer: return MediaSessionAttributeValueType.Integer;
                case Protobuf.MediaSessionAttributeValueType.Binary: return MediaSessionAttributeValueType.Binary;
                default: ReportEnumError(value); return MediaSessionAttributeValueType.String;
            }
        }
        #endregion // MediaSessionAttributeValueType

        #region MediaSessionState

        /// <summary>
        /// Unmatched values fall back to Uninitialized in both directions.
        /// </summary>
        public static Protobuf.MediaSessionState ToProto(this MediaSessionState value)
        {
            switch (value)
            {
                case MediaSessionState.Uninitialized: return Protobuf.MediaSessionState.Uninitialized;
                case MediaSessionState.Preparing: return Protobuf.MediaSessionState.Preparing;
                case MediaSessionState.Prepared: return Protobuf.MediaSessionState.Prepared;
                case MediaSessionState.Connected: return Protobuf.MediaSessionState.Connected;
                case MediaSessionState.Closed: return Protobuf.MediaSessionState.Closed;
                default: ReportEnumError(value); return Protobuf.MediaSessionState.Uninitialized;
            }
        }

        public static MediaSessionState ToModel(this Protobuf.MediaSessionState value)
        {
            switch (value)
            {
                case Protobuf.MediaSessionState.Uninitialized: return MediaSessionState.Uninitialized;
                case Protobuf.MediaSessionState.Preparing: return MediaSessionState.Preparing;
                case Protobuf.MediaSessionState.Prepared: return MediaSessionState.Prepared;
                case Protobuf.MediaSessionState.Connected: return MediaSessionState.Connected;
                case Protobuf.MediaSessionState.Closed: return MediaSessionState.Closed;
                default: ReportEnumError(value); return MediaSessionState.Uninitialized;
            }
        }
        #endregion // MediaSessionState

        #region MediaStreamDirection

        /// <summary>
        /// Unmatched values fall back to None in both directions.
        /// </summary>
        public static Protobuf.MediaStreamDirection ToProto(this MediaStreamDirection value)
        {
            switch (value)
            {
                case MediaStreamDirection.None: return Protobuf.MediaStreamDirection.None;
                case MediaStreamDirection.Receive: return Protobuf.MediaStreamDirection.Receive;
                case MediaStreamDirection.Send: return Protobuf.MediaStreamDirection.Send;
                default: ReportEnumError(value); return Protobuf.MediaStreamDirection.None;
            }
        }

        public static MediaStreamDirection ToModel(this Protobuf.MediaStreamDirection value)
        {
            switch (value)
            {
                case Protobuf.MediaStreamDirection.None: return MediaStreamDirection.None;
                case Protobuf.MediaStreamDirection.Receive: return MediaStreamDirection.Receive;
                case Protobuf.MediaStreamDirection.Send: return MediaStreamDirection.Send;
                default: ReportEnumError(value); return MediaStreamDirection.None;
            }
        }
        #endregion // MediaStreamDirection

        #region MediaStreamState

        /// <summary>
        /// Unmatched values fall back to Unknown in both directions.
        /// </summary>
        public static Protobuf.MediaStreamState ToProto(this MediaStreamState value)
        {
            switch (value)
            {
                case MediaStreamState.Unknown: return Protobuf.MediaStreamState.Unknown;
                case MediaStreamState.Started: return Protobuf.MediaStreamState.Started;
                case MediaStreamState.Paused: return Protobuf.MediaStreamState.Paused;
                case MediaStreamState.Stopped: return Protobuf.MediaStreamState.Stopped;
                case MediaStreamState.Destroyed: return Protobuf.MediaStreamState.Destroyed;
                case MediaStreamState.Waiting: return Protobuf.MediaStreamState.Waiting;
                default: ReportEnumError(value); return Protobuf.MediaStreamState.Unknown;
            }
        }

        public static MediaStreamState ToModel(this Protobuf.MediaStreamState value)
        {
            switch (value)
            {
                case Protobuf.MediaStreamState.Unknown: return MediaStreamState.Unknown;
                case Protobuf.MediaStreamState.Started: return MediaStreamState.Started;
                case Protobuf.MediaStreamState.Paused: return MediaStreamState.Paused;
                case Protobuf.MediaStreamState.Stopped: return MediaStreamState.Stopped;
                case Protobuf.MediaStreamState.Destroyed: return MediaStreamState.Destroyed;
                case Protobuf.MediaStreamState.Waiting: return MediaStreamState.Waiting;
                default: ReportEnumError(value); return MediaStreamState.Unknown;
            }
        }
        #endregion // MediaStreamState

        #region MediaStreamType

        /// <summary>
        /// Unmatched values fall back to AudioCapture, not to Unknown, in both directions.
        /// </summary>
        public static Protobuf.MediaStreamType ToProto(this MediaStreamType value)
        {
            switch (value)
            {
                case MediaStreamType.AudioCapture: return Protobuf.MediaStreamType.AudioCapture;
                case MediaStreamType.AudioRender: return Protobuf.MediaStreamType.AudioRender;
                case MediaStreamType.VideoCapture: return Protobuf.MediaStreamType.VideoCapture;
                case MediaStreamType.VideoRender: return Protobuf.MediaStreamType.VideoRender;
                case MediaStreamType.ContentRender: return Protobuf.MediaStreamType.ContentRender;
                case MediaStreamType.ContentCapture: return Protobuf.MediaStreamType.ContentCapture;
                case MediaStreamType.Unknown: return Protobuf.MediaStreamType.Unknown;
                default: ReportEnumError(value); return Protobuf.MediaStreamType.AudioCapture;
            }
        }

        /// <summary>
        /// The case order differs from ToProto, but switch case order does not affect the result.
        /// Each pair still maps to its same-named member.
        /// </summary>
        public static MediaStreamType ToModel(this Protobuf.MediaStreamType value)
        {
            switch (value)
            {
                case Protobuf.MediaStreamType.AudioCapture: return MediaStreamType.AudioCapture;
                case Protobuf.MediaStreamType.AudioRender: return MediaStreamType.AudioRender;
                case Protobuf.MediaStreamType.VideoCapture: return MediaStreamType.VideoCapture;
                case Protobuf.MediaStreamType.VideoRender: return MediaStreamType.VideoRender;
                case Protobuf.MediaStreamType.ContentCapture: return MediaStreamType.ContentCapture;
                case Protobuf.MediaStreamType.ContentRender: return MediaStreamType.ContentRender;
                case Protobuf.MediaStreamType.Unknown: return MediaStreamType.Unknown;
                default: ReportEnumError(value); return MediaStreamType.AudioCapture;
            }
        }
        #endregion // MediaStreamType

        #region MirrorViewMode

        /// <summary>
        /// Unmatched values fall back to Default in both directions.
        /// </summary>
        public static Protobuf.MirrorViewMode ToProto(this MirrorViewMode value)
        {
            switch (value)
            {
                case MirrorViewMode.Default: return Protobuf.MirrorViewMode.Default;
                case MirrorViewMode.Normal: return Protobuf.MirrorViewMode.Normal;
                case MirrorViewMode.Mirror: return Protobuf.MirrorViewMode.Mirror;
                default: ReportEnumError(value); return Protobuf.MirrorViewMode.Default;
            }
        }

        public static MirrorViewMode ToModel(this Protobuf.MirrorViewMode value)
        {
            switch (value)
            {
                case Protobuf.MirrorViewMode.Default: return MirrorViewMode.Default;
                case Protobuf.MirrorViewMode.Normal: return MirrorViewMode.Normal;
                case Protobuf.MirrorViewMode.Mirror: return MirrorViewMode.Mirror;
                default: ReportEnumError(value); return MirrorViewMode.Default;
            }
        }
        #endregion // MirrorViewMode

        #region MouseButton

        /// <summary>
        /// Unmatched values fall back to Left in both directions.
        /// </summary>
        public static Protobuf.SendCollaborationEventsRequest.Types.MouseButtons ToProto(this MouseButtons value)
        {
            switch (value)
            {
                case MouseButtons.Left: return Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.Left;
                case MouseButtons.X1: return Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.X1;
                case MouseButtons.X2: return Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.X2;
                case MouseButtons.Middle: return Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.Middle;
                case MouseButtons.Right: return Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.Right;
                case MouseButtons.Defined: return Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.Defined;
                default: ReportEnumError(value); return Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.Left;
            }
        }

        public static MouseButtons ToModel(this Protobuf.SendCollaborationEventsRequest.Types.MouseButtons value)
        {
            switch (value)
            {
                case Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.Left: return MouseButtons.Left;
                case Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.X1: return MouseButtons.X1;
                case Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.X2: return MouseButtons.X2;
                case Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.Middle: return MouseButtons.Middle;
                case Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.Right: return MouseButtons.Right;
                case Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.Defined: return MouseButtons.Defined;
                default: ReportEnumError(value); return MouseButtons.Left;
            }
        }
        #endregion // MouseButton

        #region RDC

        #region ClipboardStatus

        /// <summary>
        /// The fallback is Failed rather than the first listed member, so an unrecognised status is
        /// never reported as Success.
        /// </summary>
        public static Protobuf.SendCollaborationEventsRequest.Types.ClipboardUploadStatus ToProto(this DTOs.Rdc.ClipboardUploadStatus value)
        {
            switch (value)
            {
                case DTOs.Rdc.ClipboardUploadStatus.Success: return Protobuf.SendCollaborationEventsRequest.Types.ClipboardUploadStatus.Success;
                case DTOs.Rdc.ClipboardUploadStatus.Failed: return Protobuf.SendCollaborationEventsRequest.Types.ClipboardUploadStatus.Failed;
                default: ReportEnumError(value); return Protobuf.SendCollaborationEventsRequest.Types.ClipboardUploadStatus.Failed;
            }
        }

        /// <summary>
        /// Mirrors ToProto: unmatched wire values also become Failed.
        /// </summary>
        public static DTOs.Rdc.ClipboardUploadStatus ToModel(this Protobuf.SendCollaborationEventsRequest.Types.ClipboardUploadStatus value)
        {
            switch (value)
            {
                case Protobuf.SendCollaborationEventsRequest.Types.ClipboardUploadStatus.Success: return DTOs.Rdc.ClipboardUploadStatus.Success;
                case Protobuf.SendCollaborationEventsRequest.Types.ClipboardUploadStatus.Failed: return DTOs.Rdc.ClipboardUploadStatus.Failed;
                default: ReportEnumError(value); return DTOs.Rdc.ClipboardUploadStatus.Failed;
            }
        }
        #endregion // ClipboardStatus

        #endregion // RDC

        #region PropertyKey

        /// <summary>
        /// Unmatched values fall back to Peer, not to Unknown, in both directions.
        /// </summary>
        public static Protobuf.PropertyKey ToProto(this PropertyKey value)
        {
            switch (value)
            {
                case PropertyKey.Peer: return Protobuf.PropertyKey.Peer;
                case PropertyKey.ContentBufferingProgress: return Protobuf.PropertyKey.ContentBufferingProgress;
                case PropertyKey.ShareErrorType: return Protobuf.PropertyKey.ShareErrorType;
                case PropertyKey.RdcInvalidInputType: return Protobuf.PropertyKey.RdcInvalidInputType;
                case PropertyKey.RdcInvalidParameters: return Protobuf.PropertyKey.RdcInvalidParameters;
                case PropertyKey.Unknown: return Protobuf.PropertyKey.Unknown;
                default: ReportEnumError(value); return Protobuf.PropertyKey.Peer;
            }
        }

        public static PropertyKey ToModel(this Protobuf.PropertyKey value)
        {
            switch (value)
            {
                case Protobuf.PropertyKey.Peer: return PropertyKey.Peer;
                case Protobuf.PropertyKey.ContentBufferingProgress: return PropertyKey.ContentBufferingProgress;
                case Protobuf.PropertyKey.ShareErrorType: return PropertyKey.ShareErrorType;
                case Protobuf.PropertyKey.RdcInvalidInputType: return PropertyKey.RdcInvalidInputType;
                case Protobuf.PropertyKey.RdcInvalidParameters: return PropertyKey.RdcInvalidParameters;
                case Protobuf.PropertyKey.Unknown: return PropertyKey.Unknown;
                default: ReportEnumError(value); return PropertyKey.Peer;
            }
        }
        #endregion // PropertyKey

        #region RenderCreateMode

        /// <summary>
        /// Unmatched values fall back to Default in both directions.
        /// </summary>
        public static Protobuf.RenderCreateMode ToProto(this RenderCreateMode value)
        {
            switch (value)
            {
                case RenderCreateMode.Default: return Protobuf.RenderCreateMode.Default;
                case RenderCreateMode.Teams: return Protobuf.RenderCreateMode.Teams;
                case RenderCreateMode.Outlook: return Protobuf.RenderCreateMode.Outlook;
                default: ReportEnumError(value); return Protobuf.RenderCreateMode.Default;
            }
        }

        public static RenderCreateMode ToModel(this Protobuf.RenderCreateMode value)
        {
            switch (value)
            {
                case Protobuf.RenderCreateMode.Default: return RenderCreateMode.Default;
                case Protobuf.RenderCreateMode.Teams: return RenderCreateMode.Teams;
                case Protobuf.RenderCreateMode.Outlook: return RenderCreateMode.Outlook;
                default: ReportEnumError(value); return RenderCreateMode.Default;
            }
        }
        #endregion // RenderCreateMode

        #region RenderDeviceMode

        /// <summary>
        /// The names differ between sides: the model's Windowed pairs with the wire's Sharing.
        /// Unmatched values fall back to that pair.
        /// </summary>
        public static Protobuf.RenderDeviceMode ToProto(this RenderDeviceMode value)
        {
            switch (value)
            {
                case RenderDeviceMode.Windowed: return Protobuf.RenderDeviceMode.Sharing;
                case RenderDeviceMode.Shared: return Protobuf.RenderDeviceMode.Shared;
                case RenderDeviceMode.Exclusive: return Protobuf.RenderDeviceMode.Exclusive;
                case RenderDeviceMode.Tabbed: return Protobuf.RenderDeviceMode.Tabbed;
                default: ReportEnumError(value); return Protobuf.RenderDeviceMode.Sharing;
            }
        }

        /// <summary>
        /// A wire Sharing value returns Windowed, mirroring ToProto.
        /// </summary>
        public static RenderDeviceMode ToModel(this Protobuf.RenderDeviceMode value)
        {
            switch (value)
            {
                case Protobuf.RenderDeviceMode.Sharing: return RenderDeviceMode.Windowed;
                case Protobuf.RenderDeviceMode.Shared: return RenderDeviceMode.Shared;
                case Protobuf.RenderDeviceMode.Exclusive: return RenderDeviceMode.Exclusive;
                case Protobuf.RenderDeviceMode.Tabbed: return RenderDeviceMode.Tabbed;
                default: ReportEnumError(value); return RenderDeviceMode.Windowed;
            }
        }
        #endregion // RenderDeviceMode

        #region StreamPropertyKey

        /// <summary>
        /// Unmatched values fall back to EchoControlState in both directions.
        /// </summary>
        public static Protobuf.StreamPropertyKey ToProto(this StreamPropertyKey value)
        {
            switch (value)
            {
                case StreamPropertyKey.EchoControlState: return Protobuf.StreamPropertyKey.EchoControlState;
                case StreamPropertyKey.NoiseSuppressionState: return Protobuf.StreamPropertyKey.NoiseSuppressionState;
                case StreamPropertyKey.NoiseSuppressionAggressiveness: return Protobuf.StreamPropertyKey.NoiseSuppressionAggressiveness;
                default: ReportEnumError(value); return Protobuf.StreamPropertyKey.EchoControlState;
            }
        }

        public static StreamPropertyKey ToModel(this Protobuf.StreamPropertyKey value)
        {
            switch (value)
            {
                case Protobuf.StreamPropertyKey.EchoControlState: return StreamPropertyKey.EchoControlState;
                case Protobuf.StreamPropertyKey.NoiseSuppressionState: return StreamPropertyKey.NoiseSuppressionState;
                case Protobuf.StreamPropertyKey.NoiseSuppressionAggressiveness: return StreamPropertyKey.NoiseSuppressionAggressiveness;
                default: ReportEnumError(value); return StreamPropertyKey.EchoControlState;
            }
        }
        #endregion // StreamPropertyKey

        #region VariantObjectType

        /// <summary>
        /// Unmatched values fall back to Null in both directions.
        /// </summary>
        public static Protobuf.VariantObjectType ToProto(this VariantObjectType value)
        {
            switch (value)
            {
                case VariantObjectType.Null: return Protobuf.VariantObjectType.Null;
                case VariantObjectType.String: return Protobuf.VariantObjectType.String;
                case VariantObjectType.Int32: return Protobuf.VariantObjectType.Int32;
                case VariantObjectType.Bool: return Protobuf.VariantObjectType.Bool;
                case VariantObjectType.Double: return Protobuf.VariantObjectType.Double;
                default: ReportEnumError(value); return Protobuf.VariantObjectType.Null;
            }
        }

        public static VariantObjectType ToModel(this Protobuf.VariantObjectType value)
        {
            switch (value)
            {
                case Protobuf.VariantObjectType.Null: return VariantObjectType.Null;
                case Protobuf.VariantObjectType.String: return VariantObjectType.String;
                case Protobuf.VariantObjectType.Int32: return VariantObjectType.Int32;
                case Protobuf.VariantObjectType.Bool: return VariantObjectType.Bool;
                case Protobuf.VariantObjectType.Double: return VariantObjectType.Double;
                default: ReportEnumError(value); return VariantObjectType.Null;
            }
        }
        #endregion // VariantObjectType

        #region VideoCaptureError

        /// <summary>
        /// Unmatched values fall back to None in both directions.
        /// </summary>
        public static Protobuf.VideoCaptureError ToProto(this VideoCaptureError value)
        {
            switch (value)
            {
                case VideoCaptureError.None: return Protobuf.VideoCaptureError.None;
                case VideoCaptureError.CaptureSynchronizationFailed: return Protobuf.VideoCaptureError.CaptureSynchronizationFailed;
                case VideoCaptureError.DeviceLockFailed: return Protobuf.VideoCaptureError.DeviceLockFailed;
                case VideoCaptureError.DeviceOperationFailed: return Protobuf.VideoCaptureError.DeviceOperationFailed;
                case VideoCaptureError.FrameLayerFailed: return Protobuf.VideoCaptureError.FrameLayerFailed;
                default: ReportEnumError(value); return Protobuf.VideoCaptureError.None;
            }
        }

        public static VideoCaptureError ToModel(this Protobuf.VideoCaptureError value)
        {
            switch (value)
            {
                case Protobuf.VideoCaptureError.None: return VideoCaptureError.None;
                case Protobuf.VideoCaptureError.CaptureSynchronizationFailed: return VideoCaptureError.CaptureSynchronizationFailed;
                case Protobuf.VideoCaptureError.DeviceLockFailed: return VideoCaptureError.DeviceLockFailed;
                case Protobuf.VideoCaptureError.DeviceOperationFailed: return VideoCaptureError.DeviceOperationFailed;
                case Protobuf.VideoCaptureError.FrameLayerFailed: return VideoCaptureError.FrameLayerFailed;
                default: ReportEnumError(value); return VideoCaptureError.None;
            }
        }
        #endregion // VideoCaptureError

        #region VideoCaptureFramework

        /// <summary>
        /// Unmatched values fall back to Default in both directions.
        /// </summary>
        public static Protobuf.VideoCaptureFrameworkType ToProto(this VideoCaptureFrameworkType value)
        {
            switch (value)
            {
                case VideoCaptureFrameworkType.Default: return Protobuf.VideoCaptureFrameworkType.Default;
                case VideoCaptureFrameworkType.Teams: return Protobuf.VideoCaptureFrameworkType.Teams;
                case VideoCaptureFrameworkType.Outlook: return Protobuf.VideoCaptureFrameworkType.Outlook;
                default: ReportEnumError(value); return Protobuf.VideoCaptureFrameworkType.Default;
            }
        }

        public static VideoCaptureFrameworkType ToModel(this Protobuf.VideoCaptureFrameworkType value)
        {
            switch (value)
            {
                case Protobuf.VideoCaptureFrameworkType.Default: return VideoCaptureFrameworkType.Default;
                case Protobuf.VideoCaptureFrameworkType.Teams: return VideoCaptureFrameworkType.Teams;
                case Protobuf.VideoCaptureFrameworkType.Outlook: return VideoCaptureFrameworkType.Outlook;
                default: ReportEnumError(value); return VideoCaptureFrameworkType.Default;
            }
        }
        #endregion // VideoCaptureFrameworkType

        #region VideoCaptureState

        /// <summary>
        /// Unmatched values fall back to None in both directions.
        /// </summary>
        public static Protobuf.VideoCaptureState ToProto(this VideoCaptureState value)
        {
            switch (value)
            {
                case VideoCaptureState.None: return Protobuf.VideoCaptureState.None;
                case VideoCaptureState.LinkerModeActive: return Protobuf.VideoCaptureState.LinkerModeActive;
                case VideoCaptureState.LinkerModeInactive: return Protobuf.VideoCaptureState.LinkerModeInactive;
                case VideoCaptureState.Capturing: return Protobuf.VideoCaptureState.Capturing;
                default: ReportEnumError(value); return Protobuf.VideoCaptureState.None;
            }
        }

        public static VideoCaptureState ToModel(this Protobuf.VideoCaptureState value)
        {
            switch (value)
            {
                case Protobuf.VideoCaptureState.None: return VideoCaptureState.None;
                case Protobuf.VideoCaptureState.LinkerModeActive: return VideoCaptureState.LinkerModeActive;
                case Protobuf.VideoCaptureState.LinkerModeInactive: return VideoCaptureState.LinkerModeInactive;
                case Protobuf.VideoCaptureState.Capturing: return VideoCaptureState.Capturing;
                default: ReportEnumError(value); return VideoCaptureState.None;
            }
        }
        #endregion // VideoCaptureState

        #region VideoFrameRateConstraint

        /// <summary>
        /// The names differ between sides: for example, FR15 pairs with VideoFrameRate15, and
        /// Unlimited pairs with VideoFrameRateUnlimited. Unmatched values fall back to Unlimited.
        /// </summary>
        public static Protobuf.VideoFrameRateConstraint ToProto(this VideoFrameRateConstraint value)
        {
            switch (value)
            {
                case VideoFrameRateConstraint.Unlimited: return Protobuf.VideoFrameRateConstraint.VideoFrameRateUnlimited;
                case VideoFrameRateConstraint.FR3: return Protobuf.VideoFrameRateConstraint.VideoFrameRate3;
                case VideoFrameRateConstraint.FR7: return Protobuf.VideoFrameRateConstraint.VideoFrameRate7;
                case VideoFrameRateConstraint.FR15: return Protobuf.VideoFrameRateConstraint.VideoFrameRate15;
                case VideoFrameRateConstraint.FR30: return Protobuf.VideoFrameRateConstraint.VideoFrameRate30;
                default: ReportEnumError(value); return Protobuf.VideoFrameRateConstraint.VideoFrameRateUnlimited;
            }
        }

        public static VideoFrameRateConstraint ToModel(this Protobuf.VideoFrameRateConstraint value)
        {
            switch (value)
            {
                case Protobuf.VideoFrameRateConstraint.VideoFrameRateUnlimited: return VideoFrameRateConstraint.Unlimited;
                case Protobuf.VideoFrameRateConstraint.VideoFrameRate3: return VideoFrameRateConstraint.FR3;
                case Protobuf.VideoFrameRateConstraint.VideoFrameRate7: return VideoFrameRateConstraint.FR7;
                case Protobuf.VideoFrameRateConstraint.VideoFrameRate15: return VideoFrameRateConstraint.FR15;
                case Protobuf.VideoFrameRateConstraint.VideoFrameRate30: return VideoFrameRateConstraint.FR30;
                default: ReportEnumError(value); return VideoFrameRateConstraint.Unlimited;
            }
        }
        #endregion // VideoFrameRateConstraint

        #region VideoQuality

        /// <summary>
        /// The names differ between sides: QualityN pairs with HiN, for example Quality360 with
        /// Hi360. Unmatched values fall back to Off.
        /// </summary>
        public static Protobuf.VideoQuality ToProto(this VideoQuality value)
        {
            switch (value)
            {
                case VideoQuality.Off: return Protobuf.VideoQuality.Off;
                case VideoQuality.Quality45: return Protobuf.VideoQuality.Hi45;
                case VideoQuality.Quality90: return Protobuf.VideoQuality.Hi90;
                case VideoQuality.Quality180: return Protobuf.VideoQuality.Hi180;
                case VideoQuality.Quality360: return Protobuf.VideoQuality.Hi360;
                case VideoQuality.Quality720: return Protobuf.VideoQuality.Hi720;
                default: ReportEnumError(value); return Protobuf.VideoQuality.Off;
            }
        }

        public static VideoQuality ToModel(this Protobuf.VideoQuality value)
        {
            switch (value)
            {
                case Protobuf.VideoQuality.Off: return VideoQuality.Off;
                case Protobuf.VideoQuality.Hi45: return VideoQuality.Quality45;
                case Protobuf.VideoQuality.Hi90: return VideoQuality.Quality90;
                case Protobuf.VideoQuality.Hi180: return VideoQuality.Quality180;
                case Protobuf.VideoQuality.Hi360: return VideoQuality.Quality360;
                case Protobuf.VideoQuality.Hi720: return VideoQuality.Quality720;
                default: ReportEnumError(value); return VideoQuality.Off;
            }
        }
        #endregion // VideoQuality

        #region VideoQualityConstraint

        /// <summary>
        /// The names differ between sides: QualityN pairs with ExactQualityN, and Unlimited pairs
        /// with VideoQualityUnlimited, which is also the fallback.
        /// </summary>
        public static Protobuf.VideoQualityConstraint ToProto(this VideoQualityConstraint value)
        {
            switch (value)
            {
                case VideoQualityConstraint.Unlimited: return Protobuf.VideoQualityConstraint.VideoQualityUnlimited;
                case VideoQualityConstraint.Quality45: return Protobuf.VideoQualityConstraint.ExactQuality45;
                case VideoQualityConstraint.Quality90: return Protobuf.VideoQualityConstraint.ExactQuality90;
                case VideoQualityConstraint.Quality180: return Protobuf.VideoQualityConstraint.ExactQuality180;
                case VideoQualityConstraint.Quality360: return Protobuf.VideoQualityConstraint.ExactQuality360;
                case VideoQualityConstraint.Quality720: return Protobuf.VideoQualityConstraint.ExactQuality720;
                default: ReportEnumError(value); return Protobuf.VideoQualityConstraint.VideoQualityUnlimited;
            }
        }

        public static VideoQualityConstraint ToModel(this Protobuf.VideoQualityConstraint value)
        {
            switch (value)
            {
                case Protobuf.VideoQualityConstraint.VideoQualityUnlimited: return VideoQualityConstraint.Unlimited;
                case Protobuf.VideoQualityConstraint.ExactQuality45: return VideoQualityConstraint.Quality45;
                case Protobuf.VideoQualityConstraint.ExactQuality90: return VideoQualityConstraint.Quality90;
                case Protobuf.VideoQualityConstraint.ExactQuality180: return VideoQualityConstraint.Quality180;
                case Protobuf.VideoQualityConstraint.ExactQuality360: return VideoQualityConstraint.Quality360;
                case Protobuf.VideoQualityConstraint.ExactQuality720: return VideoQualityConstraint.Quality720;
                default: ReportEnumError(value); return VideoQualityConstraint.Unlimited;
            }
        }
        #endregion // VideoQualityConstraint

        #region VideoQualityIndex

        /// <summary>
        /// Unmatched values fall back to None in both directions.
        /// </summary>
        public static Protobuf.VideoQualityIndex ToProto(this VideoQualityIndex value)
        {
            switch (value)
            {
                case VideoQualityIndex.None: return Protobuf.VideoQualityIndex.None;
                case VideoQualityIndex.ClientMax: return Protobuf.VideoQualityIndex.ClientMax;
                case VideoQualityIndex.ServerMax: return Protobuf.VideoQualityIndex.ServerMax;
                case VideoQualityIndex.Negotiated: return Protobuf.VideoQualityIndex.Negotiated;
                case VideoQualityIndex.CameraOptimal: return Protobuf.VideoQualityIndex.CameraOptimal;
                default: ReportEnumError(value); return Protobuf.VideoQualityIndex.None;
            }
        }

        public static VideoQualityIndex ToModel(this Protobuf.VideoQualityIndex value)
        {
            switch (value)
            {
                case Protobuf.VideoQualityIndex.None: return VideoQualityIndex.None;
                case Protobuf.VideoQualityIndex.ClientMax: return VideoQualityIndex.ClientMax;
                case Protobuf.VideoQualityIndex.ServerMax: return VideoQualityIndex.ServerMax;
                case Protobuf.VideoQualityIndex.Negotiated: return VideoQualityIndex.Negotiated;
                case Protobuf.VideoQualityIndex.CameraOptimal: return VideoQualityIndex.CameraOptimal;
                default: ReportEnumError(value); return VideoQualityIndex.None;
            }
        }
        #endregion // VideoQualityIndex

        #region VideoQualityIndexUpdateReason

        /// <summary>
        /// Unmatched values fall back to NetworkBandwidthExceeded in both directions.
        /// </summary>
        public static Protobuf.VideoQualityIndexUpdateReason ToProto(this VideoQualityIndexUpdateReason value)
        {
            switch (value)
            {
                case VideoQualityIndexUpdateReason.NetworkBandwidthExceeded: return Protobuf.VideoQualityIndexUpdateReason.NetworkBandwidthExceeded;
                case VideoQualityIndexUpdateReason.CpuUsageExceeded: return Protobuf.VideoQualityIndexUpdateReason.CpuUsageExceeded;
                default: ReportEnumError(value); return Protobuf.VideoQualityIndexUpdateReason.NetworkBandwidthExceeded;
            }
        }

        public static VideoQualityIndexUpdateReason ToModel(this Protobuf.VideoQualityIndexUpdateReason value)
        {
            switch (value)
            {
                case Protobuf.VideoQualityIndexUpdateReason.NetworkBandwidthExceeded: return VideoQualityIndexUpdateReason.NetworkBandwidthExceeded;
                case Protobuf.VideoQualityIndexUpdateReason.CpuUsageExceeded: return VideoQualityIndexUpdateReason.CpuUsageExceeded;
                default: ReportEnumError(value); return VideoQualityIndexUpdateReason.NetworkBandwidthExceeded;
            }
        }
        #endregion // VideoQualityIndexUpdateReason

        #region VideoResourcesLimitedReason

        /// <summary>
        /// Unmatched values fall back to CpuUsageExceeded. This is the opposite default from
        /// VideoQualityIndexUpdateReason.
        /// </summary>
        public static Protobuf.VideoResourcesLimitedReason ToProto(this VideoResourcesLimitedReason value)
        {
            switch (value)
            {
                case VideoResourcesLimitedReason.CpuUsageExceeded: return Protobuf.VideoResourcesLimitedReason.CpuUsageExceeded;
                case VideoResourcesLimitedReason.NetworkBandwidthExceeded: return Protobuf.VideoResourcesLimitedReason.NetworkBandwidthExceeded;
                default: ReportEnumError(value); return Protobuf.VideoResourcesLimitedReason.CpuUsageExceeded;
            }
        }

        public static VideoResourcesLimitedReason ToModel(this Protobuf.VideoResourcesLimitedReason value)
        {
            switch (value)
            {
                case Protobuf.VideoResourcesLimitedReason.CpuUsageExceeded: return VideoResourcesLimitedReason.CpuUsageExceeded;
                case Protobuf.VideoResourcesLimitedReason.NetworkBandwidthExceeded: return VideoResourcesLimitedReason.NetworkBandwidthExceeded;
                default: ReportEnumError(value); return VideoResourcesLimitedReason.CpuUsageExceeded;
            }
        }
        #endregion // VideoResourcesLimitedReason

        #region VideoShareSessionState

        /// <summary>
        /// Unmatched values fall back to None in both directions.
        /// </summary>
        public static Protobuf.VideoShareSessionState ToProto(this VideoShareSessionState value)
        {
            switch (value)
            {
                case VideoShareSessionState.None: return Protobuf.VideoShareSessionState.None;
                case VideoShareSessionState.Active: return Protobuf.VideoShareSessionState.Active;
                case VideoShareSessionState.Paused: return Protobuf.VideoShareSessionState.Paused;
                case VideoShareSessionState.Ended: return Protobuf.VideoShareSessionState.Ended;
                default: ReportEnumError(value); return Protobuf.VideoShareSessionState.None;
            }
        }

        public static VideoShareSessionState ToModel(this Protobuf.VideoShareSessionState value)
        {
            switch (value)
            {
                case Protobuf.VideoShareSessionState.None: return VideoShareSessionState.None;
                case Protobuf.VideoShareSessionState.Active: return VideoShareSessionState.Active;
                case Protobuf.VideoShareSessionState.Paused: return VideoShareSessionState.Paused;
                case Protobuf.VideoShareSessionState.Ended: return VideoShareSessionState.Ended;
                default: ReportEnumError(value); return VideoShareSessionState.None;
            }
        }
        #endregion // VideoShareSessionState

        #region VideoLayoutProfile

        /// <summary>
        /// The type names differ between sides: the model's VideoLayoutProfile pairs with the
        /// wire's VideoStreamLayoutProfile. Unmatched values fall back to None, not to Unknown.
        /// </summary>
        public static Protobuf.VideoStreamLayoutProfile ToProto(this DTOs.VideoLayoutProfile value)
        {
            switch (value)
            {
                case DTOs.VideoLayoutProfile.None: return Protobuf.VideoStreamLayoutProfile.None;
                case DTOs.VideoLayoutProfile.Active: return Protobuf.VideoStreamLayoutProfile.Active;
                case DTOs.VideoLayoutProfile.Gallery: return Protobuf.VideoStreamLayoutProfile.Gallery;
                case DTOs.VideoLayoutProfile.Spotlight: return Protobuf.VideoStreamLayoutProfile.Spotlight;
                case DTOs.VideoLayoutProfile.PushToTalk: return Protobuf.VideoStreamLayoutProfile.PushToTalk;
                case DTOs.VideoLayoutProfile.Unknown: return Protobuf.VideoStreamLayoutProfile.Unknown;
                default: ReportEnumError(value); return Protobuf.VideoStreamLayoutProfile.None;
            }
        }

        public static DTOs.VideoLayoutProfile ToModel(this Protobuf.VideoStreamLayoutProfile value)
        {
            switch (value)
            {
                case Protobuf.VideoStreamLayoutProfile.None: return DTOs.VideoLayoutProfile.None;
                case Protobuf.VideoStreamLayoutProfile.Active: return DTOs.VideoLayoutProfile.Active;
                case Protobuf.VideoStreamLayoutProfile.Gallery: return DTOs.VideoLayoutProfile.Gallery;
                case Protobuf.VideoStreamLayoutProfile.Spotlight: return DTOs.VideoLayoutProfile.Spotlight;
                case Protobuf.VideoStreamLayoutProfile.PushToTalk: return DTOs.VideoLayoutProfile.PushToTalk;
                case Protobuf.VideoStreamLayoutProfile.Unknown: return DTOs.VideoLayoutProfile.Unknown;
                default: ReportEnumError(value); return DTOs.VideoLayoutProfile.None;
            }
        }
        #endregion // VideoLayoutProfile

        /// <summary>
        /// Receives every value that reaches a default branch, from either enum family. The value
        /// returned to the caller is decided only by the fallback in that caller's default branch.
        /// </summary>
        private static void ReportEnumError<T>(T value)
        {
        }
    }
}
