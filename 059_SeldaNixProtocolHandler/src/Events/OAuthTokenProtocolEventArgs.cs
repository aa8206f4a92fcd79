namespace SeldaNix.ProtocolHandler.Events {
    using SeldaNix.ProtocolHandler.DTOs;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    /// Represents a OAuth token request event.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class OAuthTokenProtocolEventArgs : ProtocolRequestEventArgs {
        /// <summary>
        /// Gets the OAuth type.
        /// </summary>
        public OAuthType OAuthType { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="OAuthTokenProtocolEventArgs" /> class.
        /// </summary>
        /// <param name="context">The protocol context.</param>
        /// <param name="oAuthType">The OAuth type.</param>
        public OAuthTokenProtocolEventArgs(ProtocolContext context, OAuthType oAuthType) : base(context) {
            // Stores the provider kind that the shared context carries no field for.
            this.OAuthType = oAuthType;
        }
    }
}
