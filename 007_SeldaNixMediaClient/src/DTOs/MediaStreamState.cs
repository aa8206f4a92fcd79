/*
 * Tracks a media stream's lifecycle with spaced explicit values (None 0, Stopped 20 through Failed
 * 99), serialized as camel-cased names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    [JsonConverter(typeof(StringEnumConverter), true)]

    public enum MediaStreamState
    {
        None = 0,
        Stopped = 20,
        Started = 30,
        Closing = 40,
        Closed = 50,
        Failed = 99,
    }
}
