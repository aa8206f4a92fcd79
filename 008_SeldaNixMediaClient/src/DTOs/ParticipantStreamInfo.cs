/*
 * Describes one participant's stream: an object id and display name, the participant's CSRCKey, a
 * StreamKey built from that key, the backing media stream key, its state and its video frame
 * format. The shorter constructors chain into the JSON constructor, which fills in defaults and
 * builds StreamKey. The copy constructor and DeepCopy copy an existing IParticipantStreamInfo
 * field by field. Equals compares every stored value, while the hash uses only ObjectId and
 * StreamKey.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class ParticipantStreamInfo : IEquatable<ParticipantStreamInfo>, ICopyable<ParticipantStreamInfo>, IParticipantStreamInfo
    {
        public uint ObjectId { get; }

        public string ObjectName { get; } = string.Empty;

        public StreamKey StreamKey { get; }

        /// <summary>
        /// Category, type and index are read through the stored keys on each access, so they always
        /// agree with StreamKey and MediaStreamKey.
        /// </summary>
        public StreamCategory StreamCategory => StreamKey.Category;

        /// <summary>
        /// Code in the same assembly can change StreamState after construction; it counts in Equals
        /// but not in GetHashCode, so the hash stays the same.
        /// </summary>
        public MediaStreamState StreamState { get; internal set; }

        public CSRCKey ParticipantKey { get; }

        public MediaStreamKey MediaStreamKey { get; private set; }

        public MediaStreamType MediaStreamType => MediaStreamKey.StreamType;

        public int MediaStreamIndex => MediaStreamKey.StreamIndex;

        public VideoFrameFormat VideoFrameFormat { get; private set; }

        public ParticipantStreamInfo(CSRCKey participantKey)
            : this(0, string.Empty, participantKey)
        {
        }

        public ParticipantStreamInfo(CSRCKey participantKey, MediaStreamKey mediaStreamKey)
            : this(0, string.Empty, participantKey, mediaStreamKey, MediaStreamState.None, VideoFrameFormat.MakeEmpty())
        {
        }

        /// <summary>
        /// With no media stream given, the key is MediaStreamKey.Invalid, the state None and the
        /// frame format empty.
        /// </summary>
        public ParticipantStreamInfo(uint objectId, string objectName, CSRCKey participantKey)
            : this(objectId, objectName, participantKey, MediaStreamKey.Invalid, MediaStreamState.None, VideoFrameFormat.MakeEmpty())
        {
        }

        [JsonConstructor]
        public ParticipantStreamInfo(uint objectId, string objectName, CSRCKey participantKey, MediaStreamKey mediaStreamKey, MediaStreamState streamState, VideoFrameFormat videoFrameFormat)
        {
            ObjectId = objectId;
            // A null, empty or whitespace name is replaced by one built from the participant key,
            // so this constructor never leaves ObjectName blank.
            ObjectName = !string.IsNullOrWhiteSpace(objectName) ? objectName : $"Participant-{participantKey}";
            StreamKey = new StreamKey(participantKey);
            ParticipantKey = participantKey;
            MediaStreamKey = mediaStreamKey;
            StreamState = streamState;
            VideoFrameFormat = new VideoFrameFormat(videoFrameFormat);
        }

        public ParticipantStreamInfo(IParticipantStreamInfo original)
        {
            if (original == null)
            {
                // With a null original every property keeps its default, and ObjectName stays the
                // empty string from its initializer.
                return;
            }

            ObjectId = original.ObjectId;
            // Unlike the JSON constructor, this copies the name as it is, turning only null into
            // empty, and copies StreamKey rather than rebuilding it from ParticipantKey.
            ObjectName = original.ObjectName ?? string.Empty;
            StreamKey = original.StreamKey;
            StreamState = original.StreamState;
            ParticipantKey = original.ParticipantKey;
            MediaStreamKey = original.MediaStreamKey;
            VideoFrameFormat = new VideoFrameFormat(original.VideoFrameFormat);
        }

        public ParticipantStreamInfo DeepCopy()
        {
            return new ParticipantStreamInfo(this);
        }

        /// <summary>
        /// Determines whether the specified <see cref="ParticipantStreamInfo"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="ParticipantStreamInfo"/> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="ParticipantStreamInfo"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(ParticipantStreamInfo other)
        {
            // other == null runs the overloaded operator, which for a non-null other calls
            // other.Equals(null) once; that returns false, so the check ends.
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (ObjectId != other.ObjectId)
            {
                return false;
            }

            if (!string.Equals(ObjectName, other.ObjectName))
            {
                return false;
            }

            if (StreamKey != other.StreamKey)
            {
                return false;
            }

            if (StreamState != other.StreamState)
            {
                return false;
            }

            if (ParticipantKey != other.ParticipantKey)
            {
                return false;
            }

            if (MediaStreamKey != other.MediaStreamKey)
            {
                return false;
            }
            
            return VideoFrameFormat == other.VideoFrameFormat;
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object"/> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as ParticipantStreamInfo);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // Example: ObjectId 2 gives 2 * 397 = 794, which is XORed with StreamKey's hash. Ids
            // above int.MaxValue turn negative in the cast and the multiply may overflow, both
            // wrapping in the default unchecked context. Both fields are compared in Equals, so
            // equal instances hash alike.
            var hashCode = (int)ObjectId;
            hashCode = (hashCode * 397) ^ StreamKey.GetHashCode();
            return hashCode;
        }

        public static bool operator ==(ParticipantStreamInfo left, ParticipantStreamInfo right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            // Two nulls are caught by ReferenceEquals above. A null left with a non-null right is
            // unequal, and otherwise Equals decides.
            return !ReferenceEquals(left, null) && left.Equals(right);
        }

        public static bool operator !=(ParticipantStreamInfo left, ParticipantStreamInfo right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return ObjectName;
        }
    }
}
