/*
 * Kinds of media device, written to JSON as camel-case names; None, which is 0, marks an unset
 * value.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The media device type.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaDeviceType
    {
        None = 0,
        AudioIn = 1,
        AudioOut = 2,
        VideoIn = 3
    };
}
