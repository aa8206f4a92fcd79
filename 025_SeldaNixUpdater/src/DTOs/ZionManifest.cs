using System;
using Newtonsoft.Json;

namespace SeldaNix.Updater.DTOs
{
    /// <summary>
    /// Manifest read from JSON; each property binds to the camelCase name in its JsonProperty
    /// attribute, not the C# name.
    /// </summary>
    class ZionManifest
    {
        // ReSharper disable once InconsistentNaming
        [JsonProperty(PropertyName = "installerUri")]
        public Uri InstallerUri { get; set; }

        // ReSharper disable once InconsistentNaming
        [JsonProperty(PropertyName = "x64")]
        public ZionManifestPlatform X64 { get; set; }

        // ReSharper disable once InconsistentNaming
        [JsonProperty(PropertyName = "arm64")]
        public ZionManifestPlatform Arm64 { get; set; }

        /// <summary>
        /// Indented JSON of the whole manifest, handy for logging what was read.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }

    class ZionManifestPlatform
    {
        // ReSharper disable once InconsistentNaming
        [JsonProperty(PropertyName = "minVersion")]
        public Version MinVersion { get; set; }

        // ReSharper disable once InconsistentNaming
        [JsonProperty(PropertyName = "appInstallerUri")]
        public string AppInstallerUri { get; set; }

        // ReSharper disable once InconsistentNaming
        [JsonProperty(PropertyName = "upgradeToWinNextUri")]
        public string UpgradeToWinNextUri { get; set; }
    }
}
