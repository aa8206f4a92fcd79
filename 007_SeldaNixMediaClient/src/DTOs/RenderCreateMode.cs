/*
 * Selects a render creation mode, serialized as camel-cased names; Default is zero.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    [JsonConverter(typeof(StringEnumConverter), true)]

    public enum RenderCreateMode
    {
        Default,
        Legacy,
        Extended,
    }
}
