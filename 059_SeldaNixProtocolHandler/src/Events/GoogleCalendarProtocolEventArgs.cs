namespace SeldaNix.ProtocolHandler.Events {
    using SeldaNix.ProtocolHandler.DTOs;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    /// Represents a Google Calendar request event.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class GoogleCalendarProtocolEventArgs : ProtocolRequestEventArgs {
        /// <summary>
        /// Initializes a new instance of the <see cref="GoogleCalendarProtocolEventArgs" /> class.
        /// </summary>
        /// <param name="context">The protocol context.</param>
        public GoogleCalendarProtocolEventArgs(ProtocolContext context) : base(context) { }
    }
}
