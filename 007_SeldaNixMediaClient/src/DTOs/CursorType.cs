using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Serialized by camel-cased name; Invalid at 999 marks a cursor with no mapping.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]

    public enum CursorType
    {
        Arrow,
        IBeam,
        PointingHand,
        ResizeLeftRight,
        ResizeUpDown,
        CrossHair,

        NotAllowed,
        /// <summary>
        /// Jumps to 17, so UpArrow through Help follow on as 18 to 23.
        /// </summary>
        CursorWait = 17,
        UpArrow,
        NWSE, // resize top left to bottom right
        NESW, // resize top right to bottom left
        SizeAll, // resize all directions
        AppStarting, // loading
        Help, //IDC_HELP
        /// <summary>
        /// Kept far above the other values so it never collides with a new cursor added after Help.
        /// </summary>
        Invalid = 999,
    }

    /// <summary>
    /// Camel-cased names in JSON; renaming a member breaks existing payloads.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum DCPConnectionStatus
    {
        Unknown,

        /// <summary>
        /// relates to TXStatusIdle
        /// </summary>
        Idle,

        /// <summary>
        /// relates to TXStatusConnecting
        /// </summary>
        Connecting,

        /// <summary>
        /// relates to TXStatusConnected
        /// </summary>
        Connected,

        /// <summary>
        /// relates to TXStatusDisconnected
        /// </summary>
        Disconnected,

        /// <summary>
        /// Not one of the transport states above, so it follows on after Disconnected.
        /// </summary>
        NotRunning
    }

    /// <summary>
    /// Only two levels, so an error is simply anything that is not a warning.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum ErrorLevel
    {
        Error,
        Warning
    }
}
