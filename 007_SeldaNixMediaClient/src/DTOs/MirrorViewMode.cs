/*
 * Chooses whether a view is mirrored, serialized as camel-cased names; Default is zero and the
 * default.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    [JsonConverter(typeof(StringEnumConverter), true)]

    public enum MirrorViewMode
    {
        Default,
        NotMirrored,
        Mirrored
    }
}
