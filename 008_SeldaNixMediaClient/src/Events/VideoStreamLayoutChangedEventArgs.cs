namespace SeldaNix.MediaClient.Events
{
    using SeldaNix.MediaClient.DTOs;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    /// Holds arguments of video stream layout changed event.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoStreamLayoutChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Video stream layout settings.
        /// </summary>
        public VideoStreamLayoutSettings Settings { get; }

        /// <summary>
        /// Initializes a new instance of the VideoStreamLayoutChangedEventArgs class.
        /// </summary>
        /// <param name="settings">Video stream layout settings</param>
        [JsonConstructor]
        public VideoStreamLayoutChangedEventArgs(VideoStreamLayoutSettings settings)
        {
            // The settings reference is stored without copying, so changes the caller makes later
            // are visible through this event.
            this.Settings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the VideoStreamLayoutChangedEventArgs class.
        /// </summary>
        /// <param name="original">Copy constructor argument</param>
        public VideoStreamLayoutChangedEventArgs(VideoStreamLayoutChangedEventArgs original) 
        {
            // A null original leaves Settings null.
            if (original == null)
            {
                return;
            }

            // Unlike the main constructor, copying deep-copies the settings, and a null Settings
            // stays null.
            this.Settings = original.Settings?.DeepCopy();
        }
    }
}
