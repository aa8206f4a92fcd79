/*
 * Lifecycle states of the media client, serialized by camel-case name. An unset field reads as
 * Defunct because Defunct is 0.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The media client state enumeration
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaClientState
    {
        Defunct = 0,
        Created = 1,
        Deinitialized = 2,
        Initializing = 3,
        Initialized = 4,
        Deinitializing = 5,
    }
}
