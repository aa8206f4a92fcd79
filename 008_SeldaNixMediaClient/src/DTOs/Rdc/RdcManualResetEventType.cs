namespace SeldaNix.MediaClient.DTOs.Rdc
{
    /// <summary>
    /// Types of manual reset events. Manual reset event handle will be signaled 
    /// when one of the event types has happened. 
    /// </summary>
    public enum RdcManualResetEventType
    {
        /// <summary>
        /// Event type which indicates MediaClient.Rdc.Manager is disposed.
        /// </summary>
        ManagerDisposed,

        /// <summary>
        /// Event type which indicats session is in active state.
        /// </summary>
        SessionActive,

        /// <summary>
        /// Event type which indicates an RDC request has arrived.
        /// </summary>
        RequestArrived
    }
}
