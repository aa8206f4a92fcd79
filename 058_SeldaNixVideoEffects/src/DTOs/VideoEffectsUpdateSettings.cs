using Newtonsoft.Json;
using System;

namespace SeldaNix.VideoEffects.DTOs
{
    /// <summary>
    /// Defines a data object to contain the video effects / virtual background library update settings.
    /// </summary>
    [System.Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public sealed class VideoEffectsUpdateSettings
    {
        /// <summary>
        /// Gets or sets a value indicating whether to exclude the Personify library from the update.
        /// </summary>
        public bool ExcludePersonifyLibrary { get; set; }

        /// <summary>
        /// Gets or sets the Personify library download URL.
        /// </summary>
        public string PersonifyLibraryUrl { get; set; }

        /// <summary>
        /// Gets or sets the Personify library version.
        /// </summary>
        public Version PersonifyLibraryVersion { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to exclude the Verizon library from the updatee.
        /// </summary>
        public bool ExcludeVerizonLibrary { get; set; }

        /// <summary>
        /// Gets or sets the Verizon library download URL.
        /// </summary>
        public string VerizonLibraryUrl { get; set; }

        /// <summary>
        /// Gets or sets the Verizon library version.
        /// </summary>
        public Version VerizonLibraryVersion { get; set; }
    }
}
