namespace SeldaNix.MediaClient.Events
{
    using System;
    using SeldaNix.MediaClient.DTOs;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    /// <summary>
    /// A media stream attach event arguments.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaStreamAttachEventArgs : EventArgs
    {
        /// <summary>
        /// Gets stream key identifying associated data stream.
        /// </summary>
        public StreamKey StreamKey { get; }

        /// <summary>
        /// Gets media stream key identifying associated media stream.
        /// </summary>
        public MediaStreamKey MediaStreamKey { get; }

        /// <summary>
        /// Gets the original combined media stream info.
        /// </summary>
        public IMediaStreamInfo StreamInfo { get; }

        /// <summary>
        /// Gets the sequence number. This allows the creator to synchronize
        /// events through sequence numbering. This field must not be used by
        /// the receiving code. For calls where sequence numbers are not used,
        /// zero is returned/set.
        /// </summary>
        public uint SequenceNumber { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaStreamAttachEventArgs"/> class.
        /// </summary>
        /// <param name="mediaStreamInfo">Media stream information.</param>
        public MediaStreamAttachEventArgs(MediaStreamInfo mediaStreamInfo)
            : this(mediaStreamInfo, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaStreamAttachEventArgs"/> class.
        /// </summary>
        /// <param name="mediaStreamInfo">Combined media stream information.</param>
        /// <param name="sequenceNumber">Event sequence number.
        /// This allows the creator to synchronize events through sequence numbering.</param>
        public MediaStreamAttachEventArgs(
            MediaStreamInfo mediaStreamInfo,
            uint sequenceNumber)
        {
            // The caller's info is deep-copied so later changes to it cannot alter this event; a
            // null argument and a null copy both end in the same exception.
            var mediaStreamInfoCopy = mediaStreamInfo?.DeepCopy();
            if (mediaStreamInfoCopy == null)
            {
                throw new ArgumentNullException(nameof(mediaStreamInfo), "Media stream information argument is required!");
            }

            this.StreamInfo = mediaStreamInfoCopy;
            // Both keys are read from the copy, so they always match StreamInfo as stored here.
            this.StreamKey = this.StreamInfo.StreamKey;
            this.MediaStreamKey = this.StreamInfo.MediaStreamKey;
            this.SequenceNumber = sequenceNumber;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaStreamAttachEventArgs"/> class.
        /// </summary>
        /// <param name="original">The original.</param>
        public MediaStreamAttachEventArgs(MediaStreamAttachEventArgs original)
        {
            // A null original yields an instance whose keys and StreamInfo stay null and whose
            // sequence number is zero, rather than an exception.
            if (original == null)
            {
                return;
            }

            // StreamInfo is rebuilt through the MediaStreamInfo copy constructor, so the new event
            // does not share that object with the original; the keys are assigned as they stand.
            this.StreamInfo = new MediaStreamInfo(original.StreamInfo);
            this.StreamKey = original.StreamKey;
            this.MediaStreamKey = original.MediaStreamKey;
            // The sequence number is carried over unchanged, so a copy keeps its place in the
            // creator's ordering.
            this.SequenceNumber = original.SequenceNumber;
        }
    }
}
