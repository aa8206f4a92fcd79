namespace SeldaNix.MediaClient.DTOs
{
    using System;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    /// <summary>
    /// Defines the <see cref="MediaAttributes"/>
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaAttributes: IEquatable<MediaAttributes>, ICopyable<MediaAttributes>
    {
        /// <summary>
        /// Defines the MediaSessionAttributeCollection
        /// </summary>
        private MediaSessionAttributeCollection mediaSessionAttributeCollection = new MediaSessionAttributeCollection();

        /// <summary>
        /// Gets or sets the OverrideConfigXml
        /// </summary>
        public string OverrideConfigXml
        {
            get;
            set;
        } = string.Empty;

        /// <summary>
        /// Gets or sets the MediaSessionAttributes
        /// </summary>
        public MediaSessionAttributeCollection MediaSessionAttributes
        {
            get
            {
                return mediaSessionAttributeCollection;
            }
            set
            {                
                // A null assignment is replaced with an empty collection, so readers never need a
                // null check; the null checks in GetHashCode can never fire because of this.
                mediaSessionAttributeCollection = value ?? new MediaSessionAttributeCollection();                
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaAttributes"/> class.
        /// </summary>
        public MediaAttributes()
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaAttributes"/> class.
        /// </summary>
        /// <param name="original">The <see cref="MediaAttributes"/></param>
        public MediaAttributes(MediaAttributes original)
        {
            if (original == null) { return; }
            OverrideConfigXml = original.OverrideConfigXml ?? string.Empty;
            // The collection is deep-copied so edits to the copy do not reach the original; a null
            // from the source becomes an empty collection through the setter.
            MediaSessionAttributes = original.MediaSessionAttributes?.DeepCopy();
        }

        /// <summary>
        /// The DeepCopy
        /// </summary>
        /// <returns>The <see cref="MediaAttributes"/></returns>
        public MediaAttributes DeepCopy()
        {
            return new MediaAttributes(this);
        }

        /// <summary>
        /// The Equals
        /// </summary>
        /// <param name="other">The <see cref="MediaAttributes"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public bool Equals(MediaAttributes other)
        {
            if (ReferenceEquals(other, null)) { return false; }
            if (ReferenceEquals(this, other)) { return true; }
            if (!string.Equals(OverrideConfigXml, other.OverrideConfigXml)) { return false; }
            // The static object.Equals is used so the collection's own Equals override decides the
            // match.
            return Equals(MediaSessionAttributes, other.MediaSessionAttributes);
        }

        /// <summary>
        /// The Equals
        /// </summary>
        /// <param name="obj">The <see cref="object"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as MediaAttributes);
        }

        /// <summary>
        /// The GetHashCode
        /// </summary>
        /// <returns>The <see cref="int"/></returns>
        public override int GetHashCode()
        {
            unchecked
            {
                return ((MediaSessionAttributes != null ? MediaSessionAttributes.GetHashCode() : 0) * 397) ^ (OverrideConfigXml != null ? OverrideConfigXml.GetHashCode() : 0);
            }
        }

        /// <summary>
        /// The ==
        /// </summary>
        /// <param name="left">The <see cref="MediaAttributes"/></param>
        /// <param name="right">The <see cref="MediaAttributes"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator ==(MediaAttributes left, MediaAttributes right)
        {
            if (ReferenceEquals(left, right)) { return true; }
            return !ReferenceEquals(left, null) && left.Equals(right);
        }

        /// <summary>
        /// The !=
        /// </summary>
        /// <param name="left">The <see cref="MediaAttributes"/></param>
        /// <param name="right">The <see cref="MediaAttributes"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator !=(MediaAttributes left, MediaAttributes right)
        {
            return !(left == right);
        }

        /// <summary>
        /// The ToString
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public override string ToString()
        {
            return $"{nameof(OverrideConfigXml)} = {OverrideConfigXml}, {nameof(MediaSessionAttributes)} = {MediaSessionAttributes}";
        }
    }
}
