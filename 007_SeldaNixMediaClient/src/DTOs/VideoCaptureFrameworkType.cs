/*
 * Selects the video capture framework, serialized as camel-cased names; Default is explicitly
 * zero.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    [JsonConverter(typeof(StringEnumConverter), true)]

    public enum VideoCaptureFrameworkType
    {
        Default = 0,
        DirectShow,
        MediaFoundation,
    }
}
