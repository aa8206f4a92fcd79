namespace WelvoNor.DTOs
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    /// <summary>
    /// The script's request to bind a video view: which stream (one of the keys, as named by
    /// <see cref="ArgumentType"/>), how the view is filled before the first frame, and whether a
    /// failed bind is retried.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoBindingSettings
    {
        /// <summary>
        /// Creates empty settings.
        /// </summary>
        public VideoBindingSettings()
        {
        }

        /// <summary>
        /// Creates a copy of the given settings; a null original gives empty settings.
        /// </summary>
        public VideoBindingSettings(VideoBindingSettings original)
        {
            if (original == null)
            {
                return;
            }

            ArgumentType = original.ArgumentType;
            Stream = original.Stream;
            ParticipantStream = original.ParticipantStream;
            BindStream = original.BindStream;
            FrameInitialization = original.FrameInitialization;
            FirstVideoFrame = original.FirstVideoFrame;
            RetryMode = original.RetryMode;
        }

        /// <summary>
        /// Gets or sets which key identifies the stream.
        /// </summary>
        public VideoBindingArgumentType ArgumentType { get; set; }

        /// <summary>
        /// Gets or sets the media stream key, as text.
        /// </summary>
        public string Stream { get; set; }

        /// <summary>
        /// Gets or sets the participant (contributing source) key.
        /// </summary>
        public uint ParticipantStream { get; set; }

        /// <summary>
        /// Gets or sets the stream key, as text.
        /// </summary>
        public string BindStream { get; set; }

        /// <summary>
        /// Gets or sets how the view is filled before the stream's first frame.
        /// </summary>
        public VideoFrameInitializationOption FrameInitialization { get; set; }

        /// <summary>
        /// Gets or sets the explicit first frame (a base64 image).
        /// </summary>
        public string FirstVideoFrame { get; set; }

        /// <summary>
        /// Gets or sets how a failed bind is retried.
        /// </summary>
        public VideoBindingRetryMode RetryMode { get; set; }
    }
}
