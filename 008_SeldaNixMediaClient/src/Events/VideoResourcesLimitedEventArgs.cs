namespace SeldaNix.MediaClient.Events
{
    using SeldaNix.MediaClient.DTOs;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    /// Holds arguments of video resources limited event.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoResourcesLimitedEventArgs : EventArgs
    {
        /// <summary>
        /// Reason for limited video resources.
        /// </summary>
        public VideoResourcesLimitedReason LimitReason { get; set; }

        /// <summary>
        /// Initializes a new instance of the VideoResourcesLimitedEventArgs class.
        /// </summary>
        public VideoResourcesLimitedEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the VideoResourcesLimitedEventArgs class.
        /// </summary>
        /// <param name="reason">Reason for limited video resources</param>
        public VideoResourcesLimitedEventArgs(VideoResourcesLimitedReason reason)
        {
            // LimitReason has a public setter, so this value can be replaced after construction.
            // The parameterless constructor lets Json.NET populate the setter instead.
            this.LimitReason = reason;
        }

        /// <summary>
        /// Initializes a new instance of the VideoResourcesLimitedEventArgs class.
        /// </summary>
        /// <param name="original">Copy constructor argument</param>
        public VideoResourcesLimitedEventArgs(VideoResourcesLimitedEventArgs original)
        {
            // A null original leaves LimitReason at the enum default of zero.
            if (original == null)
            {
                return;
            }

            this.LimitReason = original.LimitReason;
        }
    }
}
