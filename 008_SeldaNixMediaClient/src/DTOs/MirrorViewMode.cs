/*
 * Mirror settings for a view, serialized by camel-case name; Default is 0.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The MirrorViewMode
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MirrorViewMode
    {
        Default = 0,
        NotMirrored = 1,
        Mirrored = 2
    }
}
