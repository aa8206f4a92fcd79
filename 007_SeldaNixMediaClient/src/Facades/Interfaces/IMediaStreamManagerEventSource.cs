namespace SeldaNix.MediaClient.Facades.Interfaces
{
    using System;

    using SeldaNix.MediaClient.DTOs;

    /// <summary>
    /// Defines the interface for media stream manager event source.
    /// </summary>
    public interface IMediaStreamManagerEventSource : IDisposable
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
        /// Gets or sets the stream attach callback.
        /// </summary>
        Action<MediaStreamInfo> StreamAttachCallback { get; set; }

        /// <summary>
        /// Gets or sets the stream detach callback.
        /// </summary>
        Action<MediaStreamInfo> StreamDetachCallback { get; set; }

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
