/*
 * Lists the video receive quality levels, which travel in JSON as strings rather than numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Passing true camel-cases the names, so Medium is written as "medium".
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum VideoReceiveQuality
    {
        Default,
        Low,
        Medium,
        High
    }
}
