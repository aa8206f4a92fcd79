/*
 * Describes one image file with its source type and thumbnail, and serves as the base record that
 * ImageCollection sorts and filters. Every constructor turns null strings into empty strings and
 * builds a fresh ThumbnailData, so a copy never shares a thumbnail instance with its source. Match
 * decides filter membership, and DeepCopy is virtual so that derived records clone as themselves.
 */
using System;
using SeldaNix.VideoEffects.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.VideoEffects.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ImageData
    {
        public string Path { get; set; } = string.Empty;

        public string Name { get; set; } = string.Empty;

        public long FileSize { get; set; }

        public string MimeType { get; set; } = string.Empty;

        public DateTime CreationTime { get; set; }

        public bool IsReadOnly { get; set; }

        public ImageSourceType ImageSourceType { get; set; }

        public ThumbnailData ThumbnailData { get; set; } = new ThumbnailData();

        public ImageData()
        {
        }

        public ImageData(ImageData original)
        {
            // A null original leaves every property at its default: empty strings, zero size,
            // default time and a blank thumbnail.
            if (original == null)
            {
                return;
            }

            this.Path = original.Path ?? string.Empty;
            this.Name = original.Name ?? string.Empty;
            this.FileSize = original.FileSize;
            this.MimeType = original.MimeType ?? string.Empty;
            this.CreationTime = original.CreationTime;
            this.IsReadOnly = original.IsReadOnly;
            this.ImageSourceType = original.ImageSourceType;
            // ThumbnailData's copy constructor accepts null, so an original without a thumbnail
            // still yields an empty one here.
            this.ThumbnailData =  new ThumbnailData(original.ThumbnailData);
        }

        [JsonConstructor]
        public ImageData(string path, string name, long fileSize, string mimeType, DateTime creationTime, bool isReadOnly, ImageSourceType imageSourceType, ThumbnailData thumbnailData)
        {
            this.Path = path ?? string.Empty;
            this.Name = name ?? string.Empty;
            this.FileSize = fileSize;
            this.MimeType = mimeType ?? string.Empty;
            this.CreationTime = creationTime;
            this.IsReadOnly = isReadOnly;
            this.ImageSourceType = imageSourceType;
            this.ThumbnailData =  new ThumbnailData(thumbnailData);
        }

        public bool Match(ImageFilterOptions imageFilterOptions)
        {
            // Null options exclude nothing.
            if (imageFilterOptions == null)
            {
                return true;
            }

            // Each clause rejects one source type when its exclude flag is set. For example, a
            // DefaultImage with ExcludeDefaultImages true returns false, while the flags for other
            // types have no effect on it.
            return !(this.ImageSourceType == DTOs.ImageSourceType.UserImage && imageFilterOptions.ExcludeUserImages)
                && !(this.ImageSourceType == DTOs.ImageSourceType.DefaultImage && imageFilterOptions.ExcludeDefaultImages)
                && !(this.ImageSourceType == DTOs.ImageSourceType.PerMachineDefaultImage && imageFilterOptions.ExcludePerMachineDefaultImages)
                && !(this.ImageSourceType == DTOs.ImageSourceType.PerUserDefaultImage && imageFilterOptions.ExcludePerUserDefaultImages);
        }

        public virtual ImageData DeepCopy()
        {
            return new ImageData(this);
        }
    }
}
