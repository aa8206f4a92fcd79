using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Media device attach result type
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaDeviceAttachResultType
    {
        /// <summary>
        /// Unknown status as a result of calling attached device
        /// </summary>
        NotSet = 0,

        /// <summary>
        /// Attachment result ok
        /// </summary>
        Normal = 1,

        /// <summary>
        /// Attachment result as a result of fallback, if fallback device exist
        /// </summary>
        Fallback = 2,

        /// <summary>
        /// Failed to attach the requested device and fallback also did not attach
        /// </summary>
        NotAttached = 3,

        /// <summary>
        /// Attach device attempt failed 
        /// </summary>
        Failed = 4
    }
}
