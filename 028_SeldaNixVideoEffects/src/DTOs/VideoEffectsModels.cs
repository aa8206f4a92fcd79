using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.VideoEffects.DTOs
{
    /// <summary>
    /// Object that holds the details of the version and URI of the video effects
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoEffectsUpdateSettings
    {
        /// <summary>
        /// URL containing the video effects
        /// </summary>
        public string VideoEffectsLibraryUrl { get; set; }

        /// <summary>
        /// Version of video effects
        /// </summary>
        public Version VideoEffectsLibraryVersion { get; set; }
    }

    /// <summary>
    /// Supplies BaseDataFolder. VideoEffectsUserInstallationManager rejects a null or whitespace
    /// value and installs under VideoEffects\Module inside it.
    /// </summary>
    public sealed class VideoEffectsConfiguration
    {
        /// <summary>
        /// base data folder of video effects
        /// </summary>
        public string BaseDataFolder { get; set; }
    }
}
