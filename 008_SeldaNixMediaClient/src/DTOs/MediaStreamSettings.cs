using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Media stream key plus a source kind. SourceKind is never null, because the setter, the
    /// constructors and the copy all turn null into an empty string.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaStreamSettings : IEquatable<MediaStreamSettings>, ICopyable<MediaStreamSettings>
    {
        public MediaStreamKey MediaStreamKey { get; }

        public string SourceKind
        {
            get { return sourceKind; }
            // Turning null into an empty string makes a null source kind equal to an empty one in
            // Equals.
            set { sourceKind = value ?? string.Empty; }
        }

        private string sourceKind = string.Empty;
        
        public MediaStreamSettings(MediaStreamKey mediaStreamKey)
            : this(mediaStreamKey, string.Empty)
        {
        }

        /// <summary>
        /// Json.NET binds through this constructor. A missing or null sourceKind becomes an empty
        /// string.
        /// </summary>
        [JsonConstructor]
        public MediaStreamSettings(MediaStreamKey mediaStreamKey, string sourceKind)
        {
            MediaStreamKey = mediaStreamKey;
            SourceKind = sourceKind ?? string.Empty;
        }

        /// <summary>
        /// A null original gives the default key and an empty source kind.
        /// </summary>
        public MediaStreamSettings(MediaStreamSettings original)
        {
            if (original == null)
            {
                return;
            }

            MediaStreamKey = original.MediaStreamKey;
            SourceKind = original.SourceKind ?? string.Empty;
        }

        public MediaStreamSettings DeepCopy()
        {
            return new MediaStreamSettings(this);
        }

        /// <summary>
        /// Determines whether the specified <see cref="MediaStreamSettings"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="MediaStreamSettings"/> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="MediaStreamSettings"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(MediaStreamSettings other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (MediaStreamKey != other.MediaStreamKey)
            {
                return false;
            }

            // The comparison is ordinal and case-sensitive, so "Camera" and "camera" differ.
            return string.Equals(SourceKind, other.SourceKind);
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
            return Equals(obj as MediaStreamSettings);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // The hash covers only the key, so it stays consistent with Equals, which also checks
            // SourceKind.
            return MediaStreamKey.GetHashCode();
        }

        public static bool operator ==(MediaStreamSettings left, MediaStreamSettings right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            return !ReferenceEquals(left, null) && left.Equals(right);
        }

        public static bool operator !=(MediaStreamSettings left, MediaStreamSettings right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return $"{nameof(MediaStreamKey)} = {MediaStreamKey}, {nameof(SourceKind)} = {SourceKind}";
        }
    }
}
