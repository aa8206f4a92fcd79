/*
 * Lists video effect libraries, written to JSON as camelCase names, not numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum VideoEffectLibrary
    {
        /// <summary>
        /// Value 0, so an unset value reads as Personify rather than None.
        /// </summary>
        Personify,
        Dalradex,
        None,
        VideoEffectService
    }
}
