/*
 * Which side ended a media connection, serialized by camel-case name; Unknown is 0.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The NotifyDisconnect direction.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaDisconnectDirection
    {
        Unknown = 0,
        Local = 1,
        Remote = 2
    }
}
