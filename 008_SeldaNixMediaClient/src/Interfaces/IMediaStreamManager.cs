using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Provides media stream factory and management.
    /// </summary>
    public interface IMediaStreamManager
    {
        /// <summary>
        /// Occurs when a new stream arrives.
        /// </summary>
        event EventHandler<MediaStreamAttachEventArgs> StreamAttachEvent;

        /// <summary>
        /// Occurs when stream information is updated.
        /// </summary>
        event EventHandler<MediaStreamUpdateEventArgs> StreamUpdateEvent;

        /// <summary>
        /// Occurs when stream source is updated.
        /// </summary>
        event EventHandler<MediaStreamSourceUpdateEventArgs> StreamSourceUpdateEvent;

        /// <summary>
        /// Occurs when a media streaming error happens.
        /// </summary>
        event EventHandler<MediaStreamErrorEventArgs> StreamErrorEvent;

        /// <summary>
        /// Occurs when a media stream is being detached.
        /// </summary>
        event EventHandler<MediaStreamDetachEventArgs> StreamDetachEvent;

        /// <summary>
        /// Gets whether the media stream manager has been initialized.
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// Returns whether or not the stream exists
        /// </summary>
        /// <param name="mediaStreamKey">The MediaKey for the stream to be found</param>
        /// <returns>bool</returns>
        bool HasStream(MediaStreamKey mediaStreamKey);

        /// <summary>
        /// Returns whether or not the stream exists
        /// </summary>
        /// <param name="participantKey">The CSRC key for the Participant</param>
        /// <returns>bool</returns>
        bool HasStream(CSRCKey participantKey);

        /// <summary>
        /// Retrieves an IMediaStream object from the current known Streams
        /// </summary>
        /// <param name="mediaStreamKey">The key that identifies the stream to return.</param>
        /// <returns>IMediaStream</returns>
        IMediaStream FindStream(MediaStreamKey mediaStreamKey);

        /// <summary>
        /// Retrieves an IMediaStream object from the current known Streams
        /// </summary>
        /// <param name="mediaStreamKey">The key that identifies the stream to return.</param>
        /// <returns>Task - IMediaStream</returns>
        Task<IMediaStream> FindStreamAsync(MediaStreamKey mediaStreamKey);

        /// <summary>
        /// Retrieves an IMediaStream object from the current known Streams
        /// </summary>
        /// <param name="participantKey">The key that identifies the stream to return.</param>
        /// <returns>IMediaStream</returns>
        IMediaStream FindStream(CSRCKey participantKey);

        /// <summary>
        /// Retrieves an IMediaStream object from the current known Streams
        /// </summary>
        /// <param name="participantKey">The key that identifies the stream to return.</param>
        /// <returns>Task - IMediaStream</returns>
        Task<IMediaStream> FindStreamAsync(CSRCKey participantKey);

        /// <summary>
        /// Retrieves a list of IMediaStream objects from the current known Streams
        /// </summary>
        /// <returns>IMediaStreamCollection</returns>
        MediaStreamCollection FindStreams();

        /// <summary>
        /// Retrieves a list of IMediaStream objects from the current known Streams
        /// </summary>
        /// <returns>Task - IMediaStreamCollection</returns>
        Task<MediaStreamCollection> FindStreamsAsync();

        /// <summary>
        /// Retrieves a list of IMediaStream objects from the current known Streams
        /// </summary>
        /// <param name="mediaStreamType">The key that identifies the stream to return.</param>
        /// <returns>IMediaStreamCollection</returns>
        MediaStreamCollection FindStreams(MediaStreamType mediaStreamType);

        /// <summary>
        /// Retrieves a list of IMediaStream objects from the current known Streams
        /// </summary>
        /// <param name="mediaStreamType">The key that identifies the stream to return.</param>
        /// <returns>Task - IMediaStreamCollection</returns>
        Task<MediaStreamCollection> FindStreamsAsync(MediaStreamType mediaStreamType);

        /// <summary>
        /// Resets the media stream on the media session asynchronously.
        /// </summary>
        /// <param name="mediaStreamKey">The media stream key.</param>
        /// <returns>A Task.</returns>
        Task ResetStreamAsync(MediaStreamKey mediaStreamKey);

        /// <summary>
        /// Resets all media streams on the current media session.
        /// </summary>
        /// <returns>A Task.</returns>
        Task ResetAllStreamsAsync();

        /// <summary>
        /// Sets a new property asynchronously.
        /// </summary>
        /// <param name="propertyObject">The property object contains inforamtion on the property to be set.</param>
        /// <returns>A Task of bool.</returns>
        Task<bool> SetPropertyAsync(PropertyObject propertyObject);

        /// <summary>
        /// Creates a media frame source for remote.
        /// </summary>
        /// <param name="mediaStreamKey">The media stream key for the media stream.</param>
        /// <returns>The created IMediaFrameSource object.</returns>
        IMediaFrameSource CreateMediaFrameSource(MediaStreamKey mediaStreamKey);

        /// <summary>
        /// Creates a media frame source for remote asynchronously.
        /// </summary>
        /// <param name="mediaStreamKey">The media stream key for the media stream.</param>
        /// <returns>The created IMediaFrameSource object task.</returns>
        Task<IMediaFrameSource> CreateMediaFrameSourceAsync(MediaStreamKey mediaStreamKey);
    }
}
