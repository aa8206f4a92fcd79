using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// MediaStreamDirection statistics of the MediaSession
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaStreamDirection
    {
        /// <summary>
        /// Unknown is 0, so an unset direction is neither Receive nor Transmit.
        /// </summary>
        Unknown = 0,
        Receive = 1,
        Transmit = 2
    }
}
