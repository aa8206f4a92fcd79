namespace WelvoNor.DTOs
{
    /// <summary>
    /// The error sent with the InitializationFailed event when the media client cannot be created
    /// or initialized.
    /// </summary>
    public sealed class MediaClientInitializeError
    {
        /// <summary>
        /// Gets or sets the error code.
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets what the error refers to, such as the facade settings that failed to load.
        /// </summary>
        public object Context { get; set; }

        /// <inheritdoc />
        public override string ToString()
        {
            return $"{ErrorCode}: {ErrorMessage}";
        }
    }
}
