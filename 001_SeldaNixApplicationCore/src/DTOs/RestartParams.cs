using Newtonsoft.Json;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// Restart request; the "reason" JSON name is mapped to RestartType.
    /// </summary>
    public class RestartParams
    {
        /// <summary>
        /// Gets the reason for restarting.
        /// </summary>
        [JsonProperty("reason")]
        public RestartAppType RestartType { get; set; }

        /// <summary>
        /// Gets the path of application that has to be restarted after successful shutdown
        /// </summary>
        [JsonProperty("appPath")]
        public string AppPath { get; set; }
        
        /// <summary>
        /// Gets command line arguments for the new instance of app
        /// </summary>
        [JsonProperty("arguments")]
        public string Arguments { get; set; }

        /// <summary>
        /// Gets restarting app type to launch the new instance of app
        /// </summary>
        [JsonProperty("customDataType")]
        public string CustomDataType { get; set; }

        /// <summary>
        /// Gets the custom data to be passed to the new instance of app
        /// </summary>
        [JsonProperty("customData")]
        public string CustomData { get; set; }
    }
}
