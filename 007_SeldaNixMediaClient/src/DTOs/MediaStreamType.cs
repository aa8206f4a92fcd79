using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Test is pinned at 99, away from the real stream kinds.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]

    public enum MediaStreamType
    {
        None,
        /// <summary>
        /// Local webcam stream
        /// </summary>
        Local,
        /// <summary>
        /// Remote webcam stream
        /// </summary>
        Remote,
        /// <summary>
        /// Remote content stream
        /// </summary>
        Content,
        /// <summary>
        /// Remote content reflection stream
        /// </summary>
        ContentReflection,
        /// <summary>
        /// Set to 5 explicitly, the value it would take anyway after ContentReflection.
        /// </summary>
        Device = 5,
        Test = 99
    }
}
