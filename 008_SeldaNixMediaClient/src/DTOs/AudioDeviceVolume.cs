/*
 * Holds the master and session volumes of one audio device, each an AudioVolume that may be null.
 * Copies clone both through AudioVolume.DeepCopy. Equality compares them with AudioVolume's own
 * rules, which allow a small difference in level.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class AudioDeviceVolume : IEquatable<AudioDeviceVolume>, ICopyable<AudioDeviceVolume>
    {
        public AudioVolume MasterVolume { get; set; }

        public AudioVolume SessionVolume { get; set; }

        public AudioDeviceVolume()
        {
        }

        /// <summary>
        /// Newtonsoft.Json calls this on deserialization with the JSON values that match the
        /// parameter names; the objects passed in are kept, not copied.
        /// </summary>
        [JsonConstructor]
        public AudioDeviceVolume(AudioVolume masterVolume, AudioVolume sessionVolume)
        {
            MasterVolume = masterVolume;
            SessionVolume = sessionVolume;
        }

        /// <summary>
        /// A null original leaves both volumes null.
        /// </summary>
        public AudioDeviceVolume(AudioDeviceVolume original)
        {
            if (original == null)
            {
                return;
            }

            MasterVolume = original.MasterVolume?.DeepCopy();
            SessionVolume = original.SessionVolume?.DeepCopy();
        }

        public AudioDeviceVolume DeepCopy()
        {
            return new AudioDeviceVolume(this);
        }

        public bool Equals(AudioDeviceVolume other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // This uses AudioVolume's != operator, which treats two nulls as equal and one null as
            // unequal, so null masters need no separate check here.
            if (MasterVolume != other.MasterVolume)
            {
                return false;
            }

            return Equals(SessionVolume, other.SessionVolume);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AudioDeviceVolume);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the values as (master hash * 397) XOR session hash, using 0 for a null
                // member; unchecked lets the product wrap instead of throwing.
                return ((MasterVolume != null ? MasterVolume.GetHashCode() : 0) * 397) ^ (SessionVolume != null ? SessionVolume.GetHashCode() : 0);
            }
        }

        public static bool operator ==(AudioDeviceVolume left, AudioDeviceVolume right)
        {
            return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && left.Equals(right));
        }

        public static bool operator !=(AudioDeviceVolume left, AudioDeviceVolume right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return $"{nameof(MasterVolume)} = [{MasterVolume}], {nameof(SessionVolume)} = [{SessionVolume}]";
        }
    }
}
