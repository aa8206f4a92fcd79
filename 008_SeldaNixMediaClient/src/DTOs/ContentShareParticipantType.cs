using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The content share participant types.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum ContentShareParticipantType
    {
        /// <summary>
        /// None means no role in the share, and the members serialize as camel-case strings.
        /// </summary>
        None = 0,
        Presenter = 1,
        Watcher = 2
    }
}
