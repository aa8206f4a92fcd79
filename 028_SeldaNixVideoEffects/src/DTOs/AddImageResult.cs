/*
 * Carries an image's data plus a flag saying whether the image was already present, and serializes
 * to camelCase JSON through the constructor marked for Newtonsoft.Json. The copy constructor and
 * the DeepCopy override let ImageCollection clone entries without losing that flag.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

namespace SeldaNix.VideoEffects.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class AddImageResult : ImageData
    {
        public bool ImageAlreadyExists { get; set; }

        public AddImageResult() {}

        /// <summary>
        /// A null original leaves the base defaults and false, because the base copy constructor
        /// also returns early on null.
        /// </summary>
        public AddImageResult(AddImageResult original) : base(original)
        {
            if (original == null)
            {
                return;
            }

            this.ImageAlreadyExists = original.ImageAlreadyExists;
        }

        public AddImageResult(ImageData imageData, bool imageAlreadyExists) : base(imageData)
        {
            this.ImageAlreadyExists = imageAlreadyExists;
        }

        [JsonConstructor]
        public AddImageResult(string path, string name, long fileSize, string mimeType, DateTime creationTime, bool isReadOnly, ImageSourceType imageSourceType, ThumbnailData thumbnailData, bool imageAlreadyExists)
            : base(path, name, fileSize, mimeType, creationTime, isReadOnly, imageSourceType, thumbnailData)
        {
            ImageAlreadyExists = imageAlreadyExists;
        }

        public override ImageData DeepCopy()
        {
            return new AddImageResult(this);
        }
    }
}
