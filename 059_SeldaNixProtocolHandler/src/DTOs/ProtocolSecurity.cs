namespace SeldaNix.ProtocolHandler.DTOs {
    /// <summary>
    /// Securtiy level of the request.
    /// </summary>
    public enum ProtocolSecurity {
        None,
        Optional,
        /// <summary>
        /// Required forces the security context check even when the request carries none.
        /// </summary>
        Required
    }
}
