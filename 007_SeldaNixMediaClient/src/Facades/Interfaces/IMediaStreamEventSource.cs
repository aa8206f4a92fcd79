namespace SeldaNix.MediaClient.Facades.Interfaces
{
    using System;

    using SeldaNix.MediaClient.DTOs;

    /// <summary>
    /// Defines the interface for media stream event source.
    /// </summary>
    public interface IMediaStreamEventSource : IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets a value that indicates whether this instance has been disposed or not.
        /// </summary>
        bool IsDisposed { get; }

        /// <summary>
        /// Gets a value that indicates whether this instance has been started or not.
        /// </summary>
        bool IsStarted { get; }

        /// <summary>
        /// Gets the stream key.
        /// </summary>
        MediaStreamKey StreamKey { get; }

        /// <summary>
        /// Gets or sets the video frame arrived callback.
        /// </summary>
        Action<VideoFrame> FrameArrivedCallback { get; set; }

        /// <summary>
        /// Gets or sets the video frame size changed callback.
        /// </summary>
        Action<VideoFrame> FrameSizeChangedCallback { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Starts this instance.
        /// </summary>
        void Start();

        /// <summary>
        /// Stops this instance.
        /// </summary>
        void Stop();

        #endregion Methods
    }
}
