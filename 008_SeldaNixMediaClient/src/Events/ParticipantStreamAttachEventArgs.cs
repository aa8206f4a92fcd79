namespace SeldaNix.MediaClient.Events
{
    using SeldaNix.MediaClient.DTOs;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    /// Holds participant stream attach event information.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class ParticipantStreamAttachEventArgs : EventArgs
    {
        /// <summary>
        /// Stream key
        /// </summary>
        public StreamKey StreamKey { get; }

        /// <summary>
        /// Participant key
        /// </summary>
        public CSRCKey ParticipantKey { get; }

        /// <summary>
        /// Media stream key
        /// </summary>
        public MediaStreamKey MediaStreamKey { get; }

        /// <summary>
        /// Participant stream information
        /// </summary>
        public IParticipantStreamInfo StreamInfo { get; }

        /// <summary>
        /// Event sequence number.
        /// </summary>
        public uint SequenceNumber { get; }

        /// <summary>
        /// Initializes a new instance of the ParticipantStreamAttachEventArgs class.
        /// </summary>
        /// <param name="participantStreamInfo">Participant stream information</param>
        public ParticipantStreamAttachEventArgs(ParticipantStreamInfo participantStreamInfo) :
            this(participantStreamInfo, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ParticipantStreamAttachEventArgs class. 
        /// </summary>
        /// <param name="participantStreamInfo">Participant stream information</param>
        /// <param name="sequenceNumber">Event sequence number</param>
        [JsonConstructor]
        public ParticipantStreamAttachEventArgs(ParticipantStreamInfo participantStreamInfo, uint sequenceNumber)
        {
            // The info is deep-copied before it is stored, so later changes by the caller do not
            // show up in this event. Any null, whether from a null argument or a null result from
            // DeepCopy, ends in the same ArgumentNullException.
            ParticipantStreamInfo participantStreamInfoCopy = participantStreamInfo?.DeepCopy();
            if (participantStreamInfoCopy == null)
            {
                throw new ArgumentNullException(nameof(participantStreamInfo),
                    "Participant stream information argument is required!");
            }

            this.StreamInfo = participantStreamInfoCopy;
            // The keys are read from the copy, not from the argument, so they always match
            // StreamInfo as it was at construction time.
            this.StreamKey = this.StreamInfo.StreamKey;
            this.ParticipantKey = this.StreamInfo.ParticipantKey;
            this.MediaStreamKey = this.StreamInfo.MediaStreamKey;
            this.SequenceNumber = sequenceNumber;
        }

        /// <summary>
        /// Initializes a new instance of the ParticipantStreamAttachEventArgs class.
        /// </summary>
        /// <param name="original">Copy constructor argument</param>
        public ParticipantStreamAttachEventArgs(ParticipantStreamAttachEventArgs original)
        {
            // Unlike the main constructor, a null original does not throw; it yields an instance
            // whose StreamInfo and keys are all null.
            if (original == null)
            {
                return;
            }

            // StreamInfo gets a new ParticipantStreamInfo built from the original's info, so the
            // copy does not share that object with the original.
            this.StreamInfo = new ParticipantStreamInfo(original.StreamInfo);
            this.StreamKey = original.StreamKey;
            this.ParticipantKey = original.ParticipantKey;
            this.MediaStreamKey = original.MediaStreamKey;
            this.SequenceNumber = original.SequenceNumber;
        }
    }
}
