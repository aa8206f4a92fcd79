using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Camel-cased names in JSON; Default leaves the device choice open.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]

    public enum RenderDeviceMode
    {
        Default,
        /// <summary>
        /// Create a device using the hardware rasterizer.
        /// </summary>
        Hardware,
        /// <summary>
        /// Create a device that runs on the CPU.
        /// </summary>
        Software,
        /// <summary>
        /// Create a device that uses the reference rasterizer.
        /// </summary>
        Reference
    }
}
