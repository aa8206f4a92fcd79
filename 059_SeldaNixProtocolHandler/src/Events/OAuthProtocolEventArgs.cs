namespace SeldaNix.ProtocolHandler.Events {
    using SeldaNix.ProtocolHandler.DTOs;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    /// Protocol Request OAuth Event Arguments
    /// This event is created whenever a valid protocol OAuth request is received.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class OAuthProtocolEventArgs : ProtocolRequestEventArgs {
        /// <summary>
        /// Gets the OAuth type.
        /// </summary>
        public OAuthType OAuthType { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="OAuthProtocolEventArgs" /> class.
        /// </summary>
        /// <param name="context">The protocol context.</param>
        /// <param name="oAuthType">The OAuth type.</param>
        public OAuthProtocolEventArgs(ProtocolContext context, OAuthType oAuthType) : base(context) {
            // Set by FireOAuthProtocolEvent from the branch that handled the request, not parsed
            // from the context.
            this.OAuthType = oAuthType;
        }
    }
}
