using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.Updater.DTOs {
    /// <summary>
    /// Update settings raw object class to serialize/deserialize.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class UpdateSettings {
        /// <summary>
        /// URL of the application update package.
        /// </summary>
        /// <remarks>This setting is required.</remarks>
        public string AppUrl { get; set; }

        /// <summary>
        /// The application version.
        /// </summary>
        public Version AppVersion { get; set; }

        /// <summary>
        /// URL of the video effects library update package.
        /// </summary>
        public string VideoEffectsLibraryUrl { get; set; }

        /// <summary>
        /// The video effects library version.
        /// </summary>
        public Version VideoEffectsLibraryVersion { get; set; }

        /// <summary>
        /// Indicates whether delta updates are permitted.
        /// </summary>
        public bool EnableDeltaUpdates { get; set; }
    }
}
