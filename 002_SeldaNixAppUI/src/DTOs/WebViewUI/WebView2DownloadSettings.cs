using Newtonsoft.Json;

namespace SeldaNix.AppUI.DTOs.WebViewUI
{
    /// <summary>
    /// Where to download a web view runtime package from, and whether to install it once downloaded.
    /// </summary>
    public class WebView2DownloadSettings
    {
        /// <summary>
        /// Base address the package file name is appended to; it ends with a slash.
        /// </summary>
        [JsonProperty("baseDownloadPath")]
        public string BaseDownloadPath { get; set; }

        [JsonProperty("extractAfterDownload")]
        public bool ExtractAfterDownload { get; set; }
    }
}
