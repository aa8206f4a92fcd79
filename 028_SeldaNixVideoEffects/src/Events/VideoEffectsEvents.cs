using System;
using SeldaNix.VideoEffects.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.VideoEffects.Events
{
    /// <summary>
    /// Event listeners will be notified of an image being removed
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class VideoImageRemovedEventArgs : EventArgs
    {
        /// <summary>
        /// Path of the removed image
        /// </summary>
        public string Path { get; }

        /// <summary>
        /// Constructor for event args
        /// </summary>
        /// <param name="path">The path of the removed image</param>
        public VideoImageRemovedEventArgs(string path)
        {
            // Stored as given. A null path is not rejected.
            this.Path = path;
        }
    }

    /// <summary>
    /// Event listeners will be notified of a new image being added
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class VideoImageAddedEventArgs : EventArgs
    {
        /// <summary>
        /// The newly added image to the collection
        /// </summary>
        public ImageData Image { get; }
        
        /// <summary>
        /// Constructor for event args
        /// </summary>
        /// <param name="image"></param>
        public VideoImageAddedEventArgs(ImageData image)
        {
            // Stored by reference and not copied, so listeners see later changes to the same
            // ImageData instance.
            this.Image = image;
        }
    }
}
