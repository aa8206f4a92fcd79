/*
 * Tracks a media session's connection lifecycle, serialized as camel-cased names;
 * default(MediaSessionState) is Defunct because it is zero.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    [JsonConverter(typeof(StringEnumConverter), true)]

    public enum MediaSessionState
    {
        Defunct,
        Disconnected,
        Connecting,
        Connected,
        Disconnecting
    }
}
