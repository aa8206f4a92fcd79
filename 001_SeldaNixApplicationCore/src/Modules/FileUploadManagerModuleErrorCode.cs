namespace SeldaNix.ApplicationCore.Modules
{
    /// <summary>
    /// Specifies error codes related to the File Upload Manager module.
    /// </summary>
    public enum FileUploadManagerModuleErrorCode
    {
        /// <summary>
        /// No error codes.
        /// </summary>
        None = 0,

        /// <summary>
        /// The file not found.
        /// </summary>
        FileNotFound = 1,

        /// <summary>
        /// The size limit reached.
        /// </summary>
        SizeLimitReached = 2,

        /// <summary>
        /// The unable to upload.
        /// </summary>
        UnableToUpload = 3
    }
}
