using Newtonsoft.Json;

namespace SeldaNix.AppUI.DTOs.Collaboration
{
    /// <summary>
    /// Settings script gives to show the content share selector.
    /// </summary>
    public class ShowContentShareSelectorSettings
    {
        [JsonProperty("showAppList")]
        public bool ShowAppList { get; set; }

        [JsonProperty("canShareAudio")]
        public bool CanShareAudio { get; set; }

        [JsonProperty("canShareVideoClip")]
        public bool CanShareVideoClip { get; set; }

        /// <summary>
        /// Milliseconds before the selector closes as timed out; 0 or less waits without limit.
        /// </summary>
        [JsonProperty("timeout")]
        public int Timeout { get; set; }
    }
}
