using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// This is an important message for informing a web client to handle it.
    /// For example, Mac logout.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaEvent
    {
        /// <summary>
        /// The event message sent from the native client to web client.
        /// </summary>
        public string Message { get; set; } = string.Empty;


        /// <summary>
        /// The data, related with the event message
        /// </summary>
        public string Data { get; set; }


        /// <summary>
        /// Creates an instance of <see cref="MediaEvent"/>
        /// </summary>
        public MediaEvent()
        {

        }


        /// <summary>
        /// Create an instance of <see cref="MediaEvent"/> with <c>message</c>
        /// </summary>
        /// <param name="message">The message that will be send to web client.</param>
        public MediaEvent(string message)
        {
            // Unlike the property initializer, a null message is stored as null here.
            this.Message = message;
        }


        /// <summary>
        /// Creates an instance of <see cref="MediaEvent"/> with <c>message</c> and <c>data</c>
        /// </summary>
        /// <param name="message">The message that will be send to web client.</param>
        /// <param name="data">The event data.</param>
        public MediaEvent(string message, string data)
        {
            // Data is stored as given and may be null; only the no-argument constructor guarantees
            // Message starts as an empty string.
            this.Message = message;
            this.Data = data;
        }
    }
}
