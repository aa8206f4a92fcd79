using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Renaming a property keeps the JSON stable because field names come from the JsonProperty
    /// attributes. DeviceId and DeviceName start as empty strings rather than null.
    /// </summary>
    public class MediaDeviceErrorEventData
    {
        /// <summary>
        /// Device type
        /// </summary>
        [JsonProperty(PropertyName = "deviceType")]
        public MediaDeviceType DeviceType { get; set; }

        /// <summary>
        /// Device error
        /// </summary>
        [JsonProperty(PropertyName = "deviceError")]
        public MediaDeviceError DeviceError { get; set; }

        /// <summary>
        /// Device ID
        /// </summary>
        [JsonProperty(PropertyName = "deviceId")]
        public string DeviceId { get; set; } = string.Empty;

        /// <summary>
        /// Device name
        /// </summary>
        [JsonProperty(PropertyName = "deviceName")]
        public string DeviceName { get; set; } = string.Empty;
    }
}
