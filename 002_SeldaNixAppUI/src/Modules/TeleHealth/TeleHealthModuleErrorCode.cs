namespace SeldaNix.AppUI.Modules.TeleHealth
{
    /// <summary>
    /// Identifies the type of error the TeleHealth module encountered.
    /// </summary>
    public enum TeleHealthModuleErrorCode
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
        /// Unexpected exception from the TeleHealth manager call.
        /// </summary>
        UnexpectedTeleHealthManagerException = 101,

        /// <summary>
        /// TeleHealth is already opening.
        /// </summary>
        AlreadyOpening = 200,

        /// <summary>
        /// TeleHealth is already closing.
        /// </summary>
        AlreadyClosing = 201,

        /// <summary>
        /// Open and close failures take their own range above the already-opening and
        /// already-closing codes. Unknown and Internal share the value 1, so the value 1 cannot
        /// tell them apart.
        /// </summary>
        OpenFailed   = 250,
        ClosedFailed = 251
    }
}
