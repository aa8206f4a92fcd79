using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Linq;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Camel-cased names in JSON; Unknown is the zero default, so an unset direction is neither
    /// receive nor transmit.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]

    public enum MediaStreamDirection
    {
        Unknown,
        /// <summary>
        /// Inbound media (toward this MediaClient instance)
        /// </summary>
        Receive,
        /// <summary>
        /// Outbound media (from this MediaClient instance)
        /// </summary>
        Transmit
    }
}
