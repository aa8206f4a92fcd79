/*
 * A value-type key that names a stream either by a MediaStreamKey or by a participant key
 * (CSRCKey), with a StreamCategory that tells which one is in use. Only the field for the current
 * category counts: the accessors, equality, hashing and ToString all check the category first and
 * ignore or replace the other field. ToString and TryParse form a text round trip in which
 * participant keys are written as "P" followed by the number. The default value has category
 * Invalid, and the static Invalid field holds it.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// What a <see cref="StreamKey"/> points at: a media stream of the session or a participant's stream.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum StreamCategory
    {
        /// <summary>
        /// Invalid is zero so that default(StreamKey) falls into this category.
        /// </summary>
        Invalid = 0,
        MediaStream = 1,
        Participant = 2
    }

    /// <summary>
    /// Identifies a stream either by its media stream key or by its participant (contributing source) key.
    /// </summary>
    [Serializable]
    public struct StreamKey : IEquatable<StreamKey>
    {
        /// <summary>
        /// new StreamKey() runs no user constructor, so Category is Invalid and IsValid returns
        /// false.
        /// </summary>
        public static readonly StreamKey Invalid = new StreamKey();

        private readonly MediaStreamKey mediaStreamKey;
        private readonly CSRCKey participantKey;

        /// <summary>
        /// Each constructor sets the key of the other kind to that kind's Invalid value, so a
        /// stored key never carries leftover data from the other category.
        /// </summary>
        public StreamKey(MediaStreamKey mediaStreamKey)
        {
            this.Category = StreamCategory.MediaStream;
            this.mediaStreamKey = mediaStreamKey;
            this.participantKey = CSRCKey.Invalid;
        }

        public StreamKey(CSRCKey participantKey)
        {
            this.Category = StreamCategory.Participant;
            this.mediaStreamKey = MediaStreamKey.Invalid;
            this.participantKey = participantKey;
        }

        public StreamCategory Category { get; }

        /// <summary>
        /// StreamType and StreamIndex read the media key without checking Category, so for a
        /// participant key they report whatever MediaStreamKey.Invalid holds.
        /// </summary>
        public MediaStreamType StreamType => mediaStreamKey.StreamType;

        public int StreamIndex => mediaStreamKey.StreamIndex;

        /// <summary>
        /// When the category does not match, each accessor returns the Invalid value of its own
        /// kind instead of the stored field.
        /// </summary>
        public MediaStreamKey GetMediaStreamKey() => Category == StreamCategory.MediaStream ? mediaStreamKey : MediaStreamKey.Invalid;

        public CSRCKey GetParticipantKey() => Category == StreamCategory.Participant ? participantKey : CSRCKey.Invalid;

        /// <summary>
        /// Static forms of the accessors, so they can be passed as method groups.
        /// </summary>
        public static MediaStreamKey GetMediaStreamKey(StreamKey streamKey) => streamKey.GetMediaStreamKey();

        public static CSRCKey GetParticipantKey(StreamKey streamKey) => streamKey.GetParticipantKey();

        /// <summary>
        /// A key is valid only when its category is set and the key of that category also reports
        /// itself valid.
        /// </summary>
        public bool IsValid()
        {
            switch (Category)
            {
                case StreamCategory.MediaStream: return mediaStreamKey.IsValid();
                case StreamCategory.Participant: return participantKey.IsValid();
                default: return false;
            }
        }

        /// <summary>
        /// Parses the form written by <see cref="ToString"/>: a media stream key ("Remote-2") or "P" and a participant key ("P1234").
        /// </summary>
        public static bool TryParse(string value, out StreamKey result)
        {
            // result starts as Invalid, so every false return leaves it in that state.
            result = Invalid;
            if (string.IsNullOrWhiteSpace(value))
            {
                return false;
            }

            // The participant form is tried first: "P1234" gives participant key 1234. A lone "P"
            // fails the length check and "P-1" fails uint parsing, so both fall through to
            // MediaStreamKey.TryParse.
            if (value.Length > 1 && value[0] == 'P' && uint.TryParse(value.Substring(1), out uint csrc))
            {
                result = new StreamKey(new CSRCKey(csrc));
                return true;
            }

            if (MediaStreamKey.TryParse(value, out MediaStreamKey key))
            {
                result = new StreamKey(key);
                return true;
            }

            return false;
        }

        public bool Equals(StreamKey other)
        {
            // Compares the category, then both accessors; for two keys of the same category the
            // unused accessor yields the Invalid value on both sides, so only the key in use
            // decides. Participant keys compare by Value.
            return Category == other.Category && GetMediaStreamKey() == other.GetMediaStreamKey() && GetParticipantKey().Value == other.GetParticipantKey().Value;
        }

        public override bool Equals(object obj) => obj is StreamKey other && Equals(other);

        public override int GetHashCode()
        {
            unchecked
            {
                // The category times 397 is XORed with the hash of the key in use; unchecked lets
                // the multiplication wrap rather than throw in a checked build. Keys of category
                // Invalid hash their media key field.
                return ((int)Category * 397) ^ (Category == StreamCategory.Participant ? participantKey.Value.GetHashCode() : mediaStreamKey.GetHashCode());
            }
        }

        public static bool operator ==(StreamKey left, StreamKey right) => left.Equals(right);

        public static bool operator !=(StreamKey left, StreamKey right) => !left.Equals(right);

        public override string ToString()
        {
            switch (Category)
            {
                case StreamCategory.MediaStream: return mediaStreamKey.ToString();
                // Writes "P" plus the decimal value, the form TryParse reads back into a
                // participant key.
                case StreamCategory.Participant: return "P" + participantKey.Value;
                default: return "Invalid";
            }
        }
    }
}
