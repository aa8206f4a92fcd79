using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The media facade fallback option.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaFacadeFallbackOption
    {
        /// <summary>
        /// Use default fallback, which is equivalent to Normal.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Default fallback.
        /// </summary>
        Normal = 1,

        /// <summary>
        /// Disallow fallback.
        /// </summary>
        Disallow = 2
    }
}
