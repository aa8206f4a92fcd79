/*
 * Finds a usable WebView2 runtime and reports whether one exists, its version, and whether it is a
 * fixed runtime. Build first asks the WebView2 loader for an installed runtime's version; only if
 * that yields nothing does it look for msedgewebview2.exe in a WebView2Runtime folder under the
 * local application data folder. An empty or null version means not installed.
 */
using System;
using System.Diagnostics;
using System.IO;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using Microsoft.Web.WebView2.Core;

namespace SeldaNix.ApplicationCore.Utilities
{
    public class WebViewRuntimeDetailsBuilder
    {

        private const string WebView2RuntimePath = "WebView2Runtime";
        private const string MsedgeWebview2 = "msedgewebview2.exe";

        private static readonly ILogger Logger = new LazyLogger(nameof(WebViewRuntimeDetailsBuilder));

        public WebViewRuntimeDetails Build()
        {
            var webView2RuntimeDetails = new WebViewRuntimeDetails();

            var version = GetWebViewRuntimeVersion();

            webView2RuntimeDetails.IsInstalled = !string.IsNullOrEmpty(version);
            webView2RuntimeDetails.Version = version;

            // When both runtimes exist, the installed one wins, so IsFixedRuntime is never set
            // true in that case.
            if (!webView2RuntimeDetails.IsInstalled)
            {
                version = GetFixedWebViewRuntimeVersion();

                webView2RuntimeDetails.IsInstalled = !string.IsNullOrEmpty(version);
                webView2RuntimeDetails.Version = version;
                webView2RuntimeDetails.IsFixedRuntime = !string.IsNullOrEmpty(version);

                if (webView2RuntimeDetails.IsFixedRuntime)
                {
                    webView2RuntimeDetails.FixedWebViewRuntimePath = GetFixedWebViewRuntimePath();
                }
            }

            return webView2RuntimeDetails;
        }

        private static string GetWebViewRuntimeVersion()
        {
            var version = string.Empty;

            try
            {
                // Passing null gives no browser folder, so the loader searches installed runtimes
                // only.
                version = CoreWebView2Environment.GetAvailableBrowserVersionString(null);
            }
            catch (Exception e)
            {
                // Any failure is logged and the version stays empty, so Build falls back to the
                // fixed-runtime folder.
                Logger.Error($"Failed to get GetAvailableVersionString {e}");
            }

            if (!string.IsNullOrEmpty(version))
            {
                return version;
            }

            return string.Empty;
        }

        private string GetFixedWebViewRuntimeVersion()
        {
            // For example, LocalApplicationData\WebView2Runtime\msedgewebview2.exe.
            var filePath = Path.Combine(GetFixedWebViewRuntimePath(), MsedgeWebview2);

            // check WebView2Runtime folder for the MSEdgeWebView2.exe
            // if found get file version on windows
            if (File.Exists(filePath))
            {
                // FileVersion can be null, and Build treats that the same as empty.
                return FileVersionInfo.GetVersionInfo(filePath).FileVersion;
            }

            return string.Empty;
        }

        private string GetFixedWebViewRuntimePath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), WebView2RuntimePath);
        }
    }
}
