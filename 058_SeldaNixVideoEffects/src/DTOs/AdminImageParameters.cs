using SeldaNix.VideoEffects.DTOs;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SeldaNix.VideoEffects.DTOs
{
    /// <summary>
    /// Defines the parameters for images to be processed.
    /// </summary>
    [System.Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class AdminImageData
    {
        /// <summary>
        /// The unique Id of the image.
        /// </summary>
        public string ImageId { get; set; } = string.Empty;

        /// <summary>
        /// The URL to download the image.
        /// </summary>
        public string DownloadUrl { get; set; } = string.Empty;
    }
}

namespace SeldaNix.VideoEffects.DTOs
{
    /// <summary>
    /// Defines the parameters for images to be processed.
    /// </summary>
    [System.Serializable]
    public class AdminImageParameters
    {
        /// <summary>
        /// The images to be processed.
        /// </summary>
        public List<AdminImageData> ImageDetails { get; set; }
    }
}
