using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Camel-cased names in JSON; Default is the fallback for an unrecognised architecture.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]

    public enum MediaArchitectureType
    {
        /// <summary>
        /// Represents an unknown or default media architecture. Handles specification of unknown architecture type.
        /// </summary>
        Default,

        /// <summary>
        /// OnVideo media architecture - interop between RE and RDC/contentshare
        /// </summary>
        OnVideo,

        /// <summary>
        /// Sequin media architecture - additional architecture geared towards advanced media scenarios like individual media stream control, etc...
        /// </summary>
        Sequin,
    }

}
