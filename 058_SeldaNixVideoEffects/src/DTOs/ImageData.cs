using Newtonsoft.Json;
using System;

namespace SeldaNix.VideoEffects.DTOs
{
    /// <summary>
    /// Defines the data for an image.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class ImageData
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ImageData()
        {
        }

        /// <summary>
        /// Copy Constructor - copies the specified data to the new data instance.
        /// </summary>
        /// <param name="original">Defines an data to be copied to the new data instance.</param>
        public ImageData(ImageData original)
        {
            // A null original leaves the defaults: empty strings and a new empty thumbnail.
            if (null == original)
            {
                return;
            }

            // Null strings become empty, so Path, Name and MimeType are never null after this
            // constructor.
            this.Path = original.Path ?? string.Empty;
            this.Name = original.Name ?? string.Empty;
            this.FileSize = original.FileSize;
            this.MimeType = original.MimeType ?? string.Empty;
            this.CreationTime = original.CreationTime;
            this.IsReadOnly = original.IsReadOnly;
            this.ImageSourceType = original.ImageSourceType;
            // The thumbnail is copied rather than shared; a null source thumbnail gives an empty
            // one.
            this.ThumbnailData = new ThumbnailData(original.ThumbnailData);
        }

        /// <summary>
        /// Overriden - copies the specified information to the new instance.
        /// </summary>
        [JsonConstructor]
        public ImageData(string path, string name, long fileSize, string mimeType, DateTime creationTime, bool isReadOnly, ImageSourceType imageSourceType, ThumbnailData thumbnailData)
        {
            // Used by Json.NET; null strings from JSON are turned into empty strings.
            this.Path = path ?? string.Empty;
            this.Name = name ?? string.Empty;
            this.FileSize = fileSize;
            this.MimeType = mimeType ?? string.Empty;
            this.CreationTime = creationTime;
            this.IsReadOnly = isReadOnly;
            this.ImageSourceType = imageSourceType;
            // A missing thumbnail in the JSON gives an empty ThumbnailData instead of null.
            this.ThumbnailData = new ThumbnailData(thumbnailData);
        }

        /// <summary>
        /// Specifies a video image.
        /// </summary>
        public string Path { get; set; } = string.Empty;

        /// <summary>
        /// Specifies an image's name, displayed instead of the path.
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Specifies the size in bytes of the image.
        /// </summary>
        public long FileSize { get; set; }

        /// <summary>
        /// Specifies the local time and date when the current file or directory was created.
        /// </summary>
        public DateTime CreationTime { get; set; }

        /// <summary>
        /// Specifies the mime type of an image.
        /// </summary>
        public string MimeType { get; set; } = string.Empty;

        /// <summary>
        /// Indicates if an image is read only.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Specifies the image source type.
        /// </summary>
        public ImageSourceType ImageSourceType { get; set; }

        /// <summary>
        /// Specifies the thumbnail data.
        /// </summary>
        public ThumbnailData ThumbnailData { get; set; } = new ThumbnailData();

        /// <summary>
        /// Indicates if an image matches an optional specified image filter option.
        /// </summary>
        /// <param name="imageFilterOptions">Defines an image filter options to determine if the instance of image data matches any specified filter option(s).</param>
        /// <returns>true if the image matches an optional specified image filter option otherwise false.</returns>
        public bool Match(ImageFilterOptions imageFilterOptions)
        {
            // With no filter, every image matches.
            if (null == imageFilterOptions)
            {
                return true;
            }

            // Each Exclude flag removes only its own source type; an ImageSourceType value not
            // listed here always matches.
            if ((this.ImageSourceType == ImageSourceType.UserImage && imageFilterOptions.ExcludeUserImages) ||
                (this.ImageSourceType == ImageSourceType.DefaultImage && imageFilterOptions.ExcludeDefaultImages) ||
                (this.ImageSourceType == ImageSourceType.PerMachineDefaultImage && imageFilterOptions.ExcludePerMachineDefaultImages) ||
                (this.ImageSourceType == ImageSourceType.PerUserDefaultImage && imageFilterOptions.ExcludePerUserDefaultImages) ||
                (this.ImageSourceType == ImageSourceType.AdminSyncImage && imageFilterOptions.ExcludeAdminSyncImages))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Defines an interface to a class type that knows how to perform a deep copy operation of any contained information to a new object that is returned to the caller.
        /// </summary>
        public virtual ImageData DeepCopy()
        {
            // Derived types override this so the copy keeps their own type.
            return new ImageData(this);
        }
    }
}
