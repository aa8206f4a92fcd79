namespace SeldaNix.WebSocket.Client.WSShImpl.AuthenticationStrategy
{
    /// <summary>
    /// The outcome of one authentication strategy against the proxy.
    /// </summary>
    enum AuthenticationStatus
    {
        /// <summary>
        /// The proxy accepted the credentials; the connection can be used.
        /// </summary>
        Succsess,

        /// <summary>
        /// This strategy failed; the next one may be tried.
        /// </summary>
        FailedTryNext,

        /// <summary>
        /// The proxy's answer could not be read; the connection should be reset before trying again.
        /// </summary>
        FailedReset,
    }
}
