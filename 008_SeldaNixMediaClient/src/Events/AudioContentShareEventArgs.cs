namespace SeldaNix.MediaClient.Events
{
    using SeldaNix.MediaClient.DTOs;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    ///  Holds arguments of audio content share event.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class AudioContentShareEventArgs : EventArgs
    {
        /// <summary>
        /// Audio content share event type.
        /// </summary>
        public AudioContentShareEventType EventType { get; set; }

        /// <summary>
        /// Error that caused the event if any.
        /// </summary>
        public AudioContentShareErrorType ErrorCode { get; set; }

        /// <summary>
        /// Initializes a new instance of the AudioContentShareEventArgs class.
        /// </summary>
        public AudioContentShareEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the AudioContentShareEventArgs class.
        /// </summary>
        /// <param name="original">Copy constructor argument</param>
        public AudioContentShareEventArgs(AudioContentShareEventArgs original)
        {
            // A null original leaves EventType and ErrorCode at the enum default of zero.
            // ErrorCode holds a value even when no error occurred.
            if (original == null)
            {
                return;
            }

            // Both enums are value types, so plain assignment fully separates the copy from the
            // original.
            this.EventType = original.EventType;
            this.ErrorCode = original.ErrorCode;
        }
    }
}
