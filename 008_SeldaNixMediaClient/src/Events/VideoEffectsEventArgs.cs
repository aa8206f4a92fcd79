namespace SeldaNix.MediaClient.Events
{
    using SeldaNix.MediaClient.DTOs;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    /// Holds arguments of show video effects event.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoEffectsEventArgs : EventArgs
    {
        /// <summary>
        /// Video effects event type.
        /// </summary>
        public VideoEffectsEvent EventType { get; }

        /// <summary>
        /// Initializes a new instance of the VideoEffectsEventArgs class.
        /// </summary>
        /// <param name="eventType">Video effects event type</param>
        [JsonConstructor]
        public VideoEffectsEventArgs(VideoEffectsEvent eventType)
        {
            // The only writer besides the copy constructor. Json.NET binds the "eventType" JSON
            // value to this parameter.
            this.EventType = eventType;
        }

        /// <summary>
        /// Initializes a new instance of the VideoEffectsEventArgs class.
        /// </summary>
        /// <param name="original">Copy constructor argument</param>
        public VideoEffectsEventArgs(VideoEffectsEventArgs original)
        {
            // A null original leaves EventType at the enum default of zero.
            if (original == null)
            {
                return;
            }

            this.EventType = original.EventType;
        }
    }
}
