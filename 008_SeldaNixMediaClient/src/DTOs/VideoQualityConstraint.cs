using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Resolution constraints for video capture.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum VideoQualityConstraint
    {
        /// <summary>
        /// No constraint on the resolution.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Resolution of 45P.
        /// </summary>
        Resolution45P = 45,

        /// <summary>
        /// Resolution of 90P.
        /// </summary>
        Resolution90P = 90,

        /// <summary>
        /// Resolution of 180P.
        /// </summary>
        Resolution180P = 180,

        /// <summary>
        /// Resolution of 360P.
        /// </summary>
        Resolution360P = 360,

        /// <summary>
        /// Resolution of 720P.
        /// </summary>
        Resolution720P = 720
    }
}
