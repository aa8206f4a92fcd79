namespace WelvoNor.DTOs
{
    using System;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using SeldaNix.MediaClient.DTOs;

    /// <summary>
    /// What the VideoBindingErrorEvent tells the script: the view, the key it was to be bound to,
    /// and the failure.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoBindingErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the event arguments; only the key the binding used is given.
        /// </summary>
        public VideoBindingErrorEventArgs(
            int viewTag,
            string viewTrackingID,
            StreamKey? streamKey = null,
            MediaStreamKey? mediaStreamKey = null,
            CSRCKey? participantKey = null,
            VideoBindingSettings videoBindingSettings = null)
        {
            ViewTag = viewTag;
            ViewTrackingID = viewTrackingID;
            StreamKey = streamKey?.ToString();
            MediaStreamKey = mediaStreamKey?.ToString();
            ParticipantKey = participantKey?.ToString();
            VideoBindingSettings = videoBindingSettings;
        }

        public int ViewTag { get; }

        public string ViewTrackingID { get; }

        public string StreamKey { get; }

        public string MediaStreamKey { get; }

        public string ParticipantKey { get; }

        public VideoBindingSettings VideoBindingSettings { get; }

        public int ErrorCode { get; set; }

        public Exception Error { get; set; }
    }
}
