using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The MediaStreamType statistics of the MediaSession
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaStreamType
    {
        None = 0,
        Local = 1,
        Remote = 2,
        Content = 3,
        ContentReflection = 4,
        /// <summary>
        /// Device is 5, not 4, matching ContentShareType.Device.
        /// </summary>
        Device = 5, // uncommonly not match 4 (which is V2 corresponds to 2)
        Test = 99,
        Camera = 100,
        ScreenShare = 101,
        ProprietaryApp = 102,
        AudioFilePlayback = 103,
        RemoteDesktopControl = 104,
        ClosedCaption = 105,
        Unknown = 106,
        Undefined = 107,
        AudioOnly = 108,
        AudioOverlay = 109,
        RemoteOverlay = 110,
        /// <summary>
        /// No stream to take a type from.
        /// </summary>
        Invalid = -1
    }
}
