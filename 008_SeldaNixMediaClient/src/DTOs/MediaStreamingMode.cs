using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Indicates the media stream mode of the mc.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaStreamingMode
    {
        /// <summary>
        /// Invalid is 0 and is kept separate from None (1), so an unset value is not read as a
        /// deliberate "no media".
        /// </summary>
        Invalid = 0,
        None = 1,
        Audio = 2,
        Video = 3,
        AudioVideo = 4,

        /// <summary>
        /// The stream is active while its frame source gives inactive (placeholder) frames, as a
        /// participant stream does until its backing media stream reports its own mode.
        /// </summary>
        ActiveGenerateInactive = 5,

        /// <summary>
        /// Neither the stream nor its frames are active: a participant stream with no backing media stream.
        /// </summary>
        InactiveGenerateInactive = 6
    }
}
