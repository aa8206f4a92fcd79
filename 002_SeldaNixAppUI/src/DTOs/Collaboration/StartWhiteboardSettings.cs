using Newtonsoft.Json;
using SeldaNix.Whiteboarding;

namespace SeldaNix.AppUI.DTOs.Collaboration
{
    /// <summary>
    /// Settings script gives to start a whiteboard (or annotation) session.
    /// </summary>
    public class StartWhiteboardSettings
    {
        [JsonProperty("target")]
        public DrawingMode Target { get; set; }

        /// <summary>
        /// What started the session (e.g. the infobar), handed back to script in its events.
        /// </summary>
        [JsonProperty("source")]
        public string Source { get; set; }

        [JsonProperty("canShareAudio")]
        public bool CanShareAudio { get; set; }
    }
}
