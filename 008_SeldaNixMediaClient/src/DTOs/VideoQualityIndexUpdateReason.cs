using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Indicates what cause caused a video index change, if it was causally related to a MediaRendererEvents
    /// type of OutQualityIndexChanged event
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum VideoQualityIndexUpdateReason
    {
        /// <summary>
        /// For future useage, particularly those in conjunction with VideoResourcesLimitedReason.None as 
        /// problems might indicate no reason
        /// </summary>
        None = 0,

        /// <summary>
        /// THe reson ascribed was CPU Usage (which will lead to dynamic throttling)
        /// </summary>
        CpuUsage = 1
    }
}
