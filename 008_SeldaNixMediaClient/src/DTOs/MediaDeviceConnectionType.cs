/*
 * How a media device is attached, serialized as camel-case names. None is 0, while Unknown, which
 * is 1, is a separate value.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The media device connection type.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaDeviceConnectionType
    {
        None = 0,
        Unknown = 1,
        BuiltIn = 2,
        USB = 3,
        HDMI = 4,
        Bluetooth = 5,
        Virtual = 6,
        ACPI = 7
    }
}
