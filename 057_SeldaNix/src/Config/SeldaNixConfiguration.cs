using Newtonsoft.Json;

namespace SeldaNix.Config
{
    /// <summary>
    /// Represents the root application configuration object;
    /// </summary>
    public class SeldaNixConfiguration
    {
        /// <summary>
        /// The root JSON object holds every app setting under the single "seldanixapp" key.
        /// </summary>
        [JsonProperty(PropertyName = "seldanixapp")]
        public SeldaNixAppConfiguration AppConfig { get; set; }
    }
}
