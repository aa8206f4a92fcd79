namespace SeldaNix.ProtocolHandler.DTOs {
    /// <summary>
    /// The protocol validation error.
    /// </summary>
    public enum ProtocolValidationError {
        None,
        Exception,
        InvalidScheme,
        UnexpectedProtocol,
        Malformed,
        NotSupported,
        /// <summary>
        /// Logged by the manager when the security context fails, apart from the request's own
        /// ValidationError.
        /// </summary>
        AuthenticationFailed
    }
}
