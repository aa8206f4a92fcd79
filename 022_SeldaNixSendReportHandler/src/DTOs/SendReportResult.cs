namespace SeldaNix.SendReportHandler.DTOs
{
    /// <summary>
    /// Explicit int base so the values can be stored or passed as numbers; their order fixes them
    /// at 0, 1 and 2.
    /// </summary>
    public enum SendReportResult : int
    {
        /// <summary>
        /// The send report operation succeeded!
        /// </summary>
        Success,

        /// <summary>
        /// The send report operation failed! The failure might have been caused by a connectivity issue, etc.
        /// </summary>
        Failed,

        /// <summary>
        /// The send report operation was cancelled!
        /// </summary>
        Cancelled
    }
}
