using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Provides a way to query MediaStreams
    /// </summary>
    public interface IMediaStreamLocator
    {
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
    }
}
