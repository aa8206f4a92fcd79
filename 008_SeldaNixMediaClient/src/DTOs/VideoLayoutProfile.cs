using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Defines the available video layout profiles available to changed through
    /// SetLayoutProfileAsync
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum VideoLayoutProfile
    {
        /// <summary>
        /// No layout profile. This means the current profile doesn't matter. Don't use when setting
        /// Valid value for receiving updates about current profile change events
        /// </summary>
        None,

        /// <summary>
        /// The ActiveSpeaker layout profile arranges the active speaker tile to fill its whole video panel
        /// while arranging the remaining tiles in a pre-set grid in the number of video panels.
        /// </summary>
        ActiveSpeaker,

        /// <summary>
        /// The ContinuousPresence layout profile arranges the tiles to occupy equal space in the video panel.
        /// </summary>
        ContinuousPresence,

        /// <summary>
        /// The ContinuousPresence layout profile arranges the tiles to occupy equal space in the video panel.
        /// </summary>
        ConstantPresence,

        /// <summary>
        /// The Filmstrip layout profile arranges the tiles in vertical row.
        /// </summary>
        Filmstrip,

        /// <summary>
        /// Used for receiving event
        /// </summary>
        Custom = 99,
    }
}
