/*
 * Holds a single content-sharing audio flag, serialized by Newtonsoft.Json with camelCase names,
 * with value equality on that flag and copies made through the copy constructor.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class AudioContentShareSettings : IEquatable<AudioContentShareSettings>, ICopyable<AudioContentShareSettings>
    {
        /// <summary>
        /// Because of the camelCase naming strategy, this is serialized as
        /// "enableLocalAudioPlayback".
        /// </summary>
        public bool EnableLocalAudioPlayback { get; set; }

        public AudioContentShareSettings()
        {
        }

        /// <summary>
        /// A null original does not throw; the new instance keeps its default, with
        /// EnableLocalAudioPlayback false.
        /// </summary>
        public AudioContentShareSettings(AudioContentShareSettings original)
        {
            if (original == null)
            {
                return;
            }

            EnableLocalAudioPlayback = original.EnableLocalAudioPlayback;
        }

        /// <summary>
        /// The only state is a bool, so the new instance made by the copy constructor shares
        /// nothing with this one.
        /// </summary>
        public AudioContentShareSettings DeepCopy()
        {
            return new AudioContentShareSettings(this);
        }

        public bool Equals(AudioContentShareSettings other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return EnableLocalAudioPlayback == other.EnableLocalAudioPlayback;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AudioContentShareSettings);
        }

        public override int GetHashCode()
        {
            return EnableLocalAudioPlayback.GetHashCode();
        }

        /// <summary>
        /// Two nulls match by reference. A null left with a non-null right returns false without
        /// calling Equals, and otherwise Equals decides.
        /// </summary>
        public static bool operator ==(AudioContentShareSettings left, AudioContentShareSettings right)
        {
            return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && left.Equals(right));
        }

        public static bool operator !=(AudioContentShareSettings left, AudioContentShareSettings right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return $"{nameof(EnableLocalAudioPlayback)} = {EnableLocalAudioPlayback}";
        }
    }
}
