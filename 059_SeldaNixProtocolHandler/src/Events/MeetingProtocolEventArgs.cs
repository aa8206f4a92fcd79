namespace SeldaNix.ProtocolHandler.Events {
    using SeldaNix.ProtocolHandler.DTOs;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    /// Meeting Request Event Arguments.
    /// This event is created whenever a valid meeting request is received
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class MeetingProtocolEventArgs : ProtocolRequestEventArgs {
        /// <summary>
        /// Initializes a new instance of the <see cref="MeetingProtocolEventArgs"/> class.
        /// </summary>
        /// <param name="context">The protocol context.</param>
        public MeetingProtocolEventArgs(ProtocolContext context) : base(context) { }
    }
}
