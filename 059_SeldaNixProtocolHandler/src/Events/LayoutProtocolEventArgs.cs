namespace SeldaNix.ProtocolHandler.Events {
    using SeldaNix.ProtocolHandler.DTOs;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    /// Layout Request Event Arguments.
    /// This event is created whenever a valid layout request is received
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class LayoutProtocolEventArgs : ProtocolRequestEventArgs {
        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutProtocolEventArgs"/> class.
        /// </summary>
        /// <param name="context">The protocol context.</param>
        public LayoutProtocolEventArgs(ProtocolContext context) : base(context) { }
    }
}
