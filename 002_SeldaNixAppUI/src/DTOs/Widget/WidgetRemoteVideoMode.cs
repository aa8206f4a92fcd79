using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.AppUI.DTOs.Widget
{
    /// <summary>
    /// Widget remote video modes enumeration.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum WidgetRemoteVideoMode
    {
        /// <summary>
        /// No remote video.
        /// </summary>
        None,

        /// <summary>
        /// Display all video, content and remote stats.
        /// </summary>
        OnVideo,

        /// <summary>
        /// Display video with remote stats only (no remote video, no content).
        /// </summary>
        Sequin
    }
}
