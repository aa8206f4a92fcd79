/*
 * Carries one video-effects configuration as the content of an update configuration.
 */
using SeldaNix.VideoEffects.DTOs;

namespace SeldaNix.Updater.DTOs
{
    public sealed class UpdateConfiguration
    {
        public VideoEffectsConfiguration VideoEffectsConfiguration { get; set; }
    }
}
