/*
 * Media architecture choices, written to JSON as camel-case names; Default, which is 0, is the
 * unset value.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The MediaArchitectureType
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaArchitectureType
    {
        Default = 0,
        OnVideo = 1,
        Sequin = 2
    }
}
