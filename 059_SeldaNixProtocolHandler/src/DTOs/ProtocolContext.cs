namespace SeldaNix.ProtocolHandler.DTOs {
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    /// Contents for a protocol request.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProtocolContext {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolContext"/> class.
        /// </summary>
        public ProtocolContext()
            :this(string.Empty, false) {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolContext"/> class.
        /// </summary>
        /// <param name="contents">The contents of the protocol request.</param>
        public ProtocolContext(string contents)
            :this(contents, false) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolContext"/> class.
        /// </summary>
        /// <param name="contents">The contents of the protocol request.</param>
        /// <param name="authenticated">The authenticated status of the protocol request.</param>
        public ProtocolContext(string contents, bool authenticated) {
            // Null contents become an empty string, so Contents is never null from this
            // constructor.
            this.Contents = contents ?? string.Empty;
            this.Authenticated = authenticated;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolContext"/> class.
        /// </summary>
        /// <param name="original">The protocol context to be copied.</param>
        public ProtocolContext(ProtocolContext original) {
            // Copying from null leaves Contents null and Authenticated false, unlike the other
            // constructors, which never leave Contents null.
            if (original == null) {
                return;
            }

            // Contents and Authenticated are get-only, so a copy cannot be changed by whoever
            // receives it.
            this.Contents = original.Contents ?? string.Empty;
            this.Authenticated = original.Authenticated;
        }

        /// <summary>
        /// Gets the contents of the protocol request.
        /// </summary>
        public string Contents { get; }

        /// <summary>
        /// Gets the authenticated status of the protocol request.
        /// </summary>
        public bool Authenticated { get; }
    }
}
