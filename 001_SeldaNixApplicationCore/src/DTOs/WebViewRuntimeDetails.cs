using System;
using Newtonsoft.Json;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// WebView2 runtime status. Version defaults to an empty string, while FixedWebViewRuntimePath
    /// stays null unless it is set.
    /// </summary>
    [Serializable]
    public sealed class WebViewRuntimeDetails
    {
        /// <summary>
        /// Gets or sets a boolean indicating whether the WebView2 Runtime is installed
        /// </summary>
        [JsonProperty(PropertyName = "isInstalled")]
        public bool IsInstalled { get; set; }

        ///<summary>
        /// Gets or sets a boolean indicating whether the WebView2 Runtime is fixed
        /// </summary>
        [JsonProperty(PropertyName = "isFixedRuntime")]
        public bool IsFixedRuntime { get; set; }

        /// <summary>
        /// Gets or sets the version of the WebView2 Runtime
        /// </summary> 
        [JsonProperty(PropertyName = "version")]
        public string Version { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the path of the fixed WebView2 Runtime.
        /// </summary> 
        [JsonProperty(PropertyName = "fixedWebViewRuntimePath")]
        public string FixedWebViewRuntimePath { get; set; }

    }
}
