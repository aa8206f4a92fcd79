namespace SeldaNix.AppUI.Modules.WebViewUI
{
    /// <summary>
    /// Identifies the type of error the web view module encountered.
    /// </summary>
    public enum WebViewModuleErrorCode
    {
        /// <summary>
        /// There is no error.
        /// </summary>
        None = 0,

        /// <summary>
        /// Unknown error.
        /// </summary>
        Unknown = 1,

        /// <summary>
        /// The base value for uncategorized error codes.
        /// </summary>
        Internal = 1,

        /// <summary>
        /// Invalid user input.
        /// </summary>
        InvalidInput = 50,

        /// <summary>
        /// Failed to get web view runtime details.
        /// </summary>
        FailedToGetWebViewRuntimeDetails = 201,
    }
}
