namespace SeldaNix.ProtocolHandler.Events {
    using SeldaNix.ProtocolHandler.DTOs;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    /// Protocol Request Event Arguements.
    /// This basic event is created whenever a valid protocol request is received
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProtocolRequestEventArgs : EventArgs {
        /// <summary>
        /// The protocol context.
        /// </summary>
        public ProtocolContext Context { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolRequestEventArgs"/> class.
        /// </summary>
        public ProtocolRequestEventArgs() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolRequestEventArgs"/> class.
        /// </summary>
        /// <param name="context">The protocol context.</param>
        public ProtocolRequestEventArgs(ProtocolContext context) {
            // A null context becomes an empty, unauthenticated one, so Context is never null after
            // this constructor; the parameterless one leaves it null.
            this.Context = context ?? new ProtocolContext();
        }
    }
}
