using Newtonsoft.Json;
using System;

namespace SeldaNix.VideoEffects.DTOs
{
    /// <summary>
    /// Defines the set of image filter options. If a value is set to false it indicates that those images will not be filtered out / included in the set of images.
    /// </summary>
    [System.Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class ImageFilterOptions
    {
        /// <summary>
        /// Exclude user images, true to filter them out otherwise false.
        /// </summary>
        public bool ExcludeUserImages { get; set; }

        /// <summary>
        /// Exclude default images, true to filter them out otherwise false.
        /// </summary>
        public bool ExcludeDefaultImages { get; set; }

        /// <summary>
        /// Exclude per machine default images, true to filter them out otherwise false.
        /// </summary>
        public bool ExcludePerMachineDefaultImages { get; set; }

        /// <summary>
        /// Exclude per user default images, true to filter them out otherwise false.
        /// </summary>
        public bool ExcludePerUserDefaultImages { get; set; }

        /// <summary>
        /// Exclude admin sync images, true to filter them out otherwise false.
        /// </summary>
        public bool ExcludeAdminSyncImages { get; set; }
    }
}
