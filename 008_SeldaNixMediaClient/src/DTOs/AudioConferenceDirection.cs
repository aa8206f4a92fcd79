using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The setting that effects both echo cancelling and ducking.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum AudioConferenceDirection
    {
        /// <summary>
        /// No explicit values are set, so inserting a member before Outgoing would shift its
        /// number.
        /// </summary>
        Incoming,
        Outgoing
    }
}
