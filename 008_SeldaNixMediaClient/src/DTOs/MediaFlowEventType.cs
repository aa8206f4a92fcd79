using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The media flow event triggered within the client.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaFlowEventType
    {
        /// <summary>
        /// Loss and recovery come in pairs with consecutive numbers, where the odd value is the
        /// loss and the even value the recovery.
        /// </summary>
        None = 0,
        AudioLost = 1,
        AudioRecovered = 2,
        VideoLost = 3,
        VideoRecovered = 4,
        ContentLost = 5,
        ContentRecovered = 6
    }
}
