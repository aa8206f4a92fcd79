using SeldaNix.VideoEffects.DTOs;
using SeldaNix.VideoEffects.Interfaces;

namespace SeldaNix.VideoEffects.Interfaces
{
    /// <summary>
    /// Single access point through which a client obtains the video effects module.
    /// </summary>
    public interface IVideoEffectsPackage
    {
        /// <summary>
        /// Gets the video effects module for client
        /// </summary>
        IVideoEffectsModule VideoEffectsModule { get; }
    }
}
