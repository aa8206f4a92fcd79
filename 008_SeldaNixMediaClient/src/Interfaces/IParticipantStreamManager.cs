using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Provides media stream factory and management.
    /// </summary>
    public interface IParticipantStreamManager
    {
        /// <summary>
        /// Occurs when a new stream arrives.
        /// </summary>
        event EventHandler<ParticipantStreamAttachEventArgs> ParticipantStreamAttachEvent;

        /// <summary>
        /// Occurs when stream information is updated.
        /// </summary>
        event EventHandler<ParticipantStreamUpdateEventArgs> ParticipantStreamUpdateEvent;

        /// <summary>
        /// Occurs when a media stream is being detached.
        /// </summary>
        event EventHandler<ParticipantStreamDetachEventArgs> ParticipantStreamDetachEvent;

        /// <summary>
        /// Gets whether the media stream manager has been initialized.
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// Returns whether or not the participant stream exists
        /// </summary>
        /// <param name="participantKey">The CSRC key for the Participant</param>
        /// <returns>bool</returns>
        bool HasStream(CSRCKey participantKey);

        /// <summary>
        /// Returns whether or not the media stream exists
        /// </summary>
        /// <param name="mediaStreamKey">The MSID key for the Media Stream</param>
        /// <returns>bool</returns>
        bool HasStream(MediaStreamKey mediaStreamKey);

        /// <summary>
        /// Retrieves an IParticipantStream object from the current known Streams
        /// </summary>
        /// <param name="participantKey">The key that identifies the stream to return.</param>
        /// <returns>IParticipantStream</returns>
        IParticipantStream FindStream(CSRCKey participantKey);

        /// <summary>
        /// Retrieves an IParticipantStream object from the current known Streams
        /// </summary>
        /// <param name="participantKey">The key that identifies the stream to return.</param>
        /// <returns>Task - IParticipantStream</returns>
        Task<IParticipantStream> FindStreamAsync(CSRCKey participantKey);

        /// <summary>
        /// Retrieves an IParticipantStream object from the current known Streams
        /// </summary>
        /// <param name="mediaStreamKey">The key that identifies the stream to return.</param>
        /// <returns>IParticipantStream</returns>
        IParticipantStream FindStream(MediaStreamKey mediaStreamKey);

        /// <summary>
        /// Retrieves an IParticipantStream object from the current known Streams
        /// </summary>
        /// <param name="mediaStreamKey">The key that identifies the stream to return.</param>
        /// <returns>Task - IMediaStream</returns>
        Task<IParticipantStream> FindStreamAsync(MediaStreamKey mediaStreamKey);


        /// <summary>
        /// Retrieves a list of IParticipantStream objects from the current known Streams
        /// </summary>
        /// <returns>IParticipantStreamCollection</returns>
        ParticipantStreamCollection FindStreams();

        /// <summary>
        /// Retrieves a list of IParticipantStream objects from the current known Streams
        /// </summary>
        /// <returns>Task - IParticipantStreamCollection</returns>
        Task<ParticipantStreamCollection> FindStreamsAsync();

        /// <summary>
        /// Resets the participant stream on the stream manager asynchronously.
        /// </summary>
        /// <param name="participantKey">The media stream key.</param>
        /// <returns>A Task.</returns>
        Task ResetStreamAsync(CSRCKey participantKey);

        /// <summary>
        /// Retrieves the last known video frame for the Participant
        /// </summary>
        /// <param name="participantKey">The CSRC key for the Participant</param>
        /// <returns>VideoFrameData</returns>
        VideoFrameData GetLastFrameForParticipant(CSRCKey participantKey);
    }
}
