namespace SeldaNix.MediaClient.Events
{
    using SeldaNix.MediaClient.DTOs;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    /// Holds participant update event information.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class ParticipantStreamUpdateEventArgs : EventArgs
    {
        /// <summary>
        /// Stream key
        /// </summary>
        public StreamKey StreamKey { get { return this.StreamInfo.StreamKey; } }

        /// <summary>
        /// Participant key
        /// </summary>
        public CSRCKey ParticipantKey { get { return this.StreamInfo.ParticipantKey; } }

        /// <summary>
        /// Participant stream information
        /// </summary>
        public IParticipantStreamInfo StreamInfo { get; }

        /// <summary>
        /// Participant stream information before-update value.
        /// </summary>
        public MediaStreamKey OldValue { get; }

        /// <summary>
        /// Participant stream information after-update value.
        /// </summary>
        public MediaStreamKey NewValue { get; }

        /// <summary>
        /// Event sequence number.
        /// </summary>
        public uint SequenceNumber { get; }

        /// <summary>
        /// Initializes a new instance of the ParticipantStreamUpdateEventArgs class.
        /// </summary>
        /// <param name="participantStreamInfo">Participant stream information</param>
        /// <param name="oldValue">Old value</param>
        /// <param name="newValue">New value</param>
        public ParticipantStreamUpdateEventArgs(ParticipantStreamInfo participantStreamInfo,
            MediaStreamKey oldValue, MediaStreamKey newValue) :
            this(participantStreamInfo, oldValue, newValue, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ParticipantStreamUpdateEventArgs class.
        /// </summary>
        /// <param name="participantStreamInfo">Participant stream information</param>
        /// <param name="sequenceNumber">Event sequence number</param>
        /// <param name="oldValue">Old value</param>
        /// <param name="newValue">New value</param>
        [JsonConstructor]
        public ParticipantStreamUpdateEventArgs(ParticipantStreamInfo participantStreamInfo, 
            MediaStreamKey oldValue, MediaStreamKey newValue, uint sequenceNumber)
        {
            // The info is deep-copied, and null is rejected whether it comes from the argument or
            // from DeepCopy. This matters here because StreamKey and ParticipantKey read through
            // StreamInfo on every access.
            ParticipantStreamInfo participantStreamInfoCopy = participantStreamInfo?.DeepCopy();
            if (participantStreamInfoCopy == null)
            {
                throw new ArgumentNullException(nameof(participantStreamInfo),
                    "Participant stream information argument is required!");
            }

            // Only StreamInfo is stored; StreamKey and ParticipantKey are derived from it, so
            // there is no separate key field that could drift out of step.
            StreamInfo = participantStreamInfoCopy;
            // OldValue and NewValue are media stream keys, stored without checks. They may be
            // equal or null.
            this.OldValue = oldValue;
            this.NewValue = newValue;
            this.SequenceNumber = sequenceNumber;
        }

        /// <summary>
        /// Initializes a new instance of the ParticipantStreamUpdateEventArgs class.
        /// </summary>        
        /// <param name="original">Copy constructor argument</param>
        public ParticipantStreamUpdateEventArgs(ParticipantStreamUpdateEventArgs original)
        {
            // A null original leaves StreamInfo null, so reading StreamKey or ParticipantKey on
            // that instance throws NullReferenceException.
            if (original == null)
            {
                return;
            }

            // The copy gets its own ParticipantStreamInfo object, and the derived keys follow it.
            this.StreamInfo = new ParticipantStreamInfo(original.StreamInfo);
            this.OldValue = original.OldValue;
            this.NewValue = original.NewValue;
            this.SequenceNumber = original.SequenceNumber;
        }
    }
}
