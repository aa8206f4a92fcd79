using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Represents the possible errors levels in the domain of the media client.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum ErrorLevel
    {
        /// <summary>
        /// Error is 0, so an unset level reads as Error rather than Warning.
        /// </summary>
        Error = 0,
        Warning = 1
    }
}
