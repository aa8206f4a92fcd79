using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.AppUI.DTOs.Widget
{
    /// <summary>
    /// Widget remote video layout modes enumeration.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum WidgetRemoteVideoLayoutMode
    {
        /// <summary>
        /// No remote video.
        /// </summary>
        None,

        /// <summary>
        /// Display only the current speakers video participants video.
        /// </summary>
        VideoCurrentSpeaker,

        /// <summary>
        /// Display all video participants including self-view video.
        /// </summary>
        VideoContinuousPresence,

        /// <summary>
        /// Display only video participants.
        /// </summary>
        VideoConstantPresence,

        /// <summary>
        /// Remote VideoFilmstrip.
        /// </summary>
        VideoFilmstrip
    }
}
