namespace SeldaNix.MediaClient.Events
{
    using SeldaNix.MediaClient.DTOs;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    /// Holds arguments of media stream source update event.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaStreamSourceUpdateEventArgs : EventArgs
    {
        /// <summary>
        /// Stream key
        /// </summary>
        public StreamKey StreamKey { get; }

        /// <summary>
        /// Media stream key
        /// </summary>
        public MediaStreamKey MediaStreamKey { get; }

        /// <summary>
        /// Media stream source value before-update.
        /// </summary>
        public CSRCKey OldValue { get; }

        /// <summary>
        /// Media stream source value after-update.
        /// </summary>
        public CSRCKey NewValue { get; }

        /// <summary>
        /// Event sequence number.
        /// </summary>
        public uint SequenceNumber { get; }
        
        /// <summary>
        /// Initializes a new instance of the MediaStreamSourceUpdateEventArgs class.
        /// </summary>
        /// <param name="streamKey">Stream key</param>
        /// <param name="mediaStreamKey">Media stream key</param>
        /// <param name="oldValue">Media stream source value before-update.</param>
        /// <param name="newValue">Media stream source value after-update.</param>
        public MediaStreamSourceUpdateEventArgs(StreamKey streamKey, MediaStreamKey mediaStreamKey,
            CSRCKey oldValue, CSRCKey newValue)
            : this(streamKey, mediaStreamKey, oldValue, newValue, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MediaStreamSourceUpdateEventArgs class.
        /// </summary>
        /// <param name="streamKey">Stream key</param>
        /// <param name="mediaStreamKey">Media stream key</param>
        /// <param name="oldValue">Media stream source value before-update.</param>
        /// <param name="newValue">Media stream source value after-update.</param>
        /// <param name="sequenceNumber">Event sequence number</param>
        [JsonConstructor]
        public MediaStreamSourceUpdateEventArgs(StreamKey streamKey, MediaStreamKey mediaStreamKey,
            CSRCKey oldValue, CSRCKey newValue, uint sequenceNumber)
        {
            // Keys are stored exactly as passed; no null check is made on them here, unlike the
            // participant stream event args, which reject a null stream info.
            this.StreamKey = streamKey;
            this.MediaStreamKey = mediaStreamKey;
            this.OldValue = oldValue;
            this.NewValue = newValue;
            // The four-argument overload passes zero here, so zero means no sequence number was
            // assigned. Json.NET also uses this constructor, matching camel-case JSON names to
            // parameter names.
            this.SequenceNumber = sequenceNumber;
        }

        /// <summary>
        /// Initializes a new instance of the MediaStreamSourceUpdateEventArgs class.
        /// </summary>
        /// <param name="original">Copy constructor argument</param>
        public MediaStreamSourceUpdateEventArgs(MediaStreamSourceUpdateEventArgs original) 
        {
            // A null original yields an instance with null keys and a sequence number of zero,
            // because these get-only properties can be set only in a constructor.
            if (original == null)
            {
                return;
            }

            // Key references are shared with the original rather than deep-copied, so the copy is
            // only as independent as the key types are immutable.
            this.StreamKey = original.StreamKey;
            this.MediaStreamKey = original.MediaStreamKey;
            this.OldValue = original.OldValue;
            this.NewValue = original.NewValue;
            this.SequenceNumber = original.SequenceNumber;
        }
    }
}
