using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The media facade.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaFacadeType
    {
        /// <summary>
        /// Use default facade, which is depending on platform.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Custom facade
        /// </summary>
        Custom = 1
    }
}
