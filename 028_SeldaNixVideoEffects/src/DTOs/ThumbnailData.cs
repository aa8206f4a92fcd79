/*
 * Holds thumbnail content as a string with its MIME type, serialized to camelCase JSON. Both the
 * copy and JSON constructors replace null strings with empty ones, so the properties start
 * non-null on every construction path.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.VideoEffects.DTOs
{ 
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ThumbnailData
    {
        public string Thumbnail { get; set; } = string.Empty;

        public string MimeType { get; set; } = string.Empty;

        public ThumbnailData()
        {
        }

        public ThumbnailData(ThumbnailData original)
        {
            // A null source yields an empty thumbnail, which ImageData relies on.
            if (original == null)
            {
                return;
            }

            this.Thumbnail = original.Thumbnail ?? string.Empty;
            this.MimeType = original.MimeType ?? string.Empty;
        }

        [JsonConstructor]
        public ThumbnailData(string thumbnail, string mimeType)
        {
            this.Thumbnail = thumbnail ?? string.Empty;
            this.MimeType = mimeType ?? string.Empty;
        }

        public ThumbnailData DeepCopy()
        {
            return new ThumbnailData(this);
        }
    }
}
