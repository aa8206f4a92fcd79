/*
 * Stores one mute flag and a float level, serialized with camelCase names. Equality treats levels
 * closer than 0.01 as the same, while the copy constructor, DeepCopy and ToString work on the
 * exact stored values.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class AudioVolume : IEquatable<AudioVolume>, ICopyable<AudioVolume>
    {
        public bool IsMuted { get; set; }

        public float Volume { get; set; }

        public AudioVolume()
        {
        }

        [JsonConstructor]
        public AudioVolume(bool isMuted, float volume)
        {
            IsMuted = isMuted;
            Volume = volume;
        }

        /// <summary>
        /// A null original leaves IsMuted false and Volume 0.
        /// </summary>
        public AudioVolume(AudioVolume original)
        {
            if (original == null)
            {
                return;
            }

            IsMuted = original.IsMuted;
            Volume = original.Volume;
        }

        public AudioVolume DeepCopy()
        {
            return new AudioVolume(this);
        }

        public bool Equals(AudioVolume other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The mute flags must match exactly before the levels are compared at all.
            if (IsMuted != other.IsMuted)
            {
                return false;
            }

            // The levels are compared within a tolerance rather than with ==, so 0.5 and 0.505
            // count as equal (a gap of 0.005), while 0.5 and 0.52 do not (a gap of 0.02).
            return Math.Abs(Volume - other.Volume) < 0.01;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AudioVolume);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (IsMuted.GetHashCode() * 397) ^ (Volume.GetHashCode());
            }
        }

        /// <summary>
        /// Two nulls are equal, and a null left never equals a non-null right; otherwise Equals
        /// applies the mute check and the tolerance check.
        /// </summary>
        public static bool operator ==(AudioVolume left, AudioVolume right)
        {
            return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && left.Equals(right));
        }

        public static bool operator !=(AudioVolume left, AudioVolume right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return $"{nameof(IsMuted)} = {IsMuted}, {nameof(Volume)} = {Volume}";
        }
    }
}
