namespace SeldaNix.ProtocolHandler.DTOs {
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// OAuth type of the request.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum OAuthType {
        /// <summary>
        /// Default value, and the value the OAuth switches reject as unknown.
        /// </summary>
        None,
        Sso,
        Google,
        O365,
		/// <summary>
		/// Serialized by name in camel case, such as "o365".
		/// </summary>
		Slack
    }
}
