using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs.Rdc
{
    /// <summary>
    /// Different type of remote desktop control messages.
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// A message type indicating the remote control is requested.
        /// </summary>
        Requested,

        /// <summary>
        /// A message type indicating remote control is release.
        /// </summary>
        Released,

        /// <summary>
        /// A message type indicating remote control request status.
        /// </summary>
        StatusGranted,

        /// <summary>
        /// A message type to indicating the device on/off event on host side.
        /// </summary>
        Indication,

        /// <summary>
        /// A message type indicating cursor type change.
        /// </summary>
        CursorChanged,

        /// <summary>
        /// A message type indicating timeout of a remote control request.
        /// </summary>
        RequestTimeout,

        /// <summary>
        /// A message type indicating RDC manager state has changed.
        /// </summary>
        RdcManagerStateChanged,

        /// <summary>
        /// A message type indicating screen change has happened on the host's screen.
        /// </summary>
        ScreenChanged,

        /// <summary>
        /// A message type indicating clipboard upload is started or completed on the host's screen.
        /// </summary>
        ClipboardUploadStatus,

        // The message kinds of the media client protocol's RDCSessionUpdatedEventArgs
        // (SeldaNix.MediaClient.Protocol's EnumAdapter maps them by name).
        Unknown,
        ClipboardUploadStarted,
        ClipboardUploadCompleted,
        ConnectionConnected,
        ConnectionNetworkDisconnected,
        SessionControlRequestRejected,
        SessionControlRequestAccepted,
        SessionControlRequestRevoked
    }
}
