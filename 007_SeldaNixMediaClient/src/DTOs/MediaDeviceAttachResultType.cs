/*
 * Reports how a media device attach ended, serialized as camel-cased names; NotSet is zero and the
 * default.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    [JsonConverter(typeof(StringEnumConverter), true)]

    public enum MediaDeviceAttachResultType
    {
        NotSet,
        Normal,
        Fallback,
        NotAttached,
        Error,
    }
}
