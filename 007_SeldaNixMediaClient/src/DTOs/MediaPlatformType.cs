using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Enumerates supported media platform type.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]

    public enum MediaPlatformType
    {
        /// <summary>
        /// Camel-cased names in JSON; Other is fixed at 99, apart from the real platforms.
        /// </summary>
        Default,
        Desktop,
        DCP,
        Other = 99,
    }
}
