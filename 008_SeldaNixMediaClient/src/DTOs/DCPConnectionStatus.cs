/*
 * Connection status values, serialized by camel-case name; Unknown is 0, the default value.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum DCPConnectionStatus
    {
        Unknown = 0,
        Idle = 1,
        Connecting = 2,
        Connected = 3,
        Disconnected = 4,
        NotRunning = 5
    }
}
