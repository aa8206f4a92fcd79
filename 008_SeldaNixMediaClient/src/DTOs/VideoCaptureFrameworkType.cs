using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// An enumeration that describes the type of framework used for camera management.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum VideoCaptureFrameworkType
    {
        /// <summary>
        /// Indicates using the default capture framework on the operating system.
        /// </summary>
        Default,

        /// <summary>
        /// Indicates using the Direct Show capture framework.
        /// </summary>
        DirectShow,

        /// <summary>
        /// Indicates Media Foundation capture framework, which only exists on Windows 7+ versions
        /// </summary>
        MediaFoundation
    }
}
