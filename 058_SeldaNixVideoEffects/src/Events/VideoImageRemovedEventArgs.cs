using System;

namespace SeldaNix.VideoEffects.Events
{
    /// <summary>
    /// A event object which defines information about the image that was removed.  
    /// </summary>
    [Serializable]
    [Newtonsoft.Json.JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class VideoImageRemovedEventArgs : EventArgs
    {
        /// <summary>
        /// Path to the removed image.
        /// </summary>
        public string Path { get; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="path">Specifies the path to the removed image.</param>
        public VideoImageRemovedEventArgs(string path)
        {
            // Stored as given, including null; this is the only data the event carries.
            Path = path;
        }
    }
}
