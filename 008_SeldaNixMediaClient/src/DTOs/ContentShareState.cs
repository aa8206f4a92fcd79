/*
 * Content share states, written to JSON as camel-case names. None is 0, so it is the value of a
 * default-initialized field.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The content share state.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum ContentShareState
    {
        None = 0,
        Unknown = 1,
        Receiving = 2,
        Sending = 3,
        SendingPaused = 4,
        Failed = 5
    }
}
