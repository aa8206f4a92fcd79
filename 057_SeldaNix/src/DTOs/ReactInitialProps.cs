using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.Common.App.DTOs;
using SeldaNix.Config;
using SeldaNix.Telemetry.DTOs;
using Newtonsoft.Json;

namespace SeldaNix.DTOs
{
    /// <summary>
    /// React initial communication object.
    /// </summary>
    public class ReactInitialProps
    {
        /// <summary>
        /// Application details
        /// </summary>
        [JsonProperty(PropertyName = "appDetails")]
        public ApplicationDetails ApplicationDetails { get; set; }

        /// <summary>
        /// System details
        /// </summary>
        [JsonProperty(PropertyName = "systemDetails")]
        public SystemDetails SystemDetails { get; set; }

        /// <summary>
        /// Accessibility settings
        /// </summary>
        [JsonProperty(PropertyName = "accessibilityDetails")]
        public AccessibilityDetails AccessibilityDetails { get; set; }

        /// <summary>
        /// RALSATIX desktop configuration
        /// </summary>
        [JsonProperty(PropertyName = "seldaNixConfiguration")]
        public SeldaNixConfiguration SeldaNixConfiguration { get; set; }

        /// <summary>
        /// Storage details
        /// </summary>
        [JsonProperty(PropertyName = "storageDetails")]
        public StorageDetails StorageDetails { get; set; }

        /// <summary>
        /// Telemetry details
        /// </summary>
        [JsonProperty(PropertyName = "telemetryDetails")]
        public TelemetryDetails TelemetryDetails { get; set; }

        /// <summary>
        /// ShouldSerialize AppDetails
        /// </summary>
        public bool ShouldSerializeApplicationDetails()
        {
            // Json.NET calls ShouldSerialize plus the C# property name, not the JSON name, so
            // renaming a property requires renaming its method. Each section that is null is left
            // out of the JSON instead of being written as null.
            return ApplicationDetails != null;
        }

        /// <summary>
        /// ShouldSerialize SystemDetails
        /// </summary>
        public bool ShouldSerializeSystemDetails()
        {
            return SystemDetails != null;
        }

        /// <summary>
        /// ShouldSerialize AccessibilityDetails
        /// </summary>
        public bool ShouldSerializeAccessibilityDetails()
        {
            return AccessibilityDetails != null;
        }
        /// <summary>
        /// ShouldSerialize Configuration
        /// </summary>
        public bool ShouldSerializeSeldaNixConfiguration()
        {
            return SeldaNixConfiguration != null;
        }
        /// <summary>
        /// ShouldSerialize StorageDetails
        /// </summary> 
        public bool ShouldSerializeStorageDetails()
        {
            return StorageDetails != null;
        }
        /// <summary>
        /// ShouldSerialize TelemetryDetails
        /// </summary> 
        public bool ShouldSerializeTelemetryDetails()
        {
            return TelemetryDetails != null;
        }
    }
}
