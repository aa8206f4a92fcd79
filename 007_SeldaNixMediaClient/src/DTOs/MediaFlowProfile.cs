/*
 * Names preset media flow profiles, such as audio-only, screen-share-only or muted on entry,
 * serialized by Newtonsoft.Json as camel-cased names; Unknown is zero and the default.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    [JsonConverter(typeof(StringEnumConverter), true)]

    public enum MediaFlowProfile
    {
        Unknown,
        Default,
        ScreenShareOnly,
        AudioOnly,
        AudioMuteOnEntry,
        VideoMuteOnEntry,
        AudioVideoMuteOnEntry,
        NoMedia,
        Custom,
    }
}
