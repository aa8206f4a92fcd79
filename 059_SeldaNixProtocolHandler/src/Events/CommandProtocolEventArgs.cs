namespace SeldaNix.ProtocolHandler.Events {
    using SeldaNix.ProtocolHandler.DTOs;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    /// Command Request Event Arguments.
    /// This event is created whenever a valid command request is received
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class CommandProtocolEventArgs : ProtocolRequestEventArgs {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommandProtocolEventArgs"/> class.
        /// </summary>
        /// <param name="context">The protocol context.</param>
        public CommandProtocolEventArgs(ProtocolContext context) : base(context) { }
    }
}
