namespace SeldaNix.AppUI.Events.WebViewUI
{
    /// <summary>
    /// Identifies a web view UI event.
    /// </summary>
    public enum WebViewUIEventType
    {
        /// <summary>
        /// The download progress has changed.
        /// </summary>
        ProgressChanged,

        /// <summary>
        /// The web view runtime has been downloaded.
        /// </summary>
        Downloaded,

        /// <summary>
        /// The web view runtime has been extracted.
        /// </summary>
        Extracted,

        /// <summary>
        /// The web view runtime download failed.
        /// </summary>
        DownloadFailed,

        /// <summary>
        /// A web view runtime failed to extract.
        /// </summary>
        ExtractionFailed,
    }
}
