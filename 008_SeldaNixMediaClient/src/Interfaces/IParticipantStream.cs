using System;
using System.Collections.Generic;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Provides a way to start, stop, and close media streams.
    /// </summary>
    public interface IParticipantStream : IMediaStream, IObjectBase
    {
        /// <summary>
        /// Occurs when the media data is updated on stream source.
        /// </summary>
        event EventHandler<ParticipantStreamUpdateEventArgs> ParticipantStreamUpdateEvent;

        /// <summary>
        /// Gets the participatnt CSRC key.
        /// </summary>
        CSRCKey ParticipantKey { get; }

        /// <summary>
        /// Gets the participant stream information.
        /// </summary>
        IParticipantStreamInfo ParticipantStreamInfo { get; }

        /// <summary>
        /// Gets the collection of current MediaStreamKeys associated with this Participant
        /// </summary>
        IReadOnlyCollection<MediaStreamKey> MediaStreamHistory { get; }

        /// <summary>
        /// Gets the string version of <see cref="MediaStreamHistory"/>.
        /// </summary>
        string MediaStreamHistoryString { get; }

        /// <summary>
        /// Checks for update of media stream events
        /// </summary>
        bool CheckForUpdate();
    }
}
