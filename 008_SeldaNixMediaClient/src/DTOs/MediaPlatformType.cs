using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The MediaPlatformType enumeration for the platform in which to instantiate the MediaFacade.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaPlatformType
    {
        /// <summary>
        /// Other is 99, leaving room for more platforms below it.
        /// </summary>
        Default = 0,
        Desktop = 1,
        DCP = 2,
        Other = 99
    }
}
