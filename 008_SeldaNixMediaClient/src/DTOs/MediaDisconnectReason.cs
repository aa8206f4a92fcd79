/*
 * Why a media connection ended, serialized by camel-case name; Unknown, which is 0, is what an
 * unset field holds.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The NotifyDisconnect reason.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaDisconnectReason
    {
        Unknown = 0,
        Normal = 1,
        Unexpected = 2,
        Error = 3,
        Other = 4
    }
}
