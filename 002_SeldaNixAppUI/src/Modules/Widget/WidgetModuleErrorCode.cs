namespace SeldaNix.AppUI.Modules.Widget
{
    /// <summary>
    /// Identifies the type of error the widget module encountered.
    /// </summary>
    public enum WidgetModuleErrorCode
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
        /// Unexpected exception.
        /// </summary>
        UnexpectedException = 100,

        /// <summary>
        /// Unexpected exception from the widget manager call.
        /// </summary>
        UnexpectedWidgetManagerException = 101,

        /// <summary>
        /// Media stack is not initialized
        /// </summary>
        MediaNotInitialized = 150,

        /// <summary>
        /// Widget is already opening.
        /// </summary>
        AlreadyOpening = 200,

        /// <summary>
        /// Widget is already closing.
        /// </summary>
        AlreadyClosing = 201,

        /// <summary>
        /// Open and close failures take their own range above the already-opening and
        /// already-closing codes. Unknown and Internal share the value 1, so a switch cannot have
        /// cases for both.
        /// </summary>
        OpenFailed = 250,
        ClosedFailed = 251
    }
}
