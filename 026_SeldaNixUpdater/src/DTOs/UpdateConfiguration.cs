using SeldaNix.VideoEffects.DTOs;

namespace SeldaNix.Updater.DTOs {
    /// <summary>
    /// Update configuration class.
    /// </summary>
    public sealed class UpdateConfiguration {
        /// <summary>
        /// Gets or sets the video effects configuration used for video effects updates.
        /// </summary>
        public VideoEffectsConfiguration VideoEffectsConfiguration { get; set; }
    }
}
