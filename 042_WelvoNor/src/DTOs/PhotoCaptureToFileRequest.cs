namespace WelvoNor.DTOs
{
    using SeldaNix.MediaClient.DTOs;

    /// <summary>
    /// The script's request to capture a camera photo to a file.
    /// </summary>
    public sealed class PhotoCaptureToFileRequest
    {
        /// <summary>
        /// Gets or sets how the photo is captured.
        /// </summary>
        public PhotoCaptureSettings PhotoCaptureSettings { get; set; }

        /// <summary>
        /// Gets or sets where and how the photo is saved.
        /// </summary>
        public SaveFileSettings SaveFileSettings { get; set; }
    }
}
