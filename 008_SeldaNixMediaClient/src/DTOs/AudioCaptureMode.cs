/*
 * Audio capture modes, written to JSON as camel-case names such as "personal" rather than numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The capture audio mode.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum AudioCaptureMode
    {
        Default = 0,
        Personal = 1,
        Group = 2,
        Transparent = 3
    }
}
