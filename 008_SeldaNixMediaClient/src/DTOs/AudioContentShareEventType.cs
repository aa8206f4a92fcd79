using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The content share event triggered within the client.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum AudioContentShareEventType
    {
        /// <summary>
        /// Serialized as camel-cased names; Failed is the only member that marks an error outcome.
        /// </summary>
        None = 0,
        Started = 1,
        Stopped = 2,
        Paused = 3,
        Resumed = 4,
        Failed = 5
    }
}
