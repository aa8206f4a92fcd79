using System;
using Newtonsoft.Json;

namespace SeldaNix.AppUI.Events.WebViewUI
{
    /// <summary>
    /// Progress of a web view runtime download, in percent.
    /// </summary>
    public class Webview2DownloadProgressEventArgs : EventArgs
    {
        public Webview2DownloadProgressEventArgs(int progressPercentage)
        {
            ProgressPercentage = progressPercentage;
        }

        [JsonProperty("progressPercentage")]
        public int ProgressPercentage { get; }
    }
}
