/*
 * Lists video effect kinds, written to JSON as camelCase names such as "blur".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum VideoEffectType
    {
        None,
        Blur,
        Background
    }
}
