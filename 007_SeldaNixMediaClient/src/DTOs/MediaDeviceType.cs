/*
 * Classifies media devices as audio input, audio output or video input, with None as zero.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaDeviceType
    {
        None,
        AudioIn,
        AudioOut,
        VideoIn,
    }
}
