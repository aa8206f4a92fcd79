using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Provides a way to start, stop, and close media streams.
    /// </summary>
    public interface IMediaStream : IObjectBase
    {
        /// <summary>
        /// Occurs when the media stream state has been changed.
        /// </summary>
        event EventHandler<MediaStreamStateChangedEventArgs> StateChangedEvent;

        /// <summary>
        /// Occurs when media data is updated.
        /// </summary>
        event EventHandler<MediaStreamUpdateEventArgs> UpdatedEvent;

        /// <summary>
        /// Occurs when the media source is updated.
        /// </summary>
        event EventHandler<MediaStreamSourceUpdateEventArgs> SourceUpdatedEvent;

        /// <summary>
        /// Occurs when media error or timeout happens on the media session.
        /// </summary>
        event EventHandler<MediaStreamErrorEventArgs> MediaErrorEvent;

        /// <summary>
        /// Occurs when there is a new frame on the media session.
        /// </summary>
        event EventHandler FrameArrived;

        /// <summary>
        /// Gets whether the media stream has been started.
        /// </summary>
        bool IsStarted { get; }

        /// <summary>
        /// Gets whether the media stream is being closed.
        /// </summary>
        bool IsClosing { get; }

        /// <summary>
        /// Gets whether the media stream has been closed.
        /// </summary>
        bool IsClosed { get; }

        /// <summary>
        /// Gets whether the media stream is virtual stream.
        /// </summary>
        bool IsVirtual { get; }

        /// <summary>
        /// Gets the media stream information.
        /// </summary>
        IMediaStreamInfo StreamInfo { get; }

        /// <summary>
        /// Gets the media stream key.
        /// </summary>
        StreamKey StreamKey { get; }

        /// <summary>
        /// Gets the media stream category.
        /// </summary>
        StreamCategory StreamCategory { get; }

        /// <summary>
        /// Gets the media stream state.
        /// </summary>
        MediaStreamState StreamState { get; }

        /// <summary>
        /// Gets the MediaKey from the stream.
        /// </summary>
        MediaStreamKey MediaStreamKey { get; }

        /// <summary>
        /// Gets the MediaStreamType for this media stream.
        /// </summary>
        MediaStreamType MediaStreamType { get; }

        /// <summary>
        /// Gets the MediaStreamingMode for this media stream.
        /// </summary>
        MediaStreamingMode MediaStreamingMode { get; }

        /// <summary>
        /// Gets the ContributingSource Key for this media stream.
        /// </summary>
        CSRCKey ContributingSource { get; }

        /// <summary>
        /// Gets the media frame statistics.
        /// </summary>
        MediaFrameStatistics FrameStatistics { get; }

        /// <summary>
        /// Starts the media stream. Once the media stream has been started, media data can arrive at any time.
        /// </summary>
        void Start();

        /// <summary>
        /// Stops the media stream. Once the media stream has been stopped, media data cannot arrive until the media stream is started again.
        /// </summary>
        void Stop();

        /// <summary>
        /// Closes the media stream. Once the data stream has been stopped, media streaming task or workflow cannot be started again
        /// with the same media stream object.
        /// </summary>
        void Close();

        /// <summary>
        /// Resets the media stream asynchronously. This method will make a media stream being reset to the start.
        /// </summary>
        /// <returns>A Task.</returns>
        Task ResetStreamAsync();

        /// <summary>
        /// Creates a media frame source.
        /// </summary>
        /// <returns>IMediaFrameSource.</returns>
        IMediaFrameSource CreateMediaFrameSource();

        /// <summary>
        /// Creates a media frame source asynchronously.
        /// </summary>
        /// <returns>Task of IMediaFrameSource.</returns>
        Task<IMediaFrameSource> CreateMediaFrameSourceAsync();

        /// <summary>
        /// Retrieves a reference to the video frame
        /// </summary>
        /// <returns>VideoFrameReference</returns>
        VideoFrameReference TryAcquireLatestFrame();
    }
}
