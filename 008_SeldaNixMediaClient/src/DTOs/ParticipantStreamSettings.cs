using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Immutable pair of participant key and backing media stream key. Equality compares both keys,
    /// while the hash uses only the participant key, so equal instances always hash alike.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class ParticipantStreamSettings : IEquatable<ParticipantStreamSettings>, ICopyable<ParticipantStreamSettings>
    {
        public CSRCKey ParticipantKey { get; }

        public MediaStreamKey BackingMediaStreamKey { get; }
        
        /// <summary>
        /// With no backing stream given, the key is MediaStreamKey.Invalid.
        /// </summary>
        public ParticipantStreamSettings(CSRCKey participantKey)
            : this(participantKey, MediaStreamKey.Invalid)
        {
        }
        
        /// <summary>
        /// Json.NET uses this constructor because the properties have no setters. Its parameter
        /// names must match the camel-cased property names so that values bind on reading.
        /// </summary>
        [JsonConstructor]
        public ParticipantStreamSettings(CSRCKey participantKey, MediaStreamKey backingMediaStreamKey)
        {
            ParticipantKey = participantKey;
            BackingMediaStreamKey = backingMediaStreamKey;
        }

        /// <summary>
        /// A null original leaves both keys at their default values, not at MediaStreamKey.Invalid.
        /// </summary>
        public ParticipantStreamSettings(ParticipantStreamSettings original)
        {
            if (original == null)
            {
                return;
            }

            ParticipantKey = original.ParticipantKey;
            BackingMediaStreamKey = original.BackingMediaStreamKey;
        }

        public ParticipantStreamSettings DeepCopy()
        {
            return new ParticipantStreamSettings(this);
        }
        
        /// <summary>
        /// Determines whether the specified <see cref="ParticipantStreamSettings"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="ParticipantStreamSettings"/> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="ParticipantStreamSettings"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(ParticipantStreamSettings other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (ParticipantKey != other.ParticipantKey)
            {
                return false;
            }

            return BackingMediaStreamKey == other.BackingMediaStreamKey;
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
            return Equals(obj as ParticipantStreamSettings);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // Only the participant key is hashed. Instances that differ only in the backing key
            // share a hash but still compare unequal.
            return ParticipantKey.GetHashCode();
        }

        public static bool operator ==(ParticipantStreamSettings left, ParticipantStreamSettings right)
        {
            // This covers both sides null, which counts as equal. After it, a null left means
            // exactly one side is null.
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            return !ReferenceEquals(left, null) && left.Equals(right);
        }

        public static bool operator !=(ParticipantStreamSettings left, ParticipantStreamSettings right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return $"{nameof(ParticipantKey)} = {ParticipantKey}, {nameof(BackingMediaStreamKey)} = {BackingMediaStreamKey}";
        }
    }
}
