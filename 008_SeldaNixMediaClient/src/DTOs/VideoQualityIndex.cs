using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Indicates the various levels of quality
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum VideoQualityIndex
    {
        /// <summary>
        /// Quality Index is not known/default. We do NOT CURRENTLY ALlOW 0.
        /// </summary>
        None = 0,

        /// <summary>
        /// Highest quality
        /// </summary>
        QualityIndex1 = 1,

        /// <summary>
        /// Medicum quality
        /// </summary>
        QualityIndex2 = 2,



        /// <summary>
        /// Lowest quality - or mute
        /// </summary>
        QualityIndex3 = 3,

        /// <summary>
        /// Video is about to be dropped
        /// </summary>
        QualityIndex4 = 4
    }
}
