/*
 * Classifies the physical or virtual link of a media device, serialized as camel-cased names; None
 * is zero and the default.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaDeviceConnectionType
    {
        None,
        Unknown,
        BuiltIn,
        USB,
        HDMI,
        Bluetooth,
        Virtual,
        ACPI,
    }
}
