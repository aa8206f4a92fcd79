namespace SeldaNix.MediaClient.DTOs.Rdc
{
    /// <summary>
    /// Indicates the state for all collaboration session
    /// </summary>
    public enum RdcSessionState
    {
        /// <summary>
        /// Control session is being initialized.
        /// </summary>
        Initializing,

        /// <summary>
        /// Control session is being deinitialized.
        /// </summary>
        Deinitializing,

        /// <summary>
        /// Control session is deinitialized.
        /// </summary>
        Deinitialized,

        /// <summary>
        /// Control session is requested.
        /// </summary>
        Requested,

        /// <summary>
        /// Control session is active.
        /// </summary>
        SessionActive,

        /// <summary>
        /// Control session release is requested but not confirmed yet.
        /// </summary>
        Releasing,

        /// <summary>
        /// Control event is idle and ready to service control requests.
        /// </summary>
        Idle
    }
}
