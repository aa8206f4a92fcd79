using ReactNative.Bridge;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.Web.WebView2.Core;

namespace SeldaNix.AppUI.ViewManagers
{
    /// <summary>
    /// Simple web view manager to use complete webview functionality
    /// </summary>
    public class CollabboardWebViewManager : ReactWebViewComponentManager
    {
        private readonly List<string> whitelistedHosts = new List<string>
        {
            "https://board-prod.example",
            "https://board-dev.example",
            "https://board-demo.example",
            "https://board-stage.example",
            "https://board-gov-stage.example",
            "https://board-gov.example"
        };

        /// <summary>
        /// Initializes the view manager
        /// </summary>
        /// <param name="reactContext">react context</param>
        public CollabboardWebViewManager(ReactContext reactContext, bool enableWebView2Support = false) : base(reactContext, enableWebView2Support)
        {
        }

        /// <summary>
        /// returns name of the view manager
        /// </summary>
        public override string Name => nameof(CollabboardWebViewManager);

        /// <summary>
        /// Called when the webview is navigated to a new page
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments related to navigation</param>
        /// <returns>True if navigation can be performed else false</returns>
        protected override bool PerformNavigation(object sender, SeldaNix.WebView.Events.WebViewNavigationStartingEventArgs e)
        {
            // The Uri constructor throws UriFormatException for a relative or malformed address.
            var uri = new Uri(e.Uri);

            /* open whitelisted hosts in webview instead of openining in OS default browser. */
            /// launch in OS Default Browser
            if (!this.whitelistedHosts.Contains(uri.Scheme + "://" + uri.Host))
            {
                // setting cancel flag to true to cancel navigation.
                if (e.OriginalEventArgs is CoreWebView2NavigationStartingEventArgs eventArgs)
                {
                    // Only WebView2 navigations can be cancelled here; for other event sources,
                    // the false return value is all that is reported.
                    eventArgs.Cancel = true;
                }

                // Only http and https go to the shell; other schemes are not opened anywhere.
                if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                {
                    this.OpenInOSDefaultBorwser(uri.AbsoluteUri);
                }

                return false;
            }

            return true;
        }

        private void OpenInOSDefaultBorwser(string url)
        {
            ProcessStartInfo psi = new ProcessStartInfo
            {
                UseShellExecute = true,
                FileName = url
            };
            Process.Start(psi);
        }
    }
}
