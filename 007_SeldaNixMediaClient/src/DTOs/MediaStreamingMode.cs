/*
 * Selects which media kinds are streamed, serialized as camel-cased names; Invalid is zero, so it
 * is the default.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    [JsonConverter(typeof(StringEnumConverter), true)]

    public enum MediaStreamingMode
    {
        Invalid,
        None,
        Audio,
        Video,
        AudioVideo
    }
}
