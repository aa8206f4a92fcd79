/*
 * Video frame initialization choice, serialized as camel-case strings, e.g. CachedThenExplicit as
 * "cachedThenExplicit".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.AppUI.DTOs.Widget
{
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum VideoFrameInitializationOption
    {
        None,

        Cached,

        Explicit,

        CachedThenExplicit
    }
}
