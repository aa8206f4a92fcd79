using Newtonsoft.Json;
using System;

namespace SeldaNix.VideoEffects.DTOs
{
    /// <summary>
    /// Defines the thumbnail data.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class ThumbnailData
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ThumbnailData()
        {
        }

        /// <summary>
        /// Copy Constructor : Copies the specified thumbnail data to the new instance of thumbnail data.
        /// </summary>
        /// <param name="original">Defines an original thumbnail data.</param>
        public ThumbnailData(ThumbnailData original)
        {
            // A null original leaves both strings empty.
            if (null == original)
            {
                return;
            }

            // Strings are immutable, so sharing them is enough for a deep copy; null becomes
            // empty.
            Thumbnail = (null != original.Thumbnail) ? original.Thumbnail : string.Empty;
            MimeType = (null != original.MimeType) ? original.MimeType : string.Empty;
        }

        /// <summary>
        /// Overriden - copies the specified information to the new instance.
        /// </summary>
        [JsonConstructor]
        public ThumbnailData(string thumbnail, string mimeType)
        {
            // Used by Json.NET; missing values become empty strings, so Thumbnail and MimeType are
            // never null after construction.
            Thumbnail = thumbnail ?? string.Empty;
            MimeType = mimeType ?? string.Empty;
        }

        /// <summary>
        /// The Thumbnail
        /// </summary>
        public string Thumbnail { get; set; } = string.Empty;

        /// <summary>
        /// The Thumbnail mime type
        /// </summary>
        public string MimeType { get; set; } = string.Empty;

        /// <summary>
        /// Implements the IReferenceTypeCloneable interface.  Does a deep copy of the information contained within the object instance and returns a complete copy of the original object.
        /// </summary>
        public ThumbnailData DeepCopy()
        {
            // Same result as the copy constructor.
            return new ThumbnailData(this);
        }
    }
}
