using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.DTOs.Extensions
{
    /// <summary>
    /// A common set of extension methods for the media stream
    /// </summary>
    public static class MediaStreamExtensions
    {
        /// <summary>
        /// Check if the media stream is closing, closed or failed: such a stream gives no more frames
        /// </summary>
        /// <param name="mediaStream">the media stream to check</param>
        /// <returns>true when the stream is in a terminal state, false otherwise</returns>
        public static bool IsTerminalState(this IMediaStream mediaStream)
        {
            var state = mediaStream.StreamState;
            return state == MediaStreamState.Closing || state == MediaStreamState.Closed || state == MediaStreamState.Failed;
        }
    }
}
