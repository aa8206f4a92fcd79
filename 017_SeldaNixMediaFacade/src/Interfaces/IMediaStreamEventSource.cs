using System;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaFacade.Interfaces
{
    /// <summary>
    /// Represents an interface for MediaStreamEventSource.
    /// </summary>
    public interface IMediaStreamEventSource : IEventSource
    {
        /// <summary>
        /// Gets MediaStreamKey of the associated stream.
        /// </summary>
        MediaStreamKey MediaStreamKey { get; }

        /// <summary>
        /// Callback to receive a video frame arrival indication.
        /// </summary>
        Action<VideoFrame> FrameArrivedCallback { get; set; }

        /// <summary>
        /// Callback to receive a video frame size changed indication.
        /// </summary>
        Action<VideoFrame> FrameSizeChangedCallback { get; set; }

        /// <summary>
        /// Callback to receive a video stream error indication.
        /// </summary>
        Action<int, string> StreamErrorCallback { get; set; }
    }
}
