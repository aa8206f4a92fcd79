/*
 * Groups the volume state of a speaker and a microphone, each an AudioDeviceVolume that may be
 * null. The copy constructor and DeepCopy clone both members through their own DeepCopy, so a copy
 * shares no nested instances with its source. Equals and GetHashCode compare and combine both
 * members by value.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class AudioDeviceStats : IEquatable<AudioDeviceStats>, ICopyable<AudioDeviceStats>
    {
        public AudioDeviceVolume Speaker { get; set; }

        public AudioDeviceVolume Microphone { get; set; }

        public AudioDeviceStats()
        {
        }

        /// <summary>
        /// Newtonsoft.Json builds instances through this constructor on deserialization, passing
        /// the JSON values whose names match the parameters; unlike the copy constructor, it stores
        /// the given objects as they are.
        /// </summary>
        [JsonConstructor]
        public AudioDeviceStats(AudioDeviceVolume speaker, AudioDeviceVolume microphone)
        {
            Speaker = speaker;
            Microphone = microphone;
        }

        public AudioDeviceStats(AudioDeviceStats original)
        {
            if (original == null)
            {
                return;
            }

            // Null members stay null in the copy, because the null-conditional operator skips
            // DeepCopy for them.
            Speaker = original.Speaker?.DeepCopy();
            Microphone = original.Microphone?.DeepCopy();
        }

        public AudioDeviceStats DeepCopy()
        {
            return new AudioDeviceStats(this);
        }

        public bool Equals(AudioDeviceStats other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The static object.Equals returns true for two nulls and false for one null;
            // otherwise it calls AudioDeviceVolume's Equals.
            if (!Equals(Speaker, other.Speaker))
            {
                return false;
            }

            return Equals(Microphone, other.Microphone);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AudioDeviceStats);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // A null member adds 0, so an instance with both members null hashes to 0.
                // Unchecked keeps the multiply by 397 wrapping on overflow.
                var hashCode = (Speaker != null ? Speaker.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Microphone != null ? Microphone.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(AudioDeviceStats left, AudioDeviceStats right)
        {
            return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && left.Equals(right));
        }

        public static bool operator !=(AudioDeviceStats left, AudioDeviceStats right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return $"{nameof(Speaker)} = [{Speaker}], {nameof(Microphone)} = [{Microphone}]";
        }
    }
}
