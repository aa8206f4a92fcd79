namespace SeldaNix.MediaClient.Events
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    /// Holds arguments of video share session play event
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class VideoShareSessionPlayEventArgs : VideoShareSessionBaseEventArgs
    {
        /// <summary>
        /// The media's offset in seconds.
        /// </summary>
        public double Position { get; set; }

        /// <summary>
        /// Initializes a new instance of the VideoShareSessionPlayEventArgs class.
        /// </summary>
        public VideoShareSessionPlayEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the VideoShareSessionPlayEventArgs class.
        /// </summary>
        /// <param name="original">Copy constructor argument</param>
        public VideoShareSessionPlayEventArgs(VideoShareSessionPlayEventArgs original) : base(original)
        {
            // On null, the base constructor returns and so does this one, leaving Position at 0.0.
            if (original == null)
            {
                return;
            }

            // The offset in seconds is copied unchanged. A NaN or negative value passes through.
            this.Position = original.Position;
        }
    }
}
