namespace SeldaNix.MediaClient.Events
{
    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.DTOs.Converters;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    /// Holds arguments of video quality index changed event.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoQualityIndexChangedEventArgs : EventArgs
    {
        /// <summary>
        /// New value of video quality index.
        /// </summary>
        [JsonConverter(typeof(VideoQualityIndexToIntConverter))]
        public VideoQualityIndex NewValue { get; }

        /// <summary>
        /// Reason for video quality index update. 
        /// </summary>
        public VideoQualityIndexUpdateReason Reason { get; }

        /// <summary>
        /// Initializes a new instance of the VideoQualityIndexChangedEventArgs class.
        /// </summary>
        /// <param name="newValue">New value</param>
        /// <param name="reason">Reason for video quality index update</param>
        [JsonConstructor]
        public VideoQualityIndexChangedEventArgs(VideoQualityIndex newValue, VideoQualityIndexUpdateReason reason)
        {
            // Json.NET uses this constructor. NewValue round-trips as an integer through
            // VideoQualityIndexToIntConverter, not as an object, so the JSON for this property is
            // a plain number.
            this.NewValue = newValue;
            this.Reason = reason;
        }

        /// <summary>
        /// Initializes a new instance of the VideoQualityIndexChangedEventArgs class.
        /// </summary>
        /// <param name="original">Copy constructor argument</param>
        public VideoQualityIndexChangedEventArgs(VideoQualityIndexChangedEventArgs original)
        {
            // A null original leaves both properties at their defaults, with no exception.
            if (original == null)
            {
                return;
            }

            // Both values are copied by plain assignment, with no conversion or validation.
            this.NewValue = original.NewValue;
            this.Reason = original.Reason;
        }
    }
}
