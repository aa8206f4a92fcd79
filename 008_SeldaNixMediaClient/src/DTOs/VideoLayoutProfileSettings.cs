using System;
using System.Diagnostics.Contracts;
using SeldaNix.MediaClient.DTOs.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Settings structure for video layout profile.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class VideoLayoutProfileSettings : ICopyable<VideoLayoutProfileSettings>, IEquatable<VideoLayoutProfileSettings>
    {
        /// <summary>
        /// Gets or sets the owner of this filter profile. A Client may request a different filter profile per layout.
        /// </summary>
        [JsonConverter(typeof(VideoLayoutProfileToIntConverter))]
        public VideoLayoutProfile Layout { get; set; }

        /// <summary>
        /// Gets or sets this the quality of this filter profile. A Client may request a different filter profile per quality.
        /// </summary>
        [JsonConverter(typeof(VideoQualityIndexToIntConverter))]
        public VideoQualityIndex Quality { get; set; }

        /// <summary>
        /// Gets or sets the number of streams in a video layout.
        /// </summary>
        public uint StreamCount { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public VideoLayoutProfileSettings()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="layout">The layout corresponding to this filter profile</param>
        /// <param name="quality">The quality corresponding to this filter profile</param>
        public VideoLayoutProfileSettings(VideoLayoutProfile layout, VideoQualityIndex quality)
            : this(layout, quality, 0U) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="layout">The layout corresponding to this filter profile</param>
        /// <param name="quality">The quality corresponding to this filter profile</param>
        /// <param name="streamCount">The number of streams in layout</param>
        [JsonConstructor]
        public VideoLayoutProfileSettings(VideoLayoutProfile layout, VideoQualityIndex quality, uint streamCount)
        {
            // The two-argument constructor forwards here with a stream count of 0.
            Layout = layout;
            Quality = quality;
            StreamCount = streamCount;
        }

        /// <summary>
        /// Copy constructor. DO NOT DELETE!
        /// </summary>
        /// <param name="original">The original object to copy (may be null)</param>
        public VideoLayoutProfileSettings(VideoLayoutProfileSettings original)
        {
            // A null original leaves the enum defaults and a stream count of 0.
            if (original == null) { return; }

            Layout = original.Layout;
            Quality = original.Quality;
            StreamCount = original.StreamCount;
        }

        /// <summary>
        /// Gets a deep copy of the specified message.
        /// </summary>
        /// <returns>The deep copy.</returns>
        public VideoLayoutProfileSettings DeepCopy()
        {
            return new VideoLayoutProfileSettings(this);
        }

        /// <summary>
        /// Overriden Object.Equals()
        /// Compares the current instance state with the passed in object for equality
        /// by value defined by the IEquatable implementation.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        ///   <c>true</c> if the specified object is equal to this object; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if(ReferenceEquals(this, obj))
            {
                return (true);
            }

            // NOTE: Has to be "as" since "is" is wrong to compare with null.
            var other = obj as VideoLayoutProfileSettings;
            // "as" yields null for both null and a different type, so one check handles both.
            return !ReferenceEquals(other, null) && Equals(other);
        }

        /// <summary>
        /// IEquatable interface
        /// Compares the current instance state with the passed in object for equality
        /// by value.
        /// </summary>
        /// <param name="other">The other object for comparison</param>
        /// <returns>True if equal</returns>
        public bool Equals(VideoLayoutProfileSettings other)
        {
            if(ReferenceEquals(other, null)) { return (false); }

            if(ReferenceEquals(this, other)) { return (true); }

            // Fields are checked in order and the first mismatch returns false; all three must
            // match.
            if (Layout != other.Layout) { return false; }
            if (Quality != other.Quality) { return false; }
            return StreamCount == other.StreamCount;
        }

        /// <summary>
        /// Overriden Object.GetHashCode() method.
        /// Gets the hashcode for this object's state.
        /// </summary>
        /// <returns>The hashcode as an integer</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // The enum integer values seed the hash, each step multiplying by 397 and XOR-ing.
                var hashCode = (int)Layout;
                hashCode = (hashCode * 397) ^ (int)Quality;
                // The uint is cast to int inside unchecked, so counts above int.MaxValue wrap to
                // negatives instead of throwing.
                hashCode = (hashCode * 397) ^ (int)StreamCount;
                return (hashCode);
            }
        }

        /// <summary>
        /// Determines whether the specified objects are equal using the default comparison defined by IEquatable.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator ==(VideoLayoutProfileSettings left, VideoLayoutProfileSettings right)
        {
            if(ReferenceEquals(left, right))
            {
                return true;
            }

            // A null left with a non-null right returns false without calling Equals on null.
            return (!ReferenceEquals(left, null) && (left.Equals(right)));
        }

        /// <summary>
        /// Determines whether the specified objects are not equal using the default comparison defined by IEquatable.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator !=(VideoLayoutProfileSettings left, VideoLayoutProfileSettings right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Gets a string representation of the instance state.
        /// </summary>
        /// <returns>A string representation of the instance state</returns>
        public override string ToString()
        {
            return $"{nameof(Layout)} = {Layout}, {nameof(Quality)} = {Quality}, {nameof(StreamCount)} = {StreamCount}";
        }
    }
}
