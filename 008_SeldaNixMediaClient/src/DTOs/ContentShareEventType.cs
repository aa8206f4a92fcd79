/*
 * Events raised while receiving or sending shared content, serialized by camel-case name, for
 * example "sendingHijacked". None, which is 0, is what an unset field holds.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The content share event triggered within the client.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum ContentShareEventType
    {
        None = 0,
        ReceivingStarted = 1,
        ReceivingStopped = 2,
        SendingStarted = 3,
        SendingUpdated = 4,
        SendingStopped = 5,
        SendingHijacked = 6,
        SendingFailed = 7,
        SendingPaused = 8,
        SendingResumed = 9
    }
}
