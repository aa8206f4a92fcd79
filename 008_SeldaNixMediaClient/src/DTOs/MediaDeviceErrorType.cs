using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The media device error type
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaDeviceErrorType
    {
        /// <summary>
        /// The numbers run from 0 to 8 and then jump to 99 for Internal. New members should not use
        /// 9 to 98 without checking readers that expect this layout.
        /// </summary>
        None = 0,
        InputTimeout = 1,
        NoMicrophonePermission = 2,
        DeviceInUse = 3,
        UnsupportedSampleRate = 4,
        AudioServiceUnavailable = 5,
        NotFound = 6,
        Other = 7,

        /// <summary>
        /// Device inalid for specific use caused attachment failure
        /// </summary>
        Invalid = 8,

        /// <summary>
        /// Internal device error caused attachment failure
        /// </summary>
        Internal = 99
    }
}
