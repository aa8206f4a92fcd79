using System;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// JSON field names come from the JsonProperty attributes, so renaming a property leaves the
    /// wire format unchanged. ErrorMessage starts as an empty string, not null.
    /// </summary>
    [Serializable]
    public class AudioContentShareEventData
    {
        /// <summary>
        /// Type of the audio content share event
        /// </summary>
        [JsonProperty(PropertyName = "eventType")]
        public AudioContentShareEventType EventType { get; set; }

        /// <summary>
        /// Code of the error in case of an audio content share failure
        /// </summary>
        [JsonProperty(PropertyName = "errorCode")]
        public AudioContentShareError ErrorCode { get; set; }

        /// <summary>
        /// Error message
        /// </summary>
        [JsonProperty(PropertyName = "errorMessage")]
        public string ErrorMessage { get; set; } = string.Empty;
    }
}
