using SeldaNix.VideoEffects.DTOs;
using System;

namespace SeldaNix.VideoEffects.Events
{
    /// <summary>
    /// A event object which defines information about the image that was added.  
    /// </summary>
    [Serializable]
    [Newtonsoft.Json.JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class VideoImageAddedEventArgs : EventArgs
    {
        /// <summary>
        /// Image Data.
        /// </summary>
        public ImageData Image { get; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="image">Specifies the image which was added.</param>
        public VideoImageAddedEventArgs(ImageData image)
        {
            // Stored by reference, so handlers see any later change made to this ImageData.
            Image = image;
        }
    }
}
