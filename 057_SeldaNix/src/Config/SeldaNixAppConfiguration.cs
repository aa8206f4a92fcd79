using Newtonsoft.Json;

namespace SeldaNix.Config
{
    /// <summary>
    /// A model class to hold configurations
    /// </summary>
    public class SeldaNixAppConfiguration
    {
        /// <summary>
        /// Enterprise Identifier
        /// </summary>
        [JsonProperty(PropertyName = "enterprise_id")]
        public string EnterpriseId { get; set; }

        /// <summary>
        /// Preferred Media
        /// </summary>
        [JsonProperty(PropertyName = "preferred_media")]
        public PreferredMedia PreferredMedia { get; set; }

        /// <summary>
        /// The type of Media Session Type
        /// </summary>
        [JsonProperty(PropertyName = "media_capture_session_type")]
        public string MediaCaptureSessionType { get; set; }

        /// <summary>
        /// The type of Render mode
        /// </summary>
        [JsonProperty(PropertyName = "media_render_mode")]
        public string MediaRenderMode { get; set; }

        /// <summary>
        /// Developer Arguments
        /// </summary>
        [JsonProperty(PropertyName = "dev_args")]
        public DevArgs DevArgs { get; set; }
    }
}
