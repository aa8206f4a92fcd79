using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The media stream state.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaStreamState
    {
        /// <summary>
        /// The steps of 10 leave room for new states between existing ones, and the lifecycle order
        /// follows from the numbers.
        /// </summary>
        None = 0,
        Stopped = 20,
        Started = 30,
        Closing = 40,
        Closed = 50,
        Failed = 99,
        /// <summary>
        /// No stream to take a state from.
        /// </summary>
        Invalid = -1
    }
}
