using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Indicate the state of the video share session.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum VideoShareSessionState
    {
        /// <summary>
        /// Video share session created but not playing.
        /// </summary>
        Idle,

        /// <summary>
        /// Video share is playing.
        /// </summary>
        Playing,

        /// <summary>
        /// Video share is stopped.
        /// </summary>
        Stopped,

        /// <summary>
        /// Video share is paused.
        /// </summary>
        Paused
    }
}
