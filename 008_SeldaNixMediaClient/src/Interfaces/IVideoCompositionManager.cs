using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Provides capabilities to composite received video frames
    /// </summary>
    public interface IVideoCompositionManager
    {
        /// <summary>
        /// Occurs when video composition stream is received
        /// </summary>
        event EventHandler<VideoCompositeEventArgs> VideoCompositeEvent;

        /// <summary>
        /// Start the video composition based on the selected mode
        /// </summary>
        /// <param name="videoCompositionMode">The mode to start the video composition in</param>
        /// <returns>A Task.</returns>
        Task StartVideoCompositionAsync(VideoCompositionMode videoCompositionMode);

        /// <summary>
        /// Start the video composition based on the selected mode and settings
        /// </summary>
        /// <param name="videoCompositionMode">The mode to start the video composition in</param>
        /// <param name="videoCompositionSettings">Custom settings to be used on composition creation</param>
        /// <returns>A Task.</returns>
        Task StartVideoCompositionAsync(VideoCompositionMode videoCompositionMode,
            VideoCompositionSettings videoCompositionSettings);

        /// <summary>
        /// Stops the video composition strean
        /// </summary>
        /// <returns>A Task.</returns>
        Task StopVideoCompositionAsync();

        /// <summary>
        /// Modify the current video composition settings
        /// </summary>
        /// <param name="videoCompositionSettings">Desired video composition settings</param>
        /// <returns>A Task.</returns>
        Task UpdateVideoCompositionSettingsAsync(VideoCompositionSettings videoCompositionSettings);
    }
}
