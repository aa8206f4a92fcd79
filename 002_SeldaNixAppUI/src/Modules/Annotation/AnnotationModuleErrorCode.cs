namespace SeldaNix.AppUI.Modules.Annotation
{
    /// <summary>
    /// Identifies the type of error the annotation module encountered.
    /// </summary>
    public enum AnnotationModuleErrorCode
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
        /// Unexpected exception from the annotation manager call.
        /// </summary>
        UnexpectedAnnotationManagerException = 101,

        /// <summary>
        /// Annotation is already opening.
        /// </summary>
        AlreadyOpening = 200,

        /// <summary>
        /// Annotation is already closing.
        /// </summary>
        AlreadyClosing = 201,

        /// <summary>
        /// Open and close failures take their own range above the already-opening and
        /// already-closing codes. Unknown and Internal share the value 1, so parsing or printing 1
        /// may give either name.
        /// </summary>
        OpenFailed   = 250,
        ClosedFailed = 251
    }
}
