using SeldaNix.VideoEffects.DTOs;
using Newtonsoft.Json;
using System;

namespace SeldaNix.VideoEffects.DTOs
{
    /// <summary>
    /// Defines the parameters for images to be processed.
    /// </summary>
    [System.Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class AddImageResult : ImageData
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AddImageResult()
        {
        }

        /// <summary>
        /// Copy Constructor : Copies the specified result to the new result.
        /// </summary>
        /// <param name="original">Defines a result to be copied to the new result.</param>
        public AddImageResult(AddImageResult original) : base(original)
        {
            // When original is null the base constructor has already left the defaults in place,
            // and ImageAlreadyExists stays false.
            if (null == original)
            {
                return;
            }

            ImageAlreadyExists = original.ImageAlreadyExists;
        }

        /// <summary>
        /// Overriden - copies the specified result to the new result.
        /// </summary>
        public AddImageResult(ImageData imageData, bool imageAlreadyExists) : base(imageData)
        {
            // The base constructor deep copies imageData, including its thumbnail.
            this.ImageAlreadyExists = imageAlreadyExists;
        }

        /// <summary>
        /// Overrriden
        /// </summary>
        [JsonConstructor]
        public AddImageResult(string path, string name, long fileSize, string mimeType, DateTime creationTime, bool isReadOnly, ImageSourceType imageSourceType, ThumbnailData thumbnailData, bool imageAlreadyExists) : base(path, name, fileSize, mimeType, creationTime, isReadOnly, imageSourceType, thumbnailData)
        {
            // Used by Json.NET when deserializing; the parameter names match the camelCase
            // property names.
            this.ImageAlreadyExists = imageAlreadyExists;
        }

        /// <summary>
        /// Indicates if the image already exists in the collection of user images.
        /// </summary>
        public bool ImageAlreadyExists { get; set; }

        /// <summary>
        /// Implements the IReferenceTypeCloneable interface.  Does a deep copy of the information contained within the object instance and returns a complete copy of the original object.
        /// </summary>
        public override ImageData DeepCopy()
        {
            // Overrides DeepCopy so that copies made through ImageData, e.g. in ImageCollection,
            // keep the derived type and the flag.
            return new AddImageResult(this);
        }
    }
}
