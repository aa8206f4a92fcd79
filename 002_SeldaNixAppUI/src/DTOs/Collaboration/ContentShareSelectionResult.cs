namespace SeldaNix.AppUI.DTOs.Collaboration
{
    /// <summary>
    /// Only Selected carries a chosen item. Every other non-None value ends the selection without
    /// one, and each value names why.
    /// </summary>
    public enum ContentShareSelectionResult
    {
        /// <summary>
        /// The result is unknown
        /// </summary>
        None,
        /// <summary>
        /// An item was selected
        /// </summary>
        Selected,
        /// <summary>
        /// The operation was canceled by the user
        /// </summary>
        UserCanceled,
        /// <summary>
        /// The operation was aborted due to required user action
        /// </summary>
        Aborted,
        /// <summary>
        /// The operation timed out
        /// </summary>
        Timeout,
        /// <summary>
        /// The operation failed with an exception
        /// </summary>
        Exception
    }
}
