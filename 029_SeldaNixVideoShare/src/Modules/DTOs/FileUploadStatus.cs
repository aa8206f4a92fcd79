namespace SeldaNix.VideoShare.Modules.DTOs
{
    /// <summary>
    /// The file upload status to be returned to JS
    /// </summary>
    public enum FileUploadStatus
    {
        /// <summary>
        /// Initially when the file upload has not started yet
        /// </summary>
        Inactive,

        /// <summary>
        /// After OPTIONS request is made to the underlying host
        /// </summary>
        Handshake,

        /// <summary>
        /// Once the OPTIONS response is successful and the upload is initiated.
        /// PUT requests are followed along with X-File-Checkpoints header ensuring SPO verifies uploaded bits
        /// </summary>
        Uploading,

        /// <summary>
        /// Once the uploaded bytes reaches the total file bytes, it doesnt necessarily
        /// mean that the uploaded file verification is complete. A POST request is made 
        /// to ensure all the uploaded bytes is verified by SPO.
        /// </summary>
        Verification,
    }
}
