namespace SeldaNix.MediaClient.Events
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    /// Holds arguments of video share session pause event
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class VideoShareSessionPauseEventArgs : VideoShareSessionBaseEventArgs
    {
        /// <summary>
        /// The media's offset in seconds.
        /// </summary>
        public double Position { get; set; }

        /// <summary>
        /// Initializes a new instance of the VideoShareSessionPauseEventArgs class.
        /// </summary>
        public VideoShareSessionPauseEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the VideoShareSessionPauseEventArgs class.
        /// </summary>
        /// <param name="original">Copy constructor argument</param>
        public VideoShareSessionPauseEventArgs(VideoShareSessionPauseEventArgs original) : base(original)
        {
            // The base constructor has already copied the session fields. On null it returns, and
            // this guard then skips Position, leaving it at 0.0.
            if (original == null)
            {
                return;
            }

            // Position is a double holding the offset in seconds, copied as is, with no range
            // check for negative or NaN values.
            this.Position = original.Position;
        }
    }
}
