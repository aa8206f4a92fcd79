/*
 * Media session lifecycle states, written to JSON as camel-case names. A default-initialized value
 * is Defunct, since Defunct is 0.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The MediaSessionState enumeration
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaSessionState
    {
        Defunct = 0,
        Disconnected = 1,
        Connecting = 2,
        Connected = 3,
        Disconnecting = 4,
    }
}
