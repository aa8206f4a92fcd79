/*
 * Tracks video capture state, serialized as camel-cased names; Unknown is zero and the default.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    [JsonConverter(typeof(StringEnumConverter), true)]

    public enum VideoCaptureState
    {
        Unknown,
        Started,
        Stopped,
        Failed
    }
}
