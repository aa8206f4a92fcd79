/*
 * Statistics categories, serialized by camel-case name. All is 0, the value of an unset field, and
 * the deprecated Local and Remote sit apart at 50 and 51.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The statistics type.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaSessionStatsTypes
    {
        All = 0,
        System = 1,
        VideoReceive = 2,
        VideoSend = 3,
        ContentReceive = 4,
        ContentSend = 5,
        Audio = 6,
        Bandwidth = 7,
        /// <summary>
        /// Deprecated
        /// </summary>
        Local = 50,
        /// <summary>
        /// Deprecated
        /// </summary>
        Remote = 51,
    }
}
