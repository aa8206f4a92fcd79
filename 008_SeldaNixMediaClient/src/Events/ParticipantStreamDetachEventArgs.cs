namespace SeldaNix.MediaClient.Events
{
    using SeldaNix.MediaClient.DTOs;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    /// Holds participant stream detach event information.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class ParticipantStreamDetachEventArgs : EventArgs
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
        /// Participant stream information
        /// </summary>
        public IParticipantStreamInfo StreamInfo { get; }

        /// <summary>
        /// Event sequence number.
        /// </summary>
        public uint SequenceNumber { get; }

        /// <summary>
        /// Initializes a new instance of the ParticipantStreamDetachEventArgs class.
        /// </summary>
        /// <param name="participantStreamInfo">Participant stream information</param>
        public ParticipantStreamDetachEventArgs(ParticipantStreamInfo participantStreamInfo) :
            this(participantStreamInfo, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ParticipantStreamDetachEventArgs class. 
        /// </summary>
        /// <param name="participantStreamInfo">Participant stream information</param>
        /// <param name="sequenceNumber">Event sequence number</param>
        [JsonConstructor]
        public ParticipantStreamDetachEventArgs(ParticipantStreamInfo participantStreamInfo, uint sequenceNumber)
        {
            // The info is deep-copied first, so the caller cannot change it afterwards. A null
            // argument and a null DeepCopy result both throw ArgumentNullException.
            ParticipantStreamInfo participantStreamInfoCopy = participantStreamInfo?.DeepCopy();
            if (participantStreamInfoCopy == null)
            {
                throw new ArgumentNullException(nameof(participantStreamInfo),
                    "Participant stream information argument is required!");
            }

            this.StreamInfo = participantStreamInfoCopy;
            // The keys come from the stored copy, which keeps them consistent with StreamInfo.
            // This class has no MediaStreamKey property, unlike the attach event.
            this.StreamKey = this.StreamInfo.StreamKey;
            this.ParticipantKey = this.StreamInfo.ParticipantKey;
            this.SequenceNumber = sequenceNumber;
        }

        /// <summary>
        /// Initializes a new instance of the ParticipantStreamDetachEventArgs class.
        /// </summary>
        /// <param name="original">Copy constructor argument</param>
        public ParticipantStreamDetachEventArgs(ParticipantStreamDetachEventArgs original)
        {
            // A null original gives an instance with null StreamInfo and keys and a sequence
            // number of zero, with no exception.
            if (original == null)
            {
                return;
            }

            // The copy gets its own ParticipantStreamInfo object, built from the original's info,
            // instead of sharing the original's reference.
            this.StreamInfo = new ParticipantStreamInfo(original.StreamInfo);
            this.StreamKey = original.StreamKey;
            this.ParticipantKey = original.ParticipantKey;
            this.SequenceNumber = original.SequenceNumber;
        }
    }
}
