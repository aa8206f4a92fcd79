using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaFacade.Interfaces
{
    /// <summary>
    /// Represents an interface to emit stream events in a media stream.
    /// </summary>
    public interface IMediaStreamEventEmitter
    {
        /// <summary>
        /// Raises the FrameArrivedCallback event asynchronously.
        /// </summary>
        /// <param name="videoFrame">VideoFrame data.</param>
        void RaiseFrameArrivedCallback(VideoFrame videoFrame);

        /// <summary>
        /// Raises the FrameSizeChangedCallback event asynchronously.
        /// </summary>
        /// <param name="videoFrame">VideoFrame data.</param>
        void RaiseFrameSizeChangedCallback(VideoFrame videoFrame);

        /// <summary>
        /// Raises the StreamErrorCallback event asynchronously.
        /// </summary>
        /// <param name="errorCode">Error code.</param>
        /// <param name="errorMessage">Error message.</param>
        void RaiseStreamErrorCallback(int errorCode, string errorMessage);
    }
}
