using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// An enumeration that describes the frame rate to use for video capture operations.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum VideoFrameRateConstraint
    {
        /// <summary>
        /// Indicates using the native framerate for the video stream selected.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Indicates 3 frames per second.
        /// </summary>
        FrameRate3 = 3,

        /// <summary>
        /// Indicates 7 frames per second.
        /// </summary>
        FrameRate7 = 7,

        /// <summary>
        /// Indicates 15 frames per second.
        /// </summary>
        FrameRate15 = 15,

        /// <summary>
        /// Indicates 30 frames per second.
        /// </summary>
        FrameRate30 = 30
    }
}
