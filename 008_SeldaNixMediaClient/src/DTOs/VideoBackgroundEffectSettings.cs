using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// VideoBackgroundEffectSettings represents various setting parameters to apply background image.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoBackgroundEffectSettings : IEquatable<VideoBackgroundEffectSettings>,
                                                      ICopyable<VideoBackgroundEffectSettings>
    {
        /// <summary>
        /// Defaults to an empty string so a default instance compares, hashes and prints without
        /// null handling.
        /// </summary>
        public string ImagePath { get; set; } = string.Empty;

        /// <summary>
        /// Constructor.
        /// </summary>
        public VideoBackgroundEffectSettings()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="imagePath">The path of image to apply</param>
        [JsonConstructor]
        public VideoBackgroundEffectSettings(string imagePath)
        {
            // A null or missing "imagePath" in JSON is stored as an empty string, so null and
            // empty paths are treated as the same setting.
            ImagePath = imagePath ?? string.Empty;
        }

        /// <summary>
        /// Copy constructor. DO NOT DELETE!
        /// </summary>
        /// <param name="original">The original object to copy (may be null)</param>
        public VideoBackgroundEffectSettings(VideoBackgroundEffectSettings original)
        {
            if (original == null)
            {
                return;
            }

            // The null-coalescing keeps the copy non-null even if the original's setter was given
            // null directly.
            ImagePath = original.ImagePath ?? string.Empty;
        }

        /// <summary>
        /// Gets a deep copy of the specified message.
        /// </summary>
        /// <returns>The deep copy.</returns>
        public VideoBackgroundEffectSettings DeepCopy()
        {
            return new VideoBackgroundEffectSettings(this);
        }

        /// <summary>
        /// Compares the video background effect settings for equality by value.
        /// </summary>
        /// <param name="other">The other set of background effect settings</param>
        /// <returns></returns>
        public bool Equals(VideoBackgroundEffectSettings other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The comparison is ordinal and case-sensitive, so paths that differ only in letter
            // case count as different settings.
            return string.Equals(ImagePath, other.ImagePath);
        }

        /// <summary>
        /// Overrides Object.Equals(). Uses the default equality defined by the
        /// interface.
        /// </summary>
        /// <param name="obj">The other object</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // A null or differently typed obj becomes null and the typed Equals returns false for
            // it.
            return Equals(obj as VideoBackgroundEffectSettings);
        }

        /// <summary>
        /// Gets the hashcode for an object state.
        /// </summary>
        /// <returns>The hashcode as an integer</returns>
        public override int GetHashCode()
        {
            // The null guard is needed because the public setter accepts null even though the
            // constructors never store it.
            return ImagePath != null ? ImagePath.GetHashCode() : 0;
        }

        /// <summary>
        /// Determines whether the specified objects are equal using the default comparison defined by IEquatable.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator ==(VideoBackgroundEffectSettings left, VideoBackgroundEffectSettings right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            // A null left paired with a non-null right yields false without dereferencing left.
            return (!ReferenceEquals(left, null) && (left.Equals(right)));
        }

        /// <summary>
        /// Determines whether the specified objects are not equal using the default comparison defined by IEquatable.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator !=(VideoBackgroundEffectSettings left, VideoBackgroundEffectSettings right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Gets a string representation of the instance state.
        /// </summary>
        /// <returns>A string representation of the instance state</returns>
        public override string ToString()
        {
            return $"{nameof(ImagePath)} = {ImagePath}";
        }
    }
}
