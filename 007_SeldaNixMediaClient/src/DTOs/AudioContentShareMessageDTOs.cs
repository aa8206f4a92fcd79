/*
 * Defines audio content-share error kinds and event kinds; the converter attribute makes
 * Newtonsoft.Json write each as a camel-case name, so Started becomes "started".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum AudioContentShareErrorType
    {
        /// <summary>
        /// As the first member, None has the value 0, which makes it the default.
        /// </summary>
        None,
        Internal,
        Failed
    } /* enum AudioContentShareErrorType */

    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum AudioContentShareEventType
    {
        None,
        Started,
        Stopped,
        Paused,
        Resumed,
        Failed,
    } /* enum AudioContentShareEventType */
} /* namespace SeldaNix.MediaClient.DTOs */
