using Newtonsoft.Json;

namespace SeldaNix.AppUI.DTOs.WebViewUI
{
    /// <summary>
    /// Where the version file of the newest fixed web view runtime is published.
    /// </summary>
    public class WebView2UpdateSettings
    {
        [JsonProperty("baseDownloadPath")]
        public string BaseDownloadPath { get; set; }
    }
}
