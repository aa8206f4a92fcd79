using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// VideoBlurEffectSettings represents various setting parameters to apply blur effect.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoBlurEffectSettings : IEquatable<VideoBlurEffectSettings>,
                                                  ICopyable<VideoBlurEffectSettings>
    {
        /// <summary>
        /// The default strength is 1, not 0, so a default-constructed instance differs from one
        /// built with strength 0.
        /// </summary>
        public int Strength { get; set; } = 1;

        /// <summary>
        /// Constructor.
        /// </summary>
        public VideoBlurEffectSettings()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="strength">The strength of blur</param>
        [JsonConstructor]
        public VideoBlurEffectSettings(int strength)
        {
            // The value is stored as given, with no range check; zero and negative values pass
            // through unchanged.
            Strength = strength;
        }

        /// <summary>
        /// Copy constructor. DO NOT DELETE!
        /// </summary>
        /// <param name="original">The original object to copy (may be null)</param>
        public VideoBlurEffectSettings(VideoBlurEffectSettings original)
        {
            if (original == null)
            {
                // A null original leaves Strength at its default of 1.
                return;
            }

            Strength = original.Strength;
        }

        /// <summary>
        /// Gets a deep copy of the specified message.
        /// </summary>
        /// <returns>The deep copy.</returns>
        public VideoBlurEffectSettings DeepCopy()
        {
            return new VideoBlurEffectSettings(this);
        }

        /// <summary>
        /// Compares the blur effect settings for equality by value.
        /// </summary>
        /// <param name="other">The other set of blur effect settings</param>
        /// <returns></returns>
        public bool Equals(VideoBlurEffectSettings other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Equality rests only on Strength, so two instances with the same strength are
            // interchangeable.
            return Strength == other.Strength;
        }

        /// <summary>
        /// Overrides Object.Equals(). Uses the default equality defined by the
        /// interface.
        /// </summary>
        /// <param name="obj">The other object</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as VideoBlurEffectSettings);
        }

        /// <summary>
        /// Gets the hashcode for an object state.
        /// </summary>
        /// <returns>The hashcode as an integer</returns>
        public override int GetHashCode()
        {
            // The strength itself is the hash, so equal strengths always hash alike; for example,
            // strength 5 hashes to 5.
            return Strength;
        }

        /// <summary>
        /// Determines whether the specified objects are equal using the default comparison defined by IEquatable.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator ==(VideoBlurEffectSettings left, VideoBlurEffectSettings right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            // Both-null is handled by the reference check, and a null left with a non-null right
            // is false.
            return (!ReferenceEquals(left, null) && (left.Equals(right)));
        }

        /// <summary>
        /// Determines whether the specified objects are not equal using the default comparison defined by IEquatable.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator !=(VideoBlurEffectSettings left, VideoBlurEffectSettings right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Gets a string representation of the instance state.
        /// </summary>
        /// <returns>A string representation of the instance state</returns>
        public override string ToString()
        {
            return ($"{nameof(Strength)} = {Strength}");
        }
    }
}
