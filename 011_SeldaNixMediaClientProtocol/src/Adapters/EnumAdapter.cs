/*
 * Converts enum values between the client's model types and the Protobuf-generated wire types,
 * with one pair of extension methods per enum: ToProto for values going out and ToModel for values
 * coming in. Each method is a switch that matches members by name, never by numeric value, so the
 * two sides may number their members differently; members named differently on each side (USB and
 * Usb, Failed and Error, None and Defined) are paired by hand. Every switch ends in a default
 * branch that passes the unmatched value to ReportEnumError and then returns a fixed fallback
 * member instead of throwing. Within each pair the listed members round-trip, so
 * ToModel(ToProto(x)) returns x, and both directions use the same fallback. The fallback is
 * usually None, Default or the first listed member, but several pairs choose otherwise. No state
 * is shared, and the methods can be called in any order.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.Logging.Interfaces;
using System;

namespace SeldaNix.MediaClient.Protocol.Adapters
{
    using DTOs = SeldaNix.MediaClient.DTOs;
    /// <summary>
    /// Each method is an extension on its source enum, so a call such as state.ToProto() picks its
    /// overload from the static type of the receiver, and ToModel on a wire value picks the reverse
    /// overload. Adding a member to either enum needs a new case in both methods of its pair.
    /// Without one, that member reaches default and converts to the fallback.
    /// </summary>
    public static class EnumAdapter
    {
        #region AudioConferenceDirection

        /// <summary>
        /// The fallback for an unmatched value is Incoming, the same in both directions.
        /// </summary>
        public static Protobuf.AudioConferenceDirection ToProto(this AudioConferenceDirection value)
        {
            // Only two cases cover the model enum. Any other model value, such as one produced by
            // casting an integer, reaches the default branch and is sent as Incoming.
            switch (value)
            {
                case AudioConferenceDirection.Incoming: return Protobuf.AudioConferenceDirection.Incoming;
                case AudioConferenceDirection.Outgoing: return Protobuf.AudioConferenceDirection.Outgoing;
                default: ReportEnumError(value); return Protobuf.AudioConferenceDirection.Incoming;
            }
        }

        /// <summary>
        /// Reverse of the ToProto above. Because the fallback is shared, an unrecognised wire
        /// direction reads as Incoming, and the result alone does not tell it apart from a genuine
        /// Incoming.
        /// </summary>
        public static AudioConferenceDirection ToModel(this Protobuf.AudioConferenceDirection value)
        {
            switch (value)
            {
                case Protobuf.AudioConferenceDirection.Incoming: return AudioConferenceDirection.Incoming;
                case Protobuf.AudioConferenceDirection.Outgoing: return AudioConferenceDirection.Outgoing;
                default: ReportEnumError(value); return AudioConferenceDirection.Incoming;
            }
        }
        #endregion // AudioConferenceDirection

        #region ShareErrorType

        /// <summary>
        /// Five members map one to one under identical names, so ToModel(ToProto(x)) returns x for
        /// each of them. None is both a real member and the fallback.
        /// </summary>
        public static Protobuf.AudioContentShareErrorType ToProto(this AudioContentShareErrorType value)
        {
            switch (value)
            {
                case AudioContentShareErrorType.None: return Protobuf.AudioContentShareErrorType.None;
                case AudioContentShareErrorType.Unknown: return Protobuf.AudioContentShareErrorType.Unknown;
                case AudioContentShareErrorType.Driver: return Protobuf.AudioContentShareErrorType.Driver;
                case AudioContentShareErrorType.Capture: return Protobuf.AudioContentShareErrorType.Capture;
                case AudioContentShareErrorType.Internal: return Protobuf.AudioContentShareErrorType.Internal;
                // An unmatched value goes to ReportEnumError and then becomes None, the same wire
                // value sent when there is no error. It does not become Unknown or Internal.
                default: ReportEnumError(value); return Protobuf.AudioContentShareErrorType.None;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above, case for case. An unrecognised wire error type reads as
        /// None rather than Unknown.
        /// </summary>
        public static AudioContentShareErrorType ToModel(this Protobuf.AudioContentShareErrorType value)
        {
            switch (value)
            {
                case Protobuf.AudioContentShareErrorType.None: return AudioContentShareErrorType.None;
                case Protobuf.AudioContentShareErrorType.Unknown: return AudioContentShareErrorType.Unknown;
                case Protobuf.AudioContentShareErrorType.Driver: return AudioContentShareErrorType.Driver;
                case Protobuf.AudioContentShareErrorType.Capture: return AudioContentShareErrorType.Capture;
                case Protobuf.AudioContentShareErrorType.Internal: return AudioContentShareErrorType.Internal;
                default: ReportEnumError(value); return AudioContentShareErrorType.None;
            }
        }
        #endregion // ShareErrorType

        #region AudioContentShareEventType

        /// <summary>
        /// Six event members map by identical names. The order of the cases has no effect, because
        /// each case returns at once and the labels are distinct.
        /// </summary>
        public static Protobuf.AudioContentShareEventType ToProto(this AudioContentShareEventType value)
        {
            switch (value)
            {
                case AudioContentShareEventType.None: return Protobuf.AudioContentShareEventType.None;
                case AudioContentShareEventType.Started: return Protobuf.AudioContentShareEventType.Started;
                case AudioContentShareEventType.Stopped: return Protobuf.AudioContentShareEventType.Stopped;
                case AudioContentShareEventType.Paused: return Protobuf.AudioContentShareEventType.Paused;
                case AudioContentShareEventType.Resumed: return Protobuf.AudioContentShareEventType.Resumed;
                case AudioContentShareEventType.Failed: return Protobuf.AudioContentShareEventType.Failed;
                // A model event that matches none of the six cases above is sent as None.
                default: ReportEnumError(value); return Protobuf.AudioContentShareEventType.None;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire event reads as None, not as Failed.
        /// </summary>
        public static AudioContentShareEventType ToModel(this Protobuf.AudioContentShareEventType value)
        {
            switch (value)
            {
                case Protobuf.AudioContentShareEventType.None: return AudioContentShareEventType.None;
                case Protobuf.AudioContentShareEventType.Started: return AudioContentShareEventType.Started;
                case Protobuf.AudioContentShareEventType.Stopped: return AudioContentShareEventType.Stopped;
                case Protobuf.AudioContentShareEventType.Paused: return AudioContentShareEventType.Paused;
                case Protobuf.AudioContentShareEventType.Resumed: return AudioContentShareEventType.Resumed;
                case Protobuf.AudioContentShareEventType.Failed: return AudioContentShareEventType.Failed;
                default: ReportEnumError(value); return AudioContentShareEventType.None;
            }
        }
        #endregion // AudioContentShareEventType

        #region AudioDeviceRoleType

        /// <summary>
        /// Four roles map by name: None, Communication, Console and Multimedia. None doubles as the
        /// fallback.
        /// </summary>
        public static Protobuf.AudioDeviceRoleType ToProto(this AudioDeviceRoleType value)
        {
            switch (value)
            {
                case AudioDeviceRoleType.None: return Protobuf.AudioDeviceRoleType.None;
                case AudioDeviceRoleType.Communication: return Protobuf.AudioDeviceRoleType.Communication;
                case AudioDeviceRoleType.Console: return Protobuf.AudioDeviceRoleType.Console;
                case AudioDeviceRoleType.Multimedia: return Protobuf.AudioDeviceRoleType.Multimedia;
                default: ReportEnumError(value); return Protobuf.AudioDeviceRoleType.None;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. A wire role outside the four listed becomes None.
        /// </summary>
        public static AudioDeviceRoleType ToModel(this Protobuf.AudioDeviceRoleType value)
        {
            switch (value)
            {
                case Protobuf.AudioDeviceRoleType.None: return AudioDeviceRoleType.None;
                case Protobuf.AudioDeviceRoleType.Communication: return AudioDeviceRoleType.Communication;
                case Protobuf.AudioDeviceRoleType.Console: return AudioDeviceRoleType.Console;
                case Protobuf.AudioDeviceRoleType.Multimedia: return AudioDeviceRoleType.Multimedia;
                default: ReportEnumError(value); return AudioDeviceRoleType.None;
            }
        }
        #endregion // AudioDeviceRoleType

        #region AudioCaptureMode

        /// <summary>
        /// Four capture modes map by name. An unmatched model mode is sent as Default, the same
        /// wire value an explicit Default produces.
        /// </summary>
        public static Protobuf.AudioCaptureMode ToProto(this AudioCaptureMode value)
        {
            switch (value)
            {
                case AudioCaptureMode.Default: return Protobuf.AudioCaptureMode.Default;
                case AudioCaptureMode.Personal: return Protobuf.AudioCaptureMode.Personal;
                case AudioCaptureMode.Group: return Protobuf.AudioCaptureMode.Group;
                case AudioCaptureMode.Transparent: return Protobuf.AudioCaptureMode.Transparent;
                default: ReportEnumError(value); return Protobuf.AudioCaptureMode.Default;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire mode reads as Default.
        /// </summary>
        public static AudioCaptureMode ToModel(this Protobuf.AudioCaptureMode value)
        {
            switch (value)
            {
                case Protobuf.AudioCaptureMode.Default: return AudioCaptureMode.Default;
                case Protobuf.AudioCaptureMode.Personal: return AudioCaptureMode.Personal;
                case Protobuf.AudioCaptureMode.Group: return AudioCaptureMode.Group;
                case Protobuf.AudioCaptureMode.Transparent: return AudioCaptureMode.Transparent;
                default: ReportEnumError(value); return AudioCaptureMode.Default;
            }
        }
        #endregion // AudioCaptureMode

        #region CollaborationEventType

        /// <summary>
        /// The model's ClipboardUploadStatus has no wire member. Unmatched values fall back to
        /// MouseDown in both directions.
        /// </summary>
        public static Protobuf.CollaborationEventType ToProto(this CollaborationEventType value)
        {
            // Eight event kinds are listed: five mouse kinds, two key kinds and MouseScroll. Any
            // other model value reaches default, whichever member it is.
            switch (value)
            {
                case CollaborationEventType.MouseDown: return Protobuf.CollaborationEventType.MouseDown;
                case CollaborationEventType.MouseUp: return Protobuf.CollaborationEventType.MouseUp;
                case CollaborationEventType.MouseDoubleClick: return Protobuf.CollaborationEventType.MouseDoubleClick;
                case CollaborationEventType.MouseMove: return Protobuf.CollaborationEventType.MouseMove;
                case CollaborationEventType.MouseDragged: return Protobuf.CollaborationEventType.MouseDragged;
                case CollaborationEventType.KeyDown: return Protobuf.CollaborationEventType.KeyDown;
                case CollaborationEventType.KeyUp: return Protobuf.CollaborationEventType.KeyUp;
                case CollaborationEventType.MouseScroll: return Protobuf.CollaborationEventType.MouseScroll;
                // A model value outside the eight cases goes to ReportEnumError and is then sent
                // as MouseDown, so the outgoing value is always a valid wire member.
                default: ReportEnumError(value); return Protobuf.CollaborationEventType.MouseDown;
            }
        }

        /// <summary>
        /// Mirror of the eight cases above. An unrecognised wire event type becomes MouseDown.
        /// </summary>
        public static CollaborationEventType ToModel(this Protobuf.CollaborationEventType value)
        {
            switch (value)
            {
                case Protobuf.CollaborationEventType.MouseDown: return CollaborationEventType.MouseDown;
                case Protobuf.CollaborationEventType.MouseUp: return CollaborationEventType.MouseUp;
                case Protobuf.CollaborationEventType.MouseDoubleClick: return CollaborationEventType.MouseDoubleClick;
                case Protobuf.CollaborationEventType.MouseMove: return CollaborationEventType.MouseMove;
                case Protobuf.CollaborationEventType.MouseDragged: return CollaborationEventType.MouseDragged;
                case Protobuf.CollaborationEventType.KeyDown: return CollaborationEventType.KeyDown;
                case Protobuf.CollaborationEventType.KeyUp: return CollaborationEventType.KeyUp;
                case Protobuf.CollaborationEventType.MouseScroll: return CollaborationEventType.MouseScroll;
                default: ReportEnumError(value); return CollaborationEventType.MouseDown;
            }
        }
        #endregion // CollaborationEventType

        #region ContentShareEventType

        /// <summary>
        /// Unmatched values fall back to None.
        /// </summary>
        public static Protobuf.ContentShareEventType ToProto(this ContentShareEventType value)
        {
            // Ten members are listed: None, two receiving events and seven sending events. Each
            // maps to the wire member of the same name.
            switch (value)
            {
                case ContentShareEventType.None: return Protobuf.ContentShareEventType.None;
                case ContentShareEventType.ReceivingStarted: return Protobuf.ContentShareEventType.ReceivingStarted;
                case ContentShareEventType.ReceivingStopped: return Protobuf.ContentShareEventType.ReceivingStopped;
                case ContentShareEventType.SendingStarted: return Protobuf.ContentShareEventType.SendingStarted;
                case ContentShareEventType.SendingUpdated: return Protobuf.ContentShareEventType.SendingUpdated;
                case ContentShareEventType.SendingStopped: return Protobuf.ContentShareEventType.SendingStopped;
                case ContentShareEventType.SendingHijacked: return Protobuf.ContentShareEventType.SendingHijacked;
                case ContentShareEventType.SendingFailed: return Protobuf.ContentShareEventType.SendingFailed;
                case ContentShareEventType.SendingPaused: return Protobuf.ContentShareEventType.SendingPaused;
                case ContentShareEventType.SendingResumed: return Protobuf.ContentShareEventType.SendingResumed;
                // An unmatched model event is sent as None, not as SendingFailed.
                default: ReportEnumError(value); return Protobuf.ContentShareEventType.None;
            }
        }

        /// <summary>
        /// Mirror of the ten cases above. For each of them, a trip through ToProto and back returns
        /// the original value.
        /// </summary>
        public static ContentShareEventType ToModel(this Protobuf.ContentShareEventType value)
        {
            switch (value)
            {
                case Protobuf.ContentShareEventType.None: return ContentShareEventType.None;
                case Protobuf.ContentShareEventType.ReceivingStarted: return ContentShareEventType.ReceivingStarted;
                case Protobuf.ContentShareEventType.ReceivingStopped: return ContentShareEventType.ReceivingStopped;
                case Protobuf.ContentShareEventType.SendingStarted: return ContentShareEventType.SendingStarted;
                case Protobuf.ContentShareEventType.SendingUpdated: return ContentShareEventType.SendingUpdated;
                case Protobuf.ContentShareEventType.SendingStopped: return ContentShareEventType.SendingStopped;
                case Protobuf.ContentShareEventType.SendingHijacked: return ContentShareEventType.SendingHijacked;
                case Protobuf.ContentShareEventType.SendingFailed: return ContentShareEventType.SendingFailed;
                case Protobuf.ContentShareEventType.SendingPaused: return ContentShareEventType.SendingPaused;
                case Protobuf.ContentShareEventType.SendingResumed: return ContentShareEventType.SendingResumed;
                default: ReportEnumError(value); return ContentShareEventType.None;
            }
        }
        #endregion // ContentShareEventType

        #region ContentShareParticipantType

        /// <summary>
        /// Three participant types map by name. Any other value is sent as None.
        /// </summary>
        public static Protobuf.ContentShareParticipantType ToProto(this ContentShareParticipantType value)
        {
            switch (value)
            {
                case ContentShareParticipantType.None: return Protobuf.ContentShareParticipantType.None;
                case ContentShareParticipantType.Presenter: return Protobuf.ContentShareParticipantType.Presenter;
                case ContentShareParticipantType.Watcher: return Protobuf.ContentShareParticipantType.Watcher;
                default: ReportEnumError(value); return Protobuf.ContentShareParticipantType.None;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire participant type reads as None, not as
        /// Presenter or Watcher.
        /// </summary>
        public static ContentShareParticipantType ToModel(this Protobuf.ContentShareParticipantType value)
        {
            switch (value)
            {
                case Protobuf.ContentShareParticipantType.None: return ContentShareParticipantType.None;
                case Protobuf.ContentShareParticipantType.Presenter: return ContentShareParticipantType.Presenter;
                case Protobuf.ContentShareParticipantType.Watcher: return ContentShareParticipantType.Watcher;
                default: ReportEnumError(value); return ContentShareParticipantType.None;
            }
        }
        #endregion // ContentShareParticipantType

        #region ContentShareState

        /// <summary>
        /// Six states map by name. Unknown is a listed member, separate from the None fallback, so
        /// an explicit Unknown survives the conversion while an unmatched value becomes None.
        /// </summary>
        public static Protobuf.ContentShareState ToProto(this ContentShareState value)
        {
            switch (value)
            {
                case ContentShareState.None: return Protobuf.ContentShareState.None;
                case ContentShareState.Unknown: return Protobuf.ContentShareState.Unknown;
                case ContentShareState.Receiving: return Protobuf.ContentShareState.Receiving;
                case ContentShareState.Sending: return Protobuf.ContentShareState.Sending;
                case ContentShareState.SendingPaused: return Protobuf.ContentShareState.SendingPaused;
                case ContentShareState.Failed: return Protobuf.ContentShareState.Failed;
                default: ReportEnumError(value); return Protobuf.ContentShareState.None;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. As there, Unknown and the None fallback stay distinct.
        /// </summary>
        public static ContentShareState ToModel(this Protobuf.ContentShareState value)
        {
            switch (value)
            {
                case Protobuf.ContentShareState.None: return ContentShareState.None;
                case Protobuf.ContentShareState.Unknown: return ContentShareState.Unknown;
                case Protobuf.ContentShareState.Receiving: return ContentShareState.Receiving;
                case Protobuf.ContentShareState.Sending: return ContentShareState.Sending;
                case Protobuf.ContentShareState.SendingPaused: return ContentShareState.SendingPaused;
                case Protobuf.ContentShareState.Failed: return ContentShareState.Failed;
                default: ReportEnumError(value); return ContentShareState.None;
            }
        }
        #endregion // ContentShareState

        #region CollaborationTokenStatus

        /// <summary>
        /// The model's EmptyResult and NullParameter have no wire member. Unmatched values fall back to
        /// None, not to Failure, in both directions.
        /// </summary>
        public static Protobuf.CollaborationTokenStatus ToProto(this CollaborationTokenStatus value)
        {
            // Seven statuses are listed, from None through Failure. Each converts to the wire
            // member of the same name.
            switch (value)
            {
                case CollaborationTokenStatus.None: return Protobuf.CollaborationTokenStatus.None;
                case CollaborationTokenStatus.Granted: return Protobuf.CollaborationTokenStatus.Granted;
                case CollaborationTokenStatus.Denied: return Protobuf.CollaborationTokenStatus.Denied;
                case CollaborationTokenStatus.Released: return Protobuf.CollaborationTokenStatus.Released;
                case CollaborationTokenStatus.Revoked: return Protobuf.CollaborationTokenStatus.Revoked;
                case CollaborationTokenStatus.Cancelled: return Protobuf.CollaborationTokenStatus.Cancelled;
                case CollaborationTokenStatus.Failure: return Protobuf.CollaborationTokenStatus.Failure;
                default: ReportEnumError(value); return Protobuf.CollaborationTokenStatus.None;
            }
        }

        /// <summary>
        /// Mirror of the seven cases above. An unrecognised wire status reads as None, so it is
        /// never reported as Granted.
        /// </summary>
        public static CollaborationTokenStatus ToModel(this Protobuf.CollaborationTokenStatus value)
        {
            switch (value)
            {
                case Protobuf.CollaborationTokenStatus.None: return CollaborationTokenStatus.None;
                case Protobuf.CollaborationTokenStatus.Granted: return CollaborationTokenStatus.Granted;
                case Protobuf.CollaborationTokenStatus.Denied: return CollaborationTokenStatus.Denied;
                case Protobuf.CollaborationTokenStatus.Released: return CollaborationTokenStatus.Released;
                case Protobuf.CollaborationTokenStatus.Revoked: return CollaborationTokenStatus.Revoked;
                case Protobuf.CollaborationTokenStatus.Cancelled: return CollaborationTokenStatus.Cancelled;
                case Protobuf.CollaborationTokenStatus.Failure: return CollaborationTokenStatus.Failure;
                default: ReportEnumError(value); return CollaborationTokenStatus.None;
            }
        }
        #endregion // CollaborationTokenStatus

        #region CollaborationTokenAcquisitionMode

        /// <summary>
        /// Three modes map by name: None, Solicited and Unsolicited. Any other value goes out as
        /// None.
        /// </summary>
        public static Protobuf.CollaborationTokenAcquisitionMode ToProto(this CollaborationTokenAcquisitionMode value)
        {
            switch (value)
            {
                case CollaborationTokenAcquisitionMode.None: return Protobuf.CollaborationTokenAcquisitionMode.None;
                case CollaborationTokenAcquisitionMode.Solicited: return Protobuf.CollaborationTokenAcquisitionMode.Solicited;
                case CollaborationTokenAcquisitionMode.Unsolicited: return Protobuf.CollaborationTokenAcquisitionMode.Unsolicited;
                default: ReportEnumError(value); return Protobuf.CollaborationTokenAcquisitionMode.None;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire mode reads as None, not as either
        /// acquisition mode.
        /// </summary>
        public static CollaborationTokenAcquisitionMode ToModel(this Protobuf.CollaborationTokenAcquisitionMode value)
        {
            switch (value)
            {
                case Protobuf.CollaborationTokenAcquisitionMode.None: return CollaborationTokenAcquisitionMode.None;
                case Protobuf.CollaborationTokenAcquisitionMode.Solicited: return CollaborationTokenAcquisitionMode.Solicited;
                case Protobuf.CollaborationTokenAcquisitionMode.Unsolicited: return CollaborationTokenAcquisitionMode.Unsolicited;
                default: ReportEnumError(value); return CollaborationTokenAcquisitionMode.None;
            }
        }
        #endregion // CollaborationTokenAcquisitionMode

        #region ContentShareType

        /// <summary>
        /// Five share types map by name. An unmatched model type is sent as None, not as Desktop.
        /// </summary>
        public static Protobuf.ContentShareType ToProto(this ContentShareType value)
        {
            switch (value)
            {
                case ContentShareType.None: return Protobuf.ContentShareType.None;
                case ContentShareType.Desktop: return Protobuf.ContentShareType.Desktop;
                case ContentShareType.Application: return Protobuf.ContentShareType.Application;
                case ContentShareType.Window: return Protobuf.ContentShareType.Window;
                case ContentShareType.Device: return Protobuf.ContentShareType.Device;
                default: ReportEnumError(value); return Protobuf.ContentShareType.None;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unrecognised wire share type reads as None.
        /// </summary>
        public static ContentShareType ToModel(this Protobuf.ContentShareType value)
        {
            switch (value)
            {
                case Protobuf.ContentShareType.None: return ContentShareType.None;
                case Protobuf.ContentShareType.Desktop: return ContentShareType.Desktop;
                case Protobuf.ContentShareType.Application: return ContentShareType.Application;
                case Protobuf.ContentShareType.Window: return ContentShareType.Window;
                case Protobuf.ContentShareType.Device: return ContentShareType.Device;
                default: ReportEnumError(value); return ContentShareType.None;
            }
        }
        #endregion // ContentShareType

        #region RDC

        /// <summary>
        /// Unlike most pairs here, the fallback is Denied rather than the first listed member. An
        /// unrecognised grant status is therefore never reported as Granted.
        /// </summary>
        public static Protobuf.ControlGrantStatusType ToProto(this DTOs.Rdc.ControlGrantStatusType value)
        {
            // Only Granted and Denied are listed. Any third value, however it was produced, takes
            // the default path.
            switch (value)
            {
                case DTOs.Rdc.ControlGrantStatusType.Granted: return Protobuf.ControlGrantStatusType.Granted;
                case DTOs.Rdc.ControlGrantStatusType.Denied: return Protobuf.ControlGrantStatusType.Denied;
                default: ReportEnumError(value); return Protobuf.ControlGrantStatusType.Denied;
            }
        }
        /// <summary>
        /// Mirrors ToProto: unmatched wire values also become Denied.
        /// </summary>
        public static DTOs.Rdc.ControlGrantStatusType ToModel(this Protobuf.ControlGrantStatusType value)
        {
            // The same two cases in reverse. Granted comes back only from an exact wire Granted.
            switch (value)
            {
                case Protobuf.ControlGrantStatusType.Granted: return DTOs.Rdc.ControlGrantStatusType.Granted;
                case Protobuf.ControlGrantStatusType.Denied: return DTOs.Rdc.ControlGrantStatusType.Denied;
                default: ReportEnumError(value); return DTOs.Rdc.ControlGrantStatusType.Denied;
            }
        }
        
        /// <summary>
        /// Eight message types map by name, from Unknown through SessionControlRequestRevoked. The
        /// wire enum is nested in a generated message class, under that class's Types container,
        /// which is why its name is fully qualified on every line.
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
                // The fallback here is SessionControlRequestRejected, not Unknown, even though
                // Unknown is a listed member. An unmatched model message type is therefore sent as
                // a rejection.
                default: ReportEnumError(value); return Protobuf.RDCSessionUpdatedEventArgs.Types.RDCMessageType.SessionControlRequestRejected;
            }
        }
        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire message type also becomes
        /// SessionControlRequestRejected, while an explicit wire Unknown still maps to Unknown.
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
        /// Three dump types map by name. Any other value is sent as Default.
        /// </summary>
        public static Protobuf.CrashDumpType ToProto(this CrashDumpType value)
        {
            switch (value)
            {
                case CrashDumpType.Default: return Protobuf.CrashDumpType.Default;
                case CrashDumpType.Mini: return Protobuf.CrashDumpType.Mini;
                case CrashDumpType.Full: return Protobuf.CrashDumpType.Full;
                default: ReportEnumError(value); return Protobuf.CrashDumpType.Default;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unrecognised wire dump type reads as Default, not as
        /// Mini or Full.
        /// </summary>
        public static CrashDumpType ToModel(this Protobuf.CrashDumpType value)
        {
            switch (value)
            {
                case Protobuf.CrashDumpType.Default: return CrashDumpType.Default;
                case Protobuf.CrashDumpType.Mini: return CrashDumpType.Mini;
                case Protobuf.CrashDumpType.Full: return CrashDumpType.Full;
                default: ReportEnumError(value); return CrashDumpType.Default;
            }
        }
        #endregion // CrashDumpType

        #region DCPConnectionStatus

        /// <summary>
        /// Six statuses map by name, among them Unknown, Idle and NotRunning.
        /// </summary>
        public static Protobuf.DCPConnectionStatus ToProto(this DCPConnectionStatus value)
        {
            switch (value)
            {
                case DCPConnectionStatus.Unknown: return Protobuf.DCPConnectionStatus.Unknown;
                case DCPConnectionStatus.Idle: return Protobuf.DCPConnectionStatus.Idle;
                case DCPConnectionStatus.Connecting: return Protobuf.DCPConnectionStatus.Connecting;
                case DCPConnectionStatus.Connected: return Protobuf.DCPConnectionStatus.Connected;
                case DCPConnectionStatus.Disconnected: return Protobuf.DCPConnectionStatus.Disconnected;
                case DCPConnectionStatus.NotRunning: return Protobuf.DCPConnectionStatus.NotRunning;
                // The fallback is Connecting, not Unknown or Idle. An unmatched model status is
                // therefore sent as a connection in progress.
                default: ReportEnumError(value); return Protobuf.DCPConnectionStatus.Connecting;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire status also reads as Connecting, while an
        /// explicit Unknown stays Unknown.
        /// </summary>
        public static DCPConnectionStatus ToModel(this Protobuf.DCPConnectionStatus value)
        {
            switch (value)
            {
                case Protobuf.DCPConnectionStatus.Unknown: return DCPConnectionStatus.Unknown;
                case Protobuf.DCPConnectionStatus.Idle: return DCPConnectionStatus.Idle;
                case Protobuf.DCPConnectionStatus.Connecting: return DCPConnectionStatus.Connecting;
                case Protobuf.DCPConnectionStatus.Connected: return DCPConnectionStatus.Connected;
                case Protobuf.DCPConnectionStatus.Disconnected: return DCPConnectionStatus.Disconnected;
                case Protobuf.DCPConnectionStatus.NotRunning: return DCPConnectionStatus.NotRunning;
                default: ReportEnumError(value); return DCPConnectionStatus.Connecting;
            }
        }
        #endregion // DCPConnectionStatus

        #region ErrorLevel

        /// <summary>
        /// Only Error and Warning have cases. Any other value is sent as Error, not as Warning.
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

        /// <summary>
        /// Mirror of the ToProto above. An unrecognised wire level reads as Error.
        /// </summary>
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
        /// Unmatched values fall back to KeyDown in both directions.
        /// </summary>
        public static Protobuf.KeyActionType ToProto(this KeyActionType value)
        {
            // Two actions have cases, KeyDown and KeyUp. Any other model value reaches default.
            switch (value)
            {
                case KeyActionType.KeyDown: return Protobuf.KeyActionType.KeyDown;
                case KeyActionType.KeyUp: return Protobuf.KeyActionType.KeyUp;
                default: ReportEnumError(value); return Protobuf.KeyActionType.KeyDown;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. A ToProto followed by ToModel returns the original for both
        /// listed actions.
        /// </summary>
        public static KeyActionType ToModel(this Protobuf.KeyActionType value)
        {
            switch (value)
            {
                case Protobuf.KeyActionType.KeyDown: return KeyActionType.KeyDown;
                case Protobuf.KeyActionType.KeyUp: return KeyActionType.KeyUp;
                default: ReportEnumError(value); return KeyActionType.KeyDown;
            }
        }
        #endregion // KeyAction

        #region MediaArchitectureType

        /// <summary>
        /// Three architecture types map by name. Any other value goes out as Default.
        /// </summary>
        public static Protobuf.MediaArchitectureType ToProto(this MediaArchitectureType value)
        {
            switch (value)
            {
                case MediaArchitectureType.Default: return Protobuf.MediaArchitectureType.Default;
                case MediaArchitectureType.OnVideo: return Protobuf.MediaArchitectureType.OnVideo;
                case MediaArchitectureType.Sequin: return Protobuf.MediaArchitectureType.Sequin;
                default: ReportEnumError(value); return Protobuf.MediaArchitectureType.Default;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire architecture reads as Default, not as
        /// OnVideo or Sequin.
        /// </summary>
        public static MediaArchitectureType ToModel(this Protobuf.MediaArchitectureType value)
        {
            switch (value)
            {
                case Protobuf.MediaArchitectureType.Default: return MediaArchitectureType.Default;
                case Protobuf.MediaArchitectureType.OnVideo: return MediaArchitectureType.OnVideo;
                case Protobuf.MediaArchitectureType.Sequin: return MediaArchitectureType.Sequin;
                default: ReportEnumError(value); return MediaArchitectureType.Default;
            }
        }
        #endregion // MediaArchitectureType

        #region MediaClientState

        /// <summary>
        /// Unmatched values fall back to Defunct in both directions.
        /// </summary>
        public static Protobuf.MediaClientState ToProto(this MediaClientState value)
        {
            // Six states map by name. Defunct is both the first case and the fallback.
            switch (value)
            {
                case MediaClientState.Defunct: return Protobuf.MediaClientState.Defunct;
                case MediaClientState.Created: return Protobuf.MediaClientState.Created;
                case MediaClientState.Deinitialized: return Protobuf.MediaClientState.Deinitialized;
                case MediaClientState.Initializing: return Protobuf.MediaClientState.Initializing;
                case MediaClientState.Initialized: return Protobuf.MediaClientState.Initialized;
                case MediaClientState.Deinitializing: return Protobuf.MediaClientState.Deinitializing;
                default: ReportEnumError(value); return Protobuf.MediaClientState.Defunct;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire state reads as Defunct rather than
        /// Created.
        /// </summary>
        public static MediaClientState ToModel(this Protobuf.MediaClientState value)
        {
            switch (value)
            {
                case Protobuf.MediaClientState.Defunct: return MediaClientState.Defunct;
                case Protobuf.MediaClientState.Created: return MediaClientState.Created;
                case Protobuf.MediaClientState.Deinitialized: return MediaClientState.Deinitialized;
                case Protobuf.MediaClientState.Initializing: return MediaClientState.Initializing;
                case Protobuf.MediaClientState.Initialized: return MediaClientState.Initialized;
                case Protobuf.MediaClientState.Deinitializing: return MediaClientState.Deinitializing;
                default: ReportEnumError(value); return MediaClientState.Defunct;
            }
        }
        #endregion // MediaClientState

        #region MediaDeviceAttachResultType

        /// <summary>
        /// The member names differ in one pair: the model's Failed pairs with the wire's Error.
        /// Unmatched values fall back to NotSet.
        /// </summary>
        public static Protobuf.MediaDeviceAttachResultType ToProto(this MediaDeviceAttachResultType value)
        {
            // Five results are listed. Four share names on both sides.
            switch (value)
            {
                case MediaDeviceAttachResultType.NotSet: return Protobuf.MediaDeviceAttachResultType.NotSet;
                case MediaDeviceAttachResultType.Normal: return Protobuf.MediaDeviceAttachResultType.Normal;
                case MediaDeviceAttachResultType.Fallback: return Protobuf.MediaDeviceAttachResultType.Fallback;
                case MediaDeviceAttachResultType.NotAttached: return Protobuf.MediaDeviceAttachResultType.NotAttached;
                // This is the one pair whose names differ: model Failed goes out as wire Error.
                case MediaDeviceAttachResultType.Failed: return Protobuf.MediaDeviceAttachResultType.Error;
                default: ReportEnumError(value); return Protobuf.MediaDeviceAttachResultType.NotSet;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. For every listed member, including Failed, a trip through
        /// both methods returns the original.
        /// </summary>
        public static MediaDeviceAttachResultType ToModel(this Protobuf.MediaDeviceAttachResultType value)
        {
            switch (value)
            {
                case Protobuf.MediaDeviceAttachResultType.NotSet: return MediaDeviceAttachResultType.NotSet;
                case Protobuf.MediaDeviceAttachResultType.Normal: return MediaDeviceAttachResultType.Normal;
                case Protobuf.MediaDeviceAttachResultType.Fallback: return MediaDeviceAttachResultType.Fallback;
                case Protobuf.MediaDeviceAttachResultType.NotAttached: return MediaDeviceAttachResultType.NotAttached;
                // Wire Error comes back as model Failed, undoing the renaming done in ToProto.
                case Protobuf.MediaDeviceAttachResultType.Error: return MediaDeviceAttachResultType.Failed;
                default: ReportEnumError(value); return MediaDeviceAttachResultType.NotSet;
            }
        }
        #endregion // MediaDeviceAttachResultType

        #region MediaDeviceConnectionType

        /// <summary>
        /// The casing differs between sides (USB and Usb, and so on). Unmatched values fall back to
        /// None in both directions.
        /// </summary>
        public static Protobuf.MediaDeviceConnectionType ToProto(this MediaDeviceConnectionType value)
        {
            // Eight connection types are listed. USB, HDMI and ACPI go out as Usb, Hdmi and Acpi;
            // the other five keep identical names.
            switch (value)
            {
                case MediaDeviceConnectionType.None: return Protobuf.MediaDeviceConnectionType.None;
                case MediaDeviceConnectionType.Unknown: return Protobuf.MediaDeviceConnectionType.Unknown;
                case MediaDeviceConnectionType.BuiltIn: return Protobuf.MediaDeviceConnectionType.BuiltIn;
                // For example, USB.ToProto() matches this case and yields Usb, and Usb.ToModel()
                // below yields USB again.
                case MediaDeviceConnectionType.USB: return Protobuf.MediaDeviceConnectionType.Usb;
                case MediaDeviceConnectionType.HDMI: return Protobuf.MediaDeviceConnectionType.Hdmi;
                case MediaDeviceConnectionType.Bluetooth: return Protobuf.MediaDeviceConnectionType.Bluetooth;
                case MediaDeviceConnectionType.Virtual: return Protobuf.MediaDeviceConnectionType.Virtual;
                case MediaDeviceConnectionType.ACPI: return Protobuf.MediaDeviceConnectionType.Acpi;
                default: ReportEnumError(value); return Protobuf.MediaDeviceConnectionType.None;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. Matching is by member, not by string, so the difference in
        /// casing never enters into it.
        /// </summary>
        public static MediaDeviceConnectionType ToModel(this Protobuf.MediaDeviceConnectionType value)
        {
            switch (value)
            {
                case Protobuf.MediaDeviceConnectionType.None: return MediaDeviceConnectionType.None;
                case Protobuf.MediaDeviceConnectionType.Unknown: return MediaDeviceConnectionType.Unknown;
                case Protobuf.MediaDeviceConnectionType.BuiltIn: return MediaDeviceConnectionType.BuiltIn;
                // This is the reverse of the USB case in ToProto. A wire Usb becomes model USB.
                case Protobuf.MediaDeviceConnectionType.Usb: return MediaDeviceConnectionType.USB;
                case Protobuf.MediaDeviceConnectionType.Hdmi: return MediaDeviceConnectionType.HDMI;
                case Protobuf.MediaDeviceConnectionType.Bluetooth: return MediaDeviceConnectionType.Bluetooth;
                case Protobuf.MediaDeviceConnectionType.Virtual: return MediaDeviceConnectionType.Virtual;
                case Protobuf.MediaDeviceConnectionType.Acpi: return MediaDeviceConnectionType.ACPI;
                default: ReportEnumError(value); return MediaDeviceConnectionType.None;
            }
        }
        #endregion // MediaDeviceConnectionType

        #region MediaDeviceError

        public static Protobuf.MediaDeviceErrorType ToProto(this MediaDeviceErrorType value)
        {
            // Ten error types map by name, from None through Internal. An unmatched model error is
            // sent as None, not as Other or Internal.
            switch (value)
            {
                case MediaDeviceErrorType.None: return Protobuf.MediaDeviceErrorType.None;
                case MediaDeviceErrorType.InputTimeout: return Protobuf.MediaDeviceErrorType.InputTimeout;
                case MediaDeviceErrorType.NoMicrophonePermission: return Protobuf.MediaDeviceErrorType.NoMicrophonePermission;
                case MediaDeviceErrorType.DeviceInUse: return Protobuf.MediaDeviceErrorType.DeviceInUse;
                case MediaDeviceErrorType.UnsupportedSampleRate: return Protobuf.MediaDeviceErrorType.UnsupportedSampleRate;
                case MediaDeviceErrorType.AudioServiceUnavailable: return Protobuf.MediaDeviceErrorType.AudioServiceUnavailable;
                case MediaDeviceErrorType.NotFound: return Protobuf.MediaDeviceErrorType.NotFound;
                case MediaDeviceErrorType.Other: return Protobuf.MediaDeviceErrorType.Other;
                case MediaDeviceErrorType.Invalid: return Protobuf.MediaDeviceErrorType.Invalid;
                case MediaDeviceErrorType.Internal: return Protobuf.MediaDeviceErrorType.Internal;
                default: ReportEnumError(value); return Protobuf.MediaDeviceErrorType.None;
            }
        }

        /// <summary>
        /// Mirror of the ten cases above. An unrecognised wire error reads as None, the same as no
        /// error.
        /// </summary>
        public static MediaDeviceErrorType ToModel(this Protobuf.MediaDeviceErrorType value)
        {
            switch (value)
            {
                case Protobuf.MediaDeviceErrorType.None: return MediaDeviceErrorType.None;
                case Protobuf.MediaDeviceErrorType.InputTimeout: return MediaDeviceErrorType.InputTimeout;
                case Protobuf.MediaDeviceErrorType.NoMicrophonePermission: return MediaDeviceErrorType.NoMicrophonePermission;
                case Protobuf.MediaDeviceErrorType.DeviceInUse: return MediaDeviceErrorType.DeviceInUse;
                case Protobuf.MediaDeviceErrorType.UnsupportedSampleRate: return MediaDeviceErrorType.UnsupportedSampleRate;
                case Protobuf.MediaDeviceErrorType.AudioServiceUnavailable: return MediaDeviceErrorType.AudioServiceUnavailable;
                case Protobuf.MediaDeviceErrorType.NotFound: return MediaDeviceErrorType.NotFound;
                case Protobuf.MediaDeviceErrorType.Other: return MediaDeviceErrorType.Other;
                case Protobuf.MediaDeviceErrorType.Invalid: return MediaDeviceErrorType.Invalid;
                case Protobuf.MediaDeviceErrorType.Internal: return MediaDeviceErrorType.Internal;
                default: ReportEnumError(value); return MediaDeviceErrorType.None;
            }
        }
        #endregion // MediaDeviceError

        #region MediaDeviceType

        public static Protobuf.MediaDeviceType ToProto(this MediaDeviceType value)
        {
            // Four device types map by name: None, AudioIn, AudioOut and VideoIn.
            switch (value)
            {
                case MediaDeviceType.None: return Protobuf.MediaDeviceType.None;
                case MediaDeviceType.AudioIn: return Protobuf.MediaDeviceType.AudioIn;
                case MediaDeviceType.AudioOut: return Protobuf.MediaDeviceType.AudioOut;
                case MediaDeviceType.VideoIn: return Protobuf.MediaDeviceType.VideoIn;
                default: ReportEnumError(value); return Protobuf.MediaDeviceType.None;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire device type reads as None.
        /// </summary>
        public static MediaDeviceType ToModel(this Protobuf.MediaDeviceType value)
        {
            switch (value)
            {
                case Protobuf.MediaDeviceType.None: return MediaDeviceType.None;
                case Protobuf.MediaDeviceType.AudioIn: return MediaDeviceType.AudioIn;
                case Protobuf.MediaDeviceType.AudioOut: return MediaDeviceType.AudioOut;
                case Protobuf.MediaDeviceType.VideoIn: return MediaDeviceType.VideoIn;
                default: ReportEnumError(value); return MediaDeviceType.None;
            }
        }
        #endregion // MediaDeviceType

        #region MediaDisconnectDirection

        public static Protobuf.MediaDisconnectDirection ToProto(this DTOs.MediaDisconnectDirection value)
        {
            // Three directions map by name. Any other value is sent as Unknown. The model type is
            // written through the DTOs alias.
            switch (value)
            {
                case DTOs.MediaDisconnectDirection.Unknown: return Protobuf.MediaDisconnectDirection.Unknown;
                case DTOs.MediaDisconnectDirection.Local: return Protobuf.MediaDisconnectDirection.Local;
                case DTOs.MediaDisconnectDirection.Remote: return Protobuf.MediaDisconnectDirection.Remote;
                default: ReportEnumError(value); return Protobuf.MediaDisconnectDirection.Unknown;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unrecognised wire direction reads as Unknown, not as
        /// Local or Remote.
        /// </summary>
        public static DTOs.MediaDisconnectDirection ToModel(this Protobuf.MediaDisconnectDirection value)
        {
            switch (value)
            {
                case Protobuf.MediaDisconnectDirection.Unknown: return DTOs.MediaDisconnectDirection.Unknown;
                case Protobuf.MediaDisconnectDirection.Local: return DTOs.MediaDisconnectDirection.Local;
                case Protobuf.MediaDisconnectDirection.Remote: return DTOs.MediaDisconnectDirection.Remote;
                default: ReportEnumError(value); return DTOs.MediaDisconnectDirection.Unknown;
            }
        }
        #endregion // MediaDisconnectDirection

        #region MediaDisconnectReason

        public static Protobuf.MediaDisconnectReason ToProto(this MediaDisconnectReason value)
        {
            // Five reasons map by name, Unknown among them.
            switch (value)
            {
                case MediaDisconnectReason.Unknown: return Protobuf.MediaDisconnectReason.Unknown;
                case MediaDisconnectReason.Normal: return Protobuf.MediaDisconnectReason.Normal;
                case MediaDisconnectReason.Unexpected: return Protobuf.MediaDisconnectReason.Unexpected;
                case MediaDisconnectReason.Error: return Protobuf.MediaDisconnectReason.Error;
                case MediaDisconnectReason.Other: return Protobuf.MediaDisconnectReason.Other;
                // The fallback is Normal, not Unknown. An unmatched model reason therefore goes
                // out as a normal disconnect.
                default: ReportEnumError(value); return Protobuf.MediaDisconnectReason.Normal;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire reason reads as Normal, while an explicit
        /// wire Unknown stays Unknown.
        /// </summary>
        public static MediaDisconnectReason ToModel(this Protobuf.MediaDisconnectReason value)
        {
            switch (value)
            {
                case Protobuf.MediaDisconnectReason.Unknown: return MediaDisconnectReason.Unknown;
                case Protobuf.MediaDisconnectReason.Normal: return MediaDisconnectReason.Normal;
                case Protobuf.MediaDisconnectReason.Unexpected: return MediaDisconnectReason.Unexpected;
                case Protobuf.MediaDisconnectReason.Error: return MediaDisconnectReason.Error;
                case Protobuf.MediaDisconnectReason.Other: return MediaDisconnectReason.Other;
                default: ReportEnumError(value); return MediaDisconnectReason.Normal;
            }
        }
        #endregion // MediaDisconnectReason

        #region MediaFacadeFallbackOption

        public static Protobuf.MediaFacadeFallbackOption ToProto(this MediaFacadeFallbackOption value)
        {
            // Three options map by name. Any other value goes out as Default, not as Disallow.
            switch (value)
            {
                case MediaFacadeFallbackOption.Default: return Protobuf.MediaFacadeFallbackOption.Default;
                case MediaFacadeFallbackOption.Normal: return Protobuf.MediaFacadeFallbackOption.Normal;
                case MediaFacadeFallbackOption.Disallow: return Protobuf.MediaFacadeFallbackOption.Disallow;
                default: ReportEnumError(value); return Protobuf.MediaFacadeFallbackOption.Default;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire option reads as Default.
        /// </summary>
        public static MediaFacadeFallbackOption ToModel(this Protobuf.MediaFacadeFallbackOption value)
        {
            switch (value)
            {
                case Protobuf.MediaFacadeFallbackOption.Default: return MediaFacadeFallbackOption.Default;
                case Protobuf.MediaFacadeFallbackOption.Normal: return MediaFacadeFallbackOption.Normal;
                case Protobuf.MediaFacadeFallbackOption.Disallow: return MediaFacadeFallbackOption.Disallow;
                default: ReportEnumError(value); return MediaFacadeFallbackOption.Default;
            }
        }
        #endregion // MediaFacadeFallbackOption

        #region MediaFacadeType

        public static Protobuf.MediaFacadeType ToProto(this MediaFacadeType value)
        {
            // Two facade types have cases. Any other value goes out as Default.
            switch (value)
            {
                case MediaFacadeType.Default: return Protobuf.MediaFacadeType.Default;
                case MediaFacadeType.Custom: return Protobuf.MediaFacadeType.Custom;
                default: ReportEnumError(value); return Protobuf.MediaFacadeType.Default;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire facade type reads as Default, not Custom.
        /// </summary>
        public static MediaFacadeType ToModel(this Protobuf.MediaFacadeType value)
        {
            switch (value)
            {
                case Protobuf.MediaFacadeType.Default: return MediaFacadeType.Default;
                case Protobuf.MediaFacadeType.Custom: return MediaFacadeType.Custom;
                default: ReportEnumError(value); return MediaFacadeType.Default;
            }
        }
        #endregion // MediaFacadeType

        #region MediaFlowEventType

        public static Protobuf.MediaFlowEventType ToProto(this MediaFlowEventType value)
        {
            // Seven flow events are listed: None, and a Lost and a Recovered member for each of
            // audio, video and content.
            switch (value)
            {
                case MediaFlowEventType.None: return Protobuf.MediaFlowEventType.None;
                case MediaFlowEventType.AudioLost: return Protobuf.MediaFlowEventType.AudioLost;
                case MediaFlowEventType.AudioRecovered: return Protobuf.MediaFlowEventType.AudioRecovered;
                case MediaFlowEventType.VideoLost: return Protobuf.MediaFlowEventType.VideoLost;
                case MediaFlowEventType.VideoRecovered: return Protobuf.MediaFlowEventType.VideoRecovered;
                case MediaFlowEventType.ContentLost: return Protobuf.MediaFlowEventType.ContentLost;
                case MediaFlowEventType.ContentRecovered: return Protobuf.MediaFlowEventType.ContentRecovered;
                // An unmatched model event is sent as None, never as a Lost or Recovered member.
                default: ReportEnumError(value); return Protobuf.MediaFlowEventType.None;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unrecognised wire flow event reads as None.
        /// </summary>
        public static MediaFlowEventType ToModel(this Protobuf.MediaFlowEventType value)
        {
            switch (value)
            {
                case Protobuf.MediaFlowEventType.None: return MediaFlowEventType.None;
                case Protobuf.MediaFlowEventType.AudioLost: return MediaFlowEventType.AudioLost;
                case Protobuf.MediaFlowEventType.AudioRecovered: return MediaFlowEventType.AudioRecovered;
                case Protobuf.MediaFlowEventType.VideoLost: return MediaFlowEventType.VideoLost;
                case Protobuf.MediaFlowEventType.VideoRecovered: return MediaFlowEventType.VideoRecovered;
                case Protobuf.MediaFlowEventType.ContentLost: return MediaFlowEventType.ContentLost;
                case Protobuf.MediaFlowEventType.ContentRecovered: return MediaFlowEventType.ContentRecovered;
                default: ReportEnumError(value); return MediaFlowEventType.None;
            }
        }
        #endregion // MediaFlowEventType

        #region MediaLayoutItemType

        /// <summary>
        /// The model's VideoStream pairs with the wire's Video. Unmatched values fall back to None in
        /// both directions.
        /// </summary>
        public static Protobuf.MediaLayoutItemType ToProto(this MediaLayoutItemType value)
        {
            // Four item types are listed. Three share names; VideoStream goes out as Video.
            switch (value)
            {
                case MediaLayoutItemType.None: return Protobuf.MediaLayoutItemType.None;
                // This is the renamed pair in this enum: model VideoStream becomes wire Video.
                case MediaLayoutItemType.VideoStream: return Protobuf.MediaLayoutItemType.Video;
                case MediaLayoutItemType.AudioOnly: return Protobuf.MediaLayoutItemType.AudioOnly;
                case MediaLayoutItemType.SuspendedVideo: return Protobuf.MediaLayoutItemType.SuspendedVideo;
                default: ReportEnumError(value); return Protobuf.MediaLayoutItemType.None;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. For all four listed members, a trip through both methods
        /// returns the original.
        /// </summary>
        public static MediaLayoutItemType ToModel(this Protobuf.MediaLayoutItemType value)
        {
            switch (value)
            {
                case Protobuf.MediaLayoutItemType.None: return MediaLayoutItemType.None;
                // Wire Video comes back as model VideoStream.
                case Protobuf.MediaLayoutItemType.Video: return MediaLayoutItemType.VideoStream;
                case Protobuf.MediaLayoutItemType.AudioOnly: return MediaLayoutItemType.AudioOnly;
                case Protobuf.MediaLayoutItemType.SuspendedVideo: return MediaLayoutItemType.SuspendedVideo;
                default: ReportEnumError(value); return MediaLayoutItemType.None;
            }
        }
        #endregion // MediaLayoutItemType

        #region MediaPlatformType

        /// <summary>
        /// The casing differs between sides: the model uses DCP and the wire uses Dcp. Unmatched values
        /// fall back to Default.
        /// </summary>
        public static Protobuf.MediaPlatformType ToProto(this MediaPlatformType value)
        {
            // Four platforms are listed. DCP goes out as Dcp; the others keep identical names.
            switch (value)
            {
                case MediaPlatformType.Default: return Protobuf.MediaPlatformType.Default;
                case MediaPlatformType.Desktop: return Protobuf.MediaPlatformType.Desktop;
                case MediaPlatformType.DCP: return Protobuf.MediaPlatformType.Dcp;
                case MediaPlatformType.Other: return Protobuf.MediaPlatformType.Other;
                default: ReportEnumError(value); return Protobuf.MediaPlatformType.Default;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. Wire Dcp comes back as DCP, and an unmatched wire platform
        /// reads as Default.
        /// </summary>
        public static MediaPlatformType ToModel(this Protobuf.MediaPlatformType value)
        {
            switch (value)
            {
                case Protobuf.MediaPlatformType.Default: return MediaPlatformType.Default;
                case Protobuf.MediaPlatformType.Desktop: return MediaPlatformType.Desktop;
                case Protobuf.MediaPlatformType.Dcp: return MediaPlatformType.DCP;
                case Protobuf.MediaPlatformType.Other: return MediaPlatformType.Other;
                default: ReportEnumError(value); return MediaPlatformType.Default;
            }
        }
        #endregion // MediaPlatformType

        #region MediaSessionAttributeValueType

        /// <summary>
        /// The names differ between sides: NONE, ATTRIBUTE and JSON_ATTR pair with
        /// AttributevaluetypeNone, AttributevaluetypeAttribute and AttributevaluetypeJsonAttr.
        /// Unmatched values fall back to the none member.
        /// </summary>
        public static Protobuf.MediaSessionAttributeValueType ToProto(this MediaSessionAttributeValueType value)
        {
            // Three value types are listed. Each model name pairs with the wire name that carries
            // the Attributevaluetype prefix.
            switch (value)
            {
                // For example, NONE.ToProto() yields AttributevaluetypeNone, and ToModel below
                // turns that back into NONE.
                case MediaSessionAttributeValueType.NONE: return Protobuf.MediaSessionAttributeValueType.AttributevaluetypeNone;
                case MediaSessionAttributeValueType.ATTRIBUTE: return Protobuf.MediaSessionAttributeValueType.AttributevaluetypeAttribute;
                case MediaSessionAttributeValueType.JSON_ATTR: return Protobuf.MediaSessionAttributeValueType.AttributevaluetypeJsonAttr;
                default: ReportEnumError(value); return Protobuf.MediaSessionAttributeValueType.AttributevaluetypeNone;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire value type reads as NONE, not as
        /// ATTRIBUTE or JSON_ATTR.
        /// </summary>
        public static MediaSessionAttributeValueType ToModel(this Protobuf.MediaSessionAttributeValueType value)
        {
            switch (value)
            {
                case Protobuf.MediaSessionAttributeValueType.AttributevaluetypeNone: return MediaSessionAttributeValueType.NONE;
                case Protobuf.MediaSessionAttributeValueType.AttributevaluetypeAttribute: return MediaSessionAttributeValueType.ATTRIBUTE;
                case Protobuf.MediaSessionAttributeValueType.AttributevaluetypeJsonAttr: return MediaSessionAttributeValueType.JSON_ATTR;
                default: ReportEnumError(value); return MediaSessionAttributeValueType.NONE;
            }
        }
        #endregion // MediaSessionAttributeValueType

        #region MediaSessionState

        /// <summary>
        /// Unmatched values fall back to Defunct in both directions.
        /// </summary>
        public static Protobuf.MediaSessionState ToProto(this MediaSessionState value)
        {
            // Five session states map by name, from Defunct through Disconnecting.
            switch (value)
            {
                case MediaSessionState.Defunct: return Protobuf.MediaSessionState.Defunct;
                case MediaSessionState.Disconnected: return Protobuf.MediaSessionState.Disconnected;
                case MediaSessionState.Connecting: return Protobuf.MediaSessionState.Connecting;
                case MediaSessionState.Connected: return Protobuf.MediaSessionState.Connected;
                case MediaSessionState.Disconnecting: return Protobuf.MediaSessionState.Disconnecting;
                default: ReportEnumError(value); return Protobuf.MediaSessionState.Defunct;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire session state reads as Defunct, not as
        /// Disconnected.
        /// </summary>
        public static MediaSessionState ToModel(this Protobuf.MediaSessionState value)
        {
            switch (value)
            {
                case Protobuf.MediaSessionState.Defunct: return MediaSessionState.Defunct;
                case Protobuf.MediaSessionState.Disconnected: return MediaSessionState.Disconnected;
                case Protobuf.MediaSessionState.Connecting: return MediaSessionState.Connecting;
                case Protobuf.MediaSessionState.Connected: return MediaSessionState.Connected;
                case Protobuf.MediaSessionState.Disconnecting: return MediaSessionState.Disconnecting;
                default: ReportEnumError(value); return MediaSessionState.Defunct;
            }
        }
        #endregion // MediaSessionState

        #region MediaStreamDirection

        /// <summary>
        /// Three directions map by name. Any other value goes out as Unknown.
        /// </summary>
        public static Protobuf.MediaStreamDirection ToProto(this MediaStreamDirection value)
        {
            switch (value)
            {
                case MediaStreamDirection.Unknown: return Protobuf.MediaStreamDirection.Unknown;
                case MediaStreamDirection.Receive: return Protobuf.MediaStreamDirection.Receive;
                case MediaStreamDirection.Transmit: return Protobuf.MediaStreamDirection.Transmit;
                default: ReportEnumError(value); return Protobuf.MediaStreamDirection.Unknown;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire direction reads as Unknown, not as
        /// Receive or Transmit.
        /// </summary>
        public static MediaStreamDirection ToModel(this Protobuf.MediaStreamDirection value)
        {
            switch (value)
            {
                case Protobuf.MediaStreamDirection.Unknown: return MediaStreamDirection.Unknown;
                case Protobuf.MediaStreamDirection.Receive: return MediaStreamDirection.Receive;
                case Protobuf.MediaStreamDirection.Transmit: return MediaStreamDirection.Transmit;
                default: ReportEnumError(value); return MediaStreamDirection.Unknown;
            }
        }
        #endregion // MediaStreamDirection

        #region MediaStreamState

        /// <summary>
        /// Six states map by name. None is the fallback, and Failed is a separate member.
        /// </summary>
        public static Protobuf.MediaStreamState ToProto(this MediaStreamState value)
        {
            switch (value)
            {
                case MediaStreamState.None: return Protobuf.MediaStreamState.None;
                case MediaStreamState.Stopped: return Protobuf.MediaStreamState.Stopped;
                case MediaStreamState.Started: return Protobuf.MediaStreamState.Started;
                case MediaStreamState.Closing: return Protobuf.MediaStreamState.Closing;
                case MediaStreamState.Closed: return Protobuf.MediaStreamState.Closed;
                case MediaStreamState.Failed: return Protobuf.MediaStreamState.Failed;
                default: ReportEnumError(value); return Protobuf.MediaStreamState.None;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unrecognised wire stream state reads as None, not as
        /// Failed.
        /// </summary>
        public static MediaStreamState ToModel(this Protobuf.MediaStreamState value)
        {
            switch (value)
            {
                case Protobuf.MediaStreamState.None: return MediaStreamState.None;
                case Protobuf.MediaStreamState.Stopped: return MediaStreamState.Stopped;
                case Protobuf.MediaStreamState.Started: return MediaStreamState.Started;
                case Protobuf.MediaStreamState.Closing: return MediaStreamState.Closing;
                case Protobuf.MediaStreamState.Closed: return MediaStreamState.Closed;
                case Protobuf.MediaStreamState.Failed: return MediaStreamState.Failed;
                default: ReportEnumError(value); return MediaStreamState.None;
            }
        }
        #endregion // MediaStreamState

        #region MediaStreamType

        /// <summary>
        /// The model's members from Camera on have no wire member. Unmatched values fall back to None
        /// in both directions.
        /// </summary>
        public static Protobuf.MediaStreamType ToProto(this MediaStreamType value)
        {
            // Seven stream types are listed, from None through Test. Each goes to the wire member
            // of the same name, and any model member outside them takes the default path.
            switch (value)
            {
                case MediaStreamType.None: return Protobuf.MediaStreamType.None;
                case MediaStreamType.Local: return Protobuf.MediaStreamType.Local;
                case MediaStreamType.Remote: return Protobuf.MediaStreamType.Remote;
                case MediaStreamType.Content: return Protobuf.MediaStreamType.Content;
                case MediaStreamType.ContentReflection: return Protobuf.MediaStreamType.ContentReflection;
                case MediaStreamType.Device: return Protobuf.MediaStreamType.Device;
                case MediaStreamType.Test: return Protobuf.MediaStreamType.Test;
                default: ReportEnumError(value); return Protobuf.MediaStreamType.None;
            }
        }

        /// <summary>
        /// Mirror of the seven cases above. ToModel returns only those seven model members, since
        /// the fallback None is one of them.
        /// </summary>
        public static MediaStreamType ToModel(this Protobuf.MediaStreamType value)
        {
            switch (value)
            {
                case Protobuf.MediaStreamType.None: return MediaStreamType.None;
                case Protobuf.MediaStreamType.Local: return MediaStreamType.Local;
                case Protobuf.MediaStreamType.Remote: return MediaStreamType.Remote;
                case Protobuf.MediaStreamType.Content: return MediaStreamType.Content;
                case Protobuf.MediaStreamType.ContentReflection: return MediaStreamType.ContentReflection;
                case Protobuf.MediaStreamType.Device: return MediaStreamType.Device;
                case Protobuf.MediaStreamType.Test: return MediaStreamType.Test;
                default: ReportEnumError(value); return MediaStreamType.None;
            }
        }
        #endregion // MediaStreamType

        #region MirrorViewMode

        public static Protobuf.MirrorViewMode ToProto(this MirrorViewMode value)
        {
            // Three modes map by name. Any other value goes out as Default.
            switch (value)
            {
                case MirrorViewMode.Default: return Protobuf.MirrorViewMode.Default;
                case MirrorViewMode.NotMirrored: return Protobuf.MirrorViewMode.NotMirrored;
                case MirrorViewMode.Mirrored: return Protobuf.MirrorViewMode.Mirrored;
                default: ReportEnumError(value); return Protobuf.MirrorViewMode.Default;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire mode reads as Default, not as either
        /// explicit mirroring choice.
        /// </summary>
        public static MirrorViewMode ToModel(this Protobuf.MirrorViewMode value)
        {
            switch (value)
            {
                case Protobuf.MirrorViewMode.Default: return MirrorViewMode.Default;
                case Protobuf.MirrorViewMode.NotMirrored: return MirrorViewMode.NotMirrored;
                case Protobuf.MirrorViewMode.Mirrored: return MirrorViewMode.Mirrored;
                default: ReportEnumError(value); return MirrorViewMode.Default;
            }
        }
        #endregion // MirrorViewMode

        #region MouseButton

        /// <summary>
        /// The names differ between sides: None, XButton1 and XButton2 pair with Defined, X1 and X2.
        /// Unmatched values fall back to Left in both directions.
        /// </summary>
        public static Protobuf.SendCollaborationEventsRequest.Types.MouseButtons ToProto(this MouseButtons value)
        {
            // Six buttons are listed. Model None goes out as wire Defined, XButton1 and XButton2
            // as X1 and X2, and the others keep identical names.
            switch (value)
            {
                // Model None becomes wire Defined. It is not the fallback here: the fallback is
                // Left.
                case MouseButtons.None: return Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.Defined;
                case MouseButtons.Left: return Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.Left;
                case MouseButtons.Middle: return Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.Middle;
                case MouseButtons.Right: return Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.Right;
                case MouseButtons.XButton1: return Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.X1;
                case MouseButtons.XButton2: return Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.X2;
                // The fallback is Left, not None. A model value matching none of the six listed
                // members is sent as a left button.
                default: ReportEnumError(value); return Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.Left;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. Wire Defined comes back as None, and an unmatched wire
        /// button reads as Left.
        /// </summary>
        public static MouseButtons ToModel(this Protobuf.SendCollaborationEventsRequest.Types.MouseButtons value)
        {
            switch (value)
            {
                case Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.Defined: return MouseButtons.None;
                case Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.Left: return MouseButtons.Left;
                case Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.Middle: return MouseButtons.Middle;
                case Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.Right: return MouseButtons.Right;
                case Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.X1: return MouseButtons.XButton1;
                case Protobuf.SendCollaborationEventsRequest.Types.MouseButtons.X2: return MouseButtons.XButton2;
                default: ReportEnumError(value); return MouseButtons.Left;
            }
        }
        #endregion // MouseButton

        #region RDC

        #region ClipboardStatus

        public static Protobuf.SendCollaborationEventsRequest.Types.ClipboardUploadStatus ToProto(this DTOs.Rdc.ClipboardUploadStatus value)
        {
            // Two statuses have cases, Success and Failed. The wire enum is nested in a request
            // message's Types container.
            switch (value)
            {
                case DTOs.Rdc.ClipboardUploadStatus.Success: return Protobuf.SendCollaborationEventsRequest.Types.ClipboardUploadStatus.Success;
                case DTOs.Rdc.ClipboardUploadStatus.Failed: return Protobuf.SendCollaborationEventsRequest.Types.ClipboardUploadStatus.Failed;
                // The fallback is Failed, so an unmatched model status is never sent as Success.
                default: ReportEnumError(value); return Protobuf.SendCollaborationEventsRequest.Types.ClipboardUploadStatus.Failed;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. Only an exact wire Success yields Success, and anything
        /// unrecognised reads as Failed.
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

        public static Protobuf.PropertyKey ToProto(this PropertyKey value)
        {
            // Six keys map by name, from None through EnableVideoPresenting. Any other value goes
            // out as None.
            switch (value)
            {
                case PropertyKey.None: return Protobuf.PropertyKey.None;
                case PropertyKey.Reserved: return Protobuf.PropertyKey.Reserved;
                case PropertyKey.VideoCaptureSetResolution: return Protobuf.PropertyKey.VideoCaptureSetResolution;
                case PropertyKey.EnableVideoDebugging: return Protobuf.PropertyKey.EnableVideoDebugging;
                case PropertyKey.EnableVideoRendering: return Protobuf.PropertyKey.EnableVideoRendering;
                case PropertyKey.EnableVideoPresenting: return Protobuf.PropertyKey.EnableVideoPresenting;
                default: ReportEnumError(value); return Protobuf.PropertyKey.None;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unrecognised wire key reads as None, so it cannot be
        /// taken for any of the video keys.
        /// </summary>
        public static PropertyKey ToModel(this Protobuf.PropertyKey value)
        {
            switch (value)
            {
                case Protobuf.PropertyKey.None: return PropertyKey.None;
                case Protobuf.PropertyKey.Reserved: return PropertyKey.Reserved;
                case Protobuf.PropertyKey.VideoCaptureSetResolution: return PropertyKey.VideoCaptureSetResolution;
                case Protobuf.PropertyKey.EnableVideoDebugging: return PropertyKey.EnableVideoDebugging;
                case Protobuf.PropertyKey.EnableVideoRendering: return PropertyKey.EnableVideoRendering;
                case Protobuf.PropertyKey.EnableVideoPresenting: return PropertyKey.EnableVideoPresenting;
                default: ReportEnumError(value); return PropertyKey.None;
            }
        }
        #endregion // PropertyKey

        #region RenderCreateMode

        public static Protobuf.RenderCreateMode ToProto(this RenderCreateMode value)
        {
            // Three modes map by name. Any other value goes out as Default.
            switch (value)
            {
                case RenderCreateMode.Default: return Protobuf.RenderCreateMode.Default;
                case RenderCreateMode.Legacy: return Protobuf.RenderCreateMode.Legacy;
                case RenderCreateMode.Extended: return Protobuf.RenderCreateMode.Extended;
                default: ReportEnumError(value); return Protobuf.RenderCreateMode.Default;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire mode reads as Default, not as Legacy or
        /// Extended.
        /// </summary>
        public static RenderCreateMode ToModel(this Protobuf.RenderCreateMode value)
        {
            switch (value)
            {
                case Protobuf.RenderCreateMode.Default: return RenderCreateMode.Default;
                case Protobuf.RenderCreateMode.Legacy: return RenderCreateMode.Legacy;
                case Protobuf.RenderCreateMode.Extended: return RenderCreateMode.Extended;
                default: ReportEnumError(value); return RenderCreateMode.Default;
            }
        }
        #endregion // RenderCreateMode

        #region RenderDeviceMode

        public static Protobuf.RenderDeviceMode ToProto(this RenderDeviceMode value)
        {
            // Four device modes map by identical names: Default, Hardware, Software and Reference.
            switch (value)
            {
                case RenderDeviceMode.Default: return Protobuf.RenderDeviceMode.Default;
                case RenderDeviceMode.Hardware: return Protobuf.RenderDeviceMode.Hardware;
                case RenderDeviceMode.Software: return Protobuf.RenderDeviceMode.Software;
                case RenderDeviceMode.Reference: return Protobuf.RenderDeviceMode.Reference;
                default: ReportEnumError(value); return Protobuf.RenderDeviceMode.Default;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire device mode reads as Default.
        /// </summary>
        public static RenderDeviceMode ToModel(this Protobuf.RenderDeviceMode value)
        {
            switch (value)
            {
                case Protobuf.RenderDeviceMode.Default: return RenderDeviceMode.Default;
                case Protobuf.RenderDeviceMode.Hardware: return RenderDeviceMode.Hardware;
                case Protobuf.RenderDeviceMode.Software: return RenderDeviceMode.Software;
                case Protobuf.RenderDeviceMode.Reference: return RenderDeviceMode.Reference;
                default: ReportEnumError(value); return RenderDeviceMode.Default;
            }
        }
        #endregion // RenderDeviceMode

        #region StreamPropertyKey

        public static Protobuf.StreamPropertyKey ToProto(this StreamPropertyKey value)
        {
            // Three keys have cases: None, FrameRate and MirrorView. Any other value goes out as
            // None.
            switch (value)
            {
                case StreamPropertyKey.None: return Protobuf.StreamPropertyKey.None;
                case StreamPropertyKey.FrameRate: return Protobuf.StreamPropertyKey.FrameRate;
                case StreamPropertyKey.MirrorView: return Protobuf.StreamPropertyKey.MirrorView;
                default: ReportEnumError(value); return Protobuf.StreamPropertyKey.None;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire key reads as None.
        /// </summary>
        public static StreamPropertyKey ToModel(this Protobuf.StreamPropertyKey value)
        {
            switch (value)
            {
                case Protobuf.StreamPropertyKey.None: return StreamPropertyKey.None;
                case Protobuf.StreamPropertyKey.FrameRate: return StreamPropertyKey.FrameRate;
                case Protobuf.StreamPropertyKey.MirrorView: return StreamPropertyKey.MirrorView;
                default: ReportEnumError(value); return StreamPropertyKey.None;
            }
        }
        #endregion // StreamPropertyKey

        #region VariantObjectType

        /// <summary>
        /// The model's Color has no wire member. Unmatched values fall back to Null in both directions.
        /// </summary>
        public static Protobuf.VariantObjectType ToProto(this VariantObjectType value)
        {
            // Five variant types are listed, from Null through Json. Any other model member
            // reaches default.
            switch (value)
            {
                case VariantObjectType.Null: return Protobuf.VariantObjectType.Null;
                case VariantObjectType.Boolean: return Protobuf.VariantObjectType.Boolean;
                case VariantObjectType.Integer: return Protobuf.VariantObjectType.Integer;
                case VariantObjectType.String: return Protobuf.VariantObjectType.String;
                case VariantObjectType.Json: return Protobuf.VariantObjectType.Json;
                default: ReportEnumError(value); return Protobuf.VariantObjectType.Null;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unrecognised wire type reads as Null, the same result as
        /// an explicit Null.
        /// </summary>
        public static VariantObjectType ToModel(this Protobuf.VariantObjectType value)
        {
            switch (value)
            {
                case Protobuf.VariantObjectType.Null: return VariantObjectType.Null;
                case Protobuf.VariantObjectType.Boolean: return VariantObjectType.Boolean;
                case Protobuf.VariantObjectType.Integer: return VariantObjectType.Integer;
                case Protobuf.VariantObjectType.String: return VariantObjectType.String;
                case Protobuf.VariantObjectType.Json: return VariantObjectType.Json;
                default: ReportEnumError(value); return VariantObjectType.Null;
            }
        }
        #endregion // VariantObjectType

        #region VideoCaptureError

        public static Protobuf.VideoCaptureError ToProto(this VideoCaptureError value)
        {
            // Five errors map by name. None is the fallback, separate from Unknown.
            switch (value)
            {
                case VideoCaptureError.None: return Protobuf.VideoCaptureError.None;
                case VideoCaptureError.Unknown: return Protobuf.VideoCaptureError.Unknown;
                case VideoCaptureError.NotAvailable: return Protobuf.VideoCaptureError.NotAvailable;
                case VideoCaptureError.StartError: return Protobuf.VideoCaptureError.StartError;
                case VideoCaptureError.InternalError: return Protobuf.VideoCaptureError.InternalError;
                default: ReportEnumError(value); return Protobuf.VideoCaptureError.None;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire error reads as None, while an explicit
        /// Unknown stays Unknown.
        /// </summary>
        public static VideoCaptureError ToModel(this Protobuf.VideoCaptureError value)
        {
            switch (value)
            {
                case Protobuf.VideoCaptureError.None: return VideoCaptureError.None;
                case Protobuf.VideoCaptureError.Unknown: return VideoCaptureError.Unknown;
                case Protobuf.VideoCaptureError.NotAvailable: return VideoCaptureError.NotAvailable;
                case Protobuf.VideoCaptureError.StartError: return VideoCaptureError.StartError;
                case Protobuf.VideoCaptureError.InternalError: return VideoCaptureError.InternalError;
                default: ReportEnumError(value); return VideoCaptureError.None;
            }
        }
        #endregion // VideoCaptureError

        #region VideoCaptureFramework

        public static Protobuf.VideoCaptureFrameworkType ToProto(this VideoCaptureFrameworkType value)
        {
            // Three frameworks have cases: Default, DirectShow and MediaFoundation. Any other
            // value goes out as Default.
            switch (value)
            {
                case VideoCaptureFrameworkType.Default: return Protobuf.VideoCaptureFrameworkType.Default;
                case VideoCaptureFrameworkType.DirectShow: return Protobuf.VideoCaptureFrameworkType.DirectShow;
                case VideoCaptureFrameworkType.MediaFoundation: return Protobuf.VideoCaptureFrameworkType.MediaFoundation;
                default: ReportEnumError(value); return Protobuf.VideoCaptureFrameworkType.Default;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire framework reads as Default.
        /// </summary>
        public static VideoCaptureFrameworkType ToModel(this Protobuf.VideoCaptureFrameworkType value)
        {
            switch (value)
            {
                case Protobuf.VideoCaptureFrameworkType.Default: return VideoCaptureFrameworkType.Default;
                case Protobuf.VideoCaptureFrameworkType.DirectShow: return VideoCaptureFrameworkType.DirectShow;
                case Protobuf.VideoCaptureFrameworkType.MediaFoundation: return VideoCaptureFrameworkType.MediaFoundation;
                default: ReportEnumError(value); return VideoCaptureFrameworkType.Default;
            }
        }
        #endregion // VideoCaptureFrameworkType

        #region VideoCaptureState

        public static Protobuf.VideoCaptureState ToProto(this VideoCaptureState value)
        {
            // Four states map by name. Unknown is both a member and the fallback.
            switch (value)
            {
                case VideoCaptureState.Unknown: return Protobuf.VideoCaptureState.Unknown;
                case VideoCaptureState.Started: return Protobuf.VideoCaptureState.Started;
                case VideoCaptureState.Stopped: return Protobuf.VideoCaptureState.Stopped;
                case VideoCaptureState.Failed: return Protobuf.VideoCaptureState.Failed;
                default: ReportEnumError(value); return Protobuf.VideoCaptureState.Unknown;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire capture state reads as Unknown, not as
        /// Failed.
        /// </summary>
        public static VideoCaptureState ToModel(this Protobuf.VideoCaptureState value)
        {
            switch (value)
            {
                case Protobuf.VideoCaptureState.Unknown: return VideoCaptureState.Unknown;
                case Protobuf.VideoCaptureState.Started: return VideoCaptureState.Started;
                case Protobuf.VideoCaptureState.Stopped: return VideoCaptureState.Stopped;
                case Protobuf.VideoCaptureState.Failed: return VideoCaptureState.Failed;
                default: ReportEnumError(value); return VideoCaptureState.Unknown;
            }
        }
        #endregion // VideoCaptureState

        #region VideoFrameRateConstraint

        public static Protobuf.VideoFrameRateConstraint ToProto(this VideoFrameRateConstraint value)
        {
            // Five constraints are listed, Default and four FrameRate members, each mapped by
            // identical name.
            switch (value)
            {
                case VideoFrameRateConstraint.Default: return Protobuf.VideoFrameRateConstraint.Default;
                case VideoFrameRateConstraint.FrameRate3: return Protobuf.VideoFrameRateConstraint.FrameRate3;
                case VideoFrameRateConstraint.FrameRate7: return Protobuf.VideoFrameRateConstraint.FrameRate7;
                case VideoFrameRateConstraint.FrameRate15: return Protobuf.VideoFrameRateConstraint.FrameRate15;
                case VideoFrameRateConstraint.FrameRate30: return Protobuf.VideoFrameRateConstraint.FrameRate30;
                default: ReportEnumError(value); return Protobuf.VideoFrameRateConstraint.Default;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire constraint reads as Default.
        /// </summary>
        public static VideoFrameRateConstraint ToModel(this Protobuf.VideoFrameRateConstraint value)
        {
            switch (value)
            {
                case Protobuf.VideoFrameRateConstraint.Default: return VideoFrameRateConstraint.Default;
                case Protobuf.VideoFrameRateConstraint.FrameRate3: return VideoFrameRateConstraint.FrameRate3;
                case Protobuf.VideoFrameRateConstraint.FrameRate7: return VideoFrameRateConstraint.FrameRate7;
                case Protobuf.VideoFrameRateConstraint.FrameRate15: return VideoFrameRateConstraint.FrameRate15;
                case Protobuf.VideoFrameRateConstraint.FrameRate30: return VideoFrameRateConstraint.FrameRate30;
                default: ReportEnumError(value); return VideoFrameRateConstraint.Default;
            }
        }
        #endregion // VideoFrameRateConstraint

        #region VideoQuality

        public static Protobuf.VideoQuality ToProto(this VideoQuality value)
        {
            // Six qualities are listed, Default and five Resolution members, each mapped by
            // identical name.
            switch (value)
            {
                case VideoQuality.Default: return Protobuf.VideoQuality.Default;
                case VideoQuality.Resolution45P: return Protobuf.VideoQuality.Resolution45P;
                case VideoQuality.Resolution90P: return Protobuf.VideoQuality.Resolution90P;
                case VideoQuality.Resolution180P: return Protobuf.VideoQuality.Resolution180P;
                case VideoQuality.Resolution360P: return Protobuf.VideoQuality.Resolution360P;
                case VideoQuality.Resolution720P: return Protobuf.VideoQuality.Resolution720P;
                default: ReportEnumError(value); return Protobuf.VideoQuality.Default;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire quality reads as Default.
        /// </summary>
        public static VideoQuality ToModel(this Protobuf.VideoQuality value)
        {
            switch (value)
            {
                case Protobuf.VideoQuality.Default: return VideoQuality.Default;
                case Protobuf.VideoQuality.Resolution45P: return VideoQuality.Resolution45P;
                case Protobuf.VideoQuality.Resolution90P: return VideoQuality.Resolution90P;
                case Protobuf.VideoQuality.Resolution180P: return VideoQuality.Resolution180P;
                case Protobuf.VideoQuality.Resolution360P: return VideoQuality.Resolution360P;
                case Protobuf.VideoQuality.Resolution720P: return VideoQuality.Resolution720P;
                default: ReportEnumError(value); return VideoQuality.Default;
            }
        }
        #endregion // VideoQuality

        #region VideoQualityConstraint

        /// <summary>
        /// These are the same six member names as VideoQuality, but the enums are separate types on
        /// each side, so this pair needs its own switches.
        /// </summary>
        public static Protobuf.VideoQualityConstraint ToProto(this VideoQualityConstraint value)
        {
            switch (value)
            {
                case VideoQualityConstraint.Default: return Protobuf.VideoQualityConstraint.Default;
                case VideoQualityConstraint.Resolution45P: return Protobuf.VideoQualityConstraint.Resolution45P;
                case VideoQualityConstraint.Resolution90P: return Protobuf.VideoQualityConstraint.Resolution90P;
                case VideoQualityConstraint.Resolution180P: return Protobuf.VideoQualityConstraint.Resolution180P;
                case VideoQualityConstraint.Resolution360P: return Protobuf.VideoQualityConstraint.Resolution360P;
                case VideoQualityConstraint.Resolution720P: return Protobuf.VideoQualityConstraint.Resolution720P;
                default: ReportEnumError(value); return Protobuf.VideoQualityConstraint.Default;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire constraint reads as Default.
        /// </summary>
        public static VideoQualityConstraint ToModel(this Protobuf.VideoQualityConstraint value)
        {
            switch (value)
            {
                case Protobuf.VideoQualityConstraint.Default: return VideoQualityConstraint.Default;
                case Protobuf.VideoQualityConstraint.Resolution45P: return VideoQualityConstraint.Resolution45P;
                case Protobuf.VideoQualityConstraint.Resolution90P: return VideoQualityConstraint.Resolution90P;
                case Protobuf.VideoQualityConstraint.Resolution180P: return VideoQualityConstraint.Resolution180P;
                case Protobuf.VideoQualityConstraint.Resolution360P: return VideoQualityConstraint.Resolution360P;
                case Protobuf.VideoQualityConstraint.Resolution720P: return VideoQualityConstraint.Resolution720P;
                default: ReportEnumError(value); return VideoQualityConstraint.Default;
            }
        }
        #endregion // VideoQualityConstraint

        #region VideoQualityIndex

        public static Protobuf.VideoQualityIndex ToProto(this VideoQualityIndex value)
        {
            // Five indexes are listed, None and QualityIndex1 to QualityIndex4, each mapped by
            // identical name.
            switch (value)
            {
                case VideoQualityIndex.None: return Protobuf.VideoQualityIndex.None;
                case VideoQualityIndex.QualityIndex1: return Protobuf.VideoQualityIndex.QualityIndex1;
                case VideoQualityIndex.QualityIndex2: return Protobuf.VideoQualityIndex.QualityIndex2;
                case VideoQualityIndex.QualityIndex3: return Protobuf.VideoQualityIndex.QualityIndex3;
                case VideoQualityIndex.QualityIndex4: return Protobuf.VideoQualityIndex.QualityIndex4;
                default: ReportEnumError(value); return Protobuf.VideoQualityIndex.None;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire index reads as None.
        /// </summary>
        public static VideoQualityIndex ToModel(this Protobuf.VideoQualityIndex value)
        {
            switch (value)
            {
                case Protobuf.VideoQualityIndex.None: return VideoQualityIndex.None;
                case Protobuf.VideoQualityIndex.QualityIndex1: return VideoQualityIndex.QualityIndex1;
                case Protobuf.VideoQualityIndex.QualityIndex2: return VideoQualityIndex.QualityIndex2;
                case Protobuf.VideoQualityIndex.QualityIndex3: return VideoQualityIndex.QualityIndex3;
                case Protobuf.VideoQualityIndex.QualityIndex4: return VideoQualityIndex.QualityIndex4;
                default: ReportEnumError(value); return VideoQualityIndex.None;
            }
        }
        #endregion // VideoQualityIndex

        #region VideoQualityIndexUpdateReason

        public static Protobuf.VideoQualityIndexUpdateReason ToProto(this VideoQualityIndexUpdateReason value)
        {
            // Two reasons have cases, None and CpuUsage. Any other value goes out as None.
            switch (value)
            {
                case VideoQualityIndexUpdateReason.None: return Protobuf.VideoQualityIndexUpdateReason.None;
                case VideoQualityIndexUpdateReason.CpuUsage: return Protobuf.VideoQualityIndexUpdateReason.CpuUsage;
                default: ReportEnumError(value); return Protobuf.VideoQualityIndexUpdateReason.None;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire reason reads as None.
        /// </summary>
        public static VideoQualityIndexUpdateReason ToModel(this Protobuf.VideoQualityIndexUpdateReason value)
        {
            switch (value)
            {
                case Protobuf.VideoQualityIndexUpdateReason.None: return VideoQualityIndexUpdateReason.None;
                case Protobuf.VideoQualityIndexUpdateReason.CpuUsage: return VideoQualityIndexUpdateReason.CpuUsage;
                default: ReportEnumError(value); return VideoQualityIndexUpdateReason.None;
            }
        }
        #endregion // VideoQualityIndexUpdateReason

        #region VideoResourcesLimitedReason

        public static Protobuf.VideoResourcesLimitedReason ToProto(this VideoResourcesLimitedReason value)
        {
            // Two reasons have cases, Unknown and AudioSharing. Unknown doubles as the fallback.
            switch (value)
            {
                case VideoResourcesLimitedReason.Unknown: return Protobuf.VideoResourcesLimitedReason.Unknown;
                case VideoResourcesLimitedReason.AudioSharing: return Protobuf.VideoResourcesLimitedReason.AudioSharing;
                default: ReportEnumError(value); return Protobuf.VideoResourcesLimitedReason.Unknown;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire reason reads as Unknown.
        /// </summary>
        public static VideoResourcesLimitedReason ToModel(this Protobuf.VideoResourcesLimitedReason value)
        {
            switch (value)
            {
                case Protobuf.VideoResourcesLimitedReason.Unknown: return VideoResourcesLimitedReason.Unknown;
                case Protobuf.VideoResourcesLimitedReason.AudioSharing: return VideoResourcesLimitedReason.AudioSharing;
                default: ReportEnumError(value); return VideoResourcesLimitedReason.Unknown;
            }
        }
        #endregion // VideoResourcesLimitedReason

        #region VideoShareSessionState

        /// <summary>
        /// Unmatched values fall back to Idle in both directions.
        /// </summary>
        public static Protobuf.VideoShareSessionState ToProto(this VideoShareSessionState value)
        {
            // Four states map by name, from Idle through Paused.
            switch (value)
            {
                case VideoShareSessionState.Idle: return Protobuf.VideoShareSessionState.Idle;
                case VideoShareSessionState.Playing: return Protobuf.VideoShareSessionState.Playing;
                case VideoShareSessionState.Stopped: return Protobuf.VideoShareSessionState.Stopped;
                case VideoShareSessionState.Paused: return Protobuf.VideoShareSessionState.Paused;
                default: ReportEnumError(value); return Protobuf.VideoShareSessionState.Idle;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire state reads as Idle, not as Stopped.
        /// </summary>
        public static VideoShareSessionState ToModel(this Protobuf.VideoShareSessionState value)
        {
            switch (value)
            {
                case Protobuf.VideoShareSessionState.Idle: return VideoShareSessionState.Idle;
                case Protobuf.VideoShareSessionState.Playing: return VideoShareSessionState.Playing;
                case Protobuf.VideoShareSessionState.Stopped: return VideoShareSessionState.Stopped;
                case Protobuf.VideoShareSessionState.Paused: return VideoShareSessionState.Paused;
                default: ReportEnumError(value); return VideoShareSessionState.Idle;
            }
        }
        #endregion // VideoShareSessionState

        #region VideoLayoutProfile

        /// <summary>
        /// The type names differ between sides: the model's VideoLayoutProfile pairs with the wire's
        /// VideoStreamLayoutProfile. Unmatched values fall back to None.
        /// </summary>
        public static Protobuf.VideoStreamLayoutProfile ToProto(this DTOs.VideoLayoutProfile value)
        {
            // Six profiles map by identical member names, from None through Custom.
            switch (value)
            {
                case DTOs.VideoLayoutProfile.None: return Protobuf.VideoStreamLayoutProfile.None;
                case DTOs.VideoLayoutProfile.ActiveSpeaker: return Protobuf.VideoStreamLayoutProfile.ActiveSpeaker;
                case DTOs.VideoLayoutProfile.ContinuousPresence: return Protobuf.VideoStreamLayoutProfile.ContinuousPresence;
                case DTOs.VideoLayoutProfile.ConstantPresence: return Protobuf.VideoStreamLayoutProfile.ConstantPresence;
                case DTOs.VideoLayoutProfile.Filmstrip: return Protobuf.VideoStreamLayoutProfile.Filmstrip;
                case DTOs.VideoLayoutProfile.Custom: return Protobuf.VideoStreamLayoutProfile.Custom;
                default: ReportEnumError(value); return Protobuf.VideoStreamLayoutProfile.None;
            }
        }

        /// <summary>
        /// Mirror of the ToProto above. An unmatched wire profile reads as None.
        /// </summary>
        public static DTOs.VideoLayoutProfile ToModel(this Protobuf.VideoStreamLayoutProfile value)
        {
            switch (value)
            {
                case Protobuf.VideoStreamLayoutProfile.None: return DTOs.VideoLayoutProfile.None;
                case Protobuf.VideoStreamLayoutProfile.ActiveSpeaker: return DTOs.VideoLayoutProfile.ActiveSpeaker;
                case Protobuf.VideoStreamLayoutProfile.ContinuousPresence: return DTOs.VideoLayoutProfile.ContinuousPresence;
                case Protobuf.VideoStreamLayoutProfile.ConstantPresence: return DTOs.VideoLayoutProfile.ConstantPresence;
                case Protobuf.VideoStreamLayoutProfile.Filmstrip: return DTOs.VideoLayoutProfile.Filmstrip;
                case Protobuf.VideoStreamLayoutProfile.Custom: return DTOs.VideoLayoutProfile.Custom;
                default: ReportEnumError(value); return DTOs.VideoLayoutProfile.None;
            }
        }
        #endregion // VideoLayoutProfile

        /// <summary>
        /// Every default branch in the class calls this with its unmatched value before returning
        /// the fallback. The type parameter lets each caller pass its own enum, model or wire,
        /// without converting it first.
        /// </summary>
        private static void ReportEnumError<T>(T value)
        {
        }
    }
}
