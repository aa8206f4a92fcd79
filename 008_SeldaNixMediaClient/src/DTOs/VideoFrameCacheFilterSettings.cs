using System;
using System.Diagnostics.Contracts;
using SeldaNix.MediaClient.DTOs.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Settings for the set of supported video frame filters.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoFrameCacheFilterSettings : ICopyable<VideoFrameCacheFilterSettings>, IEquatable<VideoFrameCacheFilterSettings>
    {
        /// <summary>
        /// Gets/sets the collection of video filters keyed by content type.
        /// </summary>
        public VideoFrameCacheFilterCollection FilterTypes
        {
            // The getter hands back the live collection, not a copy, so changes made through it
            // show up in this instance's equality and hash.
            get { return filterTypes; }
            // Every assignment goes through SetFilterTypes, so a null from a caller or from JSON
            // becomes an empty collection and FilterTypes is never null.
            set { SetFilterTypes(value); }
        }

        /// <summary>
        /// The initializer makes the parameterless and copy-from-null constructors start with an
        /// empty collection rather than null.
        /// </summary>
        private VideoFrameCacheFilterCollection filterTypes = new VideoFrameCacheFilterCollection();

        /// <summary>
        /// Constructor.
        /// </summary>
        public VideoFrameCacheFilterSettings() { }

        /// <summary>
        /// Constructor using a legacy filter profile.
        /// </summary>
        /// <param name="filterProfile">The filter profile to use.</param>
        public VideoFrameCacheFilterSettings(VideoFrameCacheFilterProfile filterProfile)
        {
            // The converted collection goes through the property setter, so a null conversion
            // result still leaves an empty collection.
            FilterTypes = filterProfile.ToVideoFrameCacheFilterCollection();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="filterTypes">The collection of video filters keyed by content type</param>
        [JsonConstructor]
        public VideoFrameCacheFilterSettings(VideoFrameCacheFilterCollection filterTypes)
        {
            // Newtonsoft.Json uses this constructor, so a missing or null "filterTypes" in JSON
            // gives an empty collection.
            SetFilterTypes(filterTypes);
        }

        /// <summary>
        /// Copy constructor. DO NOT DELETE!
        /// </summary>
        /// <param name="original">The original object to copy (may be null)</param>
        public VideoFrameCacheFilterSettings(VideoFrameCacheFilterSettings original)
        {
            // A null original leaves the empty collection from the field initializer, so the copy
            // equals a default instance.
            if (original == null) { return; }

            // A new collection instance is built, so the copy never shares the original's
            // collection reference.
            FilterTypes = new VideoFrameCacheFilterCollection(original.FilterTypes);
        }

        /// <summary>
        /// Gets a deep copy of the specified message.
        /// </summary>
        /// <returns>The deep copy.</returns>
        public VideoFrameCacheFilterSettings DeepCopy()
        {
            return new VideoFrameCacheFilterSettings(this);
        }

        /// <summary>
        /// Implementation of IEquatable<VideoFrameCacheFilterSettings>
        /// Compares the filter settings for equality by value.
        /// </summary>
        /// <param name="other">The other set of filter settings</param>
        /// <returns></returns>
        public bool Equals(VideoFrameCacheFilterSettings other)
        {
            // Null is never equal to an instance, which keeps Equals(null) false as the Object
            // contract requires.
            if(ReferenceEquals(other, null)) { return false; }
            if(ReferenceEquals(this, other)) { return true;  }

            // FilterTypes is never null here because of the setter, so calling Equals on it
            // directly cannot throw.
            return (FilterTypes.Equals(other.FilterTypes));
        }

        /// <summary>
        /// Overrides Object.Equals(). Uses the default equality defined by the
        /// interface.
        /// </summary>
        /// <param name="obj">The other object</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // NOTE: we use the "as" here intentionally because otherwise we have
            // an improper comparison with the null check. So DON'T CHANGE IT.
            var other = obj as VideoFrameCacheFilterSettings;
            // "as" gives null for both a null obj and an object of another type, so one check
            // rejects both.
            return !ReferenceEquals(other, null) && Equals(other);
        }

        /// <summary>
        /// Gets the hashcode for an object state.
        /// </summary>
        /// <returns>The hashcode as an integer</returns>
        public override int GetHashCode()
        {
            // The hash comes only from the collection, matching Equals, so equal settings always
            // hash alike.
            return filterTypes != null ? filterTypes.GetHashCode() : 0;
        }

        /// <summary>
        /// Determines whether the specified objects are equal using the default comparison defined by IEquatable.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator ==(VideoFrameCacheFilterSettings left, VideoFrameCacheFilterSettings right)
        {
            if(ReferenceEquals(left, right))
            {
                return true;
            }

            // Both-null was caught above; a null left with a non-null right returns false here
            // instead of calling Equals on null.
            return (!ReferenceEquals(left, null) && (left.Equals(right)));
        }

        /// <summary>
        /// Determines whether the specified objects are not equal using the default comparison defined by IEquatable.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator !=(VideoFrameCacheFilterSettings left, VideoFrameCacheFilterSettings right)
        {
            // Defined as the exact negation of ==, so the two operators can never disagree.
            return !(left == right);
        }

        /// <summary>
        /// Gets a string representation of the instance state.
        /// </summary>
        /// <returns>A string representation of the instance state</returns>
        public override string ToString()
        {
            return (string.Format("{0} = {1}", nameof(FilterTypes), FilterTypes));
        }

        private void SetFilterTypes(VideoFrameCacheFilterCollection value)
        {
            // This is the single place that replaces null with an empty collection, keeping the
            // non-null rule for the property and both constructors.
            filterTypes = value ?? new VideoFrameCacheFilterCollection();
        }
    }
}
