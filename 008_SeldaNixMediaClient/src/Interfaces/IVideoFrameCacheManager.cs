using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Provides handling of cached video frames
    /// </summary>
    public interface IVideoFrameCacheManager
    {
        /// <summary>
        /// Updates the video frame cache settings asynchronously.
        /// </summary>
        /// <param name="videoFrameCacheSettings">The cache settings.</param>
        /// <returns>A Task.</returns>
        Task UpdateVideoFrameCacheSettingsAsync(VideoFrameCacheSettings videoFrameCacheSettings);

        /// <summary>
        /// Retrieves the last known video frame for the provided StreamKey
        /// </summary>
        /// <param name="streamKey"></param>
        /// <returns>VideoFrameData</returns>
        VideoFrameData GetLastFrame(StreamKey streamKey);

        /// <summary>
        /// Retrieves the last known video frame for the provided StreamKey
        /// </summary>
        /// <param name="streamKey"></param>
        /// <returns>VideoFrameData</returns>
        Task<VideoFrameData> GetLastFrameStreamAsync(StreamKey streamKey);

        /// <summary>
        /// Retrieves the last known video frame for the provided MediaStreamKey
        /// </summary>
        /// <param name="mediaStreamKey"></param>
        /// <returns>VideoFrameData</returns>
        VideoFrameData GetLastFrameForMediaStream(MediaStreamKey mediaStreamKey);

        /// <summary>
        /// Retrieves the last known video frame for the provided MediaStreamKey
        /// </summary>
        /// <param name="mediaStreamKey"></param>
        /// <returns>VideoFrameData</returns>
        Task<VideoFrameData> GetLastFrameForMediaStreamAsync(MediaStreamKey mediaStreamKey);

        /// <summary>
        /// Retrieves the last known video frame for the provided CSRCKey
        /// </summary>
        /// <param name="participantKey"></param>
        /// <returns>VidoeFrameData</returns>
        VideoFrameData GetLastFrameForParticipant(CSRCKey participantKey);

        /// <summary>
        /// Retrieves the last known video frame for the provided CSRCKey
        /// </summary>
        /// <param name="participantKey"></param>
        /// <returns>VidoeFrameData</returns>
        Task<VideoFrameData> GetLastFrameForParticipantAsync(CSRCKey participantKey);

        /// <summary>
        /// Clears the cached video frames.
        /// </summary>
        /// <returns>A Task.</returns>
        Task ClearVideoFrameCacheAsync();
    }
}
