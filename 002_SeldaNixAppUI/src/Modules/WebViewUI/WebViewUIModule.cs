using SeldaNix.AppUI.DTOs.WebViewUI;
using System;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using SeldaNix.AppUI.Managers.WebViewUI;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.ReactExtensions.Abstract;
using SeldaNix.ReactExtensions;
using SeldaNix.AppUI.Events.WebViewUI;

namespace SeldaNix.AppUI.Modules.WebViewUI
{
    /// <summary>
    /// Native WebViewUI react module
    /// </summary>
    public sealed class WebViewUIModule : ReactNativeModuleEx
    {
        private WebViewUIManager WebViewUIManager { get; }
        private readonly ILogger logger = new LazyLogger<WebViewUIModule>();

        #region Class Constructors

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="reactContext"><see cref="ReactContext"/> argument describes the context with which the module is associated</param>
        public WebViewUIModule(ReactContext reactContext)
            : base(reactContext)
        {
            // The manager is created eagerly, and its events are hooked for the module's whole
            // life. DestroyWebViewUIManager must detach the same five handlers.
            WebViewUIManager = new WebViewUIManager();
            WebViewUIManager.ProgressChanged += OnProgressChanged;
            WebViewUIManager.DownloadComplete += OnDownloadComplete;
            WebViewUIManager.ExtractionComplete += OnExtractionComplete;
            WebViewUIManager.DownloadFailed += OnDownloadFailed;
            WebViewUIManager.ExtractionFailed += OnExtractionFailed;
        }
        #endregion

        #region Module Method Overrides

        /// <summary>
        /// Method to get the web view runtime information
        /// </summary>
        /// <param name="promise"><see cref="IPromise"/> is the promise to resolve</param>
        [ReactMethod]
        public void getWebViewRuntimeDetails(IPromise promise)
        {
            ReactModuleError error = null;
            try
            {
                if (WebViewUIManager == null)
                {
                    logger.Error("Failed to call Get Web View Runtime Details - No WebViewUI Manager");
                    // This return leaves the promise neither resolved nor rejected, because error
                    // stays null on this path. A null runtime-details result or an exception rejects.
                    return;
                }

                var webViewRuntimeDetails = WebViewUIManager.GetWebViewRuntimeDetails();
                if (webViewRuntimeDetails != null)
                {
                    promise.Resolve(JObject.FromObject(webViewRuntimeDetails));
                }
                else
                {
                    error = new ReactModuleError(ReactModuleError.ReactModuleCode.GET_WEBVIEW_RUNTIME_INFO_FAILED, "Failed to Get Web View Runtime Details");
                }
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Failed to call get web view runtime details - {0}", ex));
                error = new ReactModuleError(ReactModuleError.ReactModuleCode.GET_WEBVIEW_RUNTIME_INFO_FAILED, "Failed to Get Web View Runtime Details");
            }
            finally
            {
                if (error != null)
                {
                    error.RejectPromise(promise);
                }
            }
        }

        /// <summary>
        /// Method to initiate webview donwload and extraction
        /// </summary>
        /// <param name="settings"><see cref="WebView2DownloadSettings"/> the webView download setting</param>
        /// <param name="promise"><see cref="IPromise"/> is the promise to resolve</param>
        [ReactMethod]
        public void downloadAndExtractWebView2(WebView2DownloadSettings settings, IPromise promise)
        {
            ReactModuleError error = null;
            try
            {
                if (WebViewUIManager == null)
                {
                    logger.Error("Failed to call DownloadAndExtractWebView2 method - No WebViewUI Manager");
                    return;
                }

                // The promise is never resolved by this method, so script code gets completion or
                // failure through the Downloaded, Extracted, DownloadFailed and ExtractionFailed
                // events; it is rejected only if starting the download throws.
                WebViewUIManager.DownloadAndExtractWebView2(settings);
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Failed to call the DownloadAndExtractWebView2 method - {0}", ex));
                promise.Reject(ex);
            }
            finally
            {
                if (error != null)
                {
                    error.RejectPromise(promise);
                }
            }
        }

        /// <summary>
        /// Method to initiate evergreen webview donwload and extraction
        /// </summary>
        /// <param name="settings"><see cref="WebView2DownloadSettings"/> the webView download setting</param>
        /// <param name="promise"><see cref="IPromise"/> is the promise to resolve</param>
        [ReactMethod]
        public void downloadAndExtractEvergreenWebView2(WebView2DownloadSettings settings, IPromise promise)
        {
            ReactModuleError error = null;
            try
            {
                if (WebViewUIManager == null)
                {
                    logger.Error("Failed to call DownloadAndExtractEvergreenWebView2 method - No WebViewUI Manager");
                    return;
                }

                WebViewUIManager.DownloadAndExtractEvergreenWebView2(settings);
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Failed to call the DownloadAndExtractEvergreenWebView2 method - {0}", ex));
                promise.Reject(ex);
            }
            finally
            {
                if (error != null)
                {
                    error.RejectPromise(promise);
                }
            }
        }

        /// <summary>
        /// Method to determine if a fixed Webview2 runtime can be updated
        /// </summary>
        /// <param name="settings"><see cref="WebView2UpdateSettings"/> the webView update setting</param>
        /// <param name="promise"><see cref="IPromise"/> is the promise to resolve</param>
        [ReactMethod]
        public async void canUpdateFixedWebView2Runtime(WebView2UpdateSettings settings, IPromise promise)
        {
            ReactModuleError error = null;
            try
            {
                if (WebViewUIManager == null)
                {
                    logger.Error("Failed to call CanUpdateFixedWebView2Runtime method - No WebViewUI Manager");
                    return;
                }

                // Without ConfigureAwait(false), the rest of this method resumes on the captured
                // context, if there is one. An exception here is logged and rejects the promise.
                var result = await WebViewUIManager.CanUpdateFixedWebView2Runtime(settings);
                promise.Resolve(result);
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Failed to call the CanUpdateFixedWebView2Runtime method - {0}", ex));
                promise.Reject(ex);
            }
            finally
            {
                if (error != null)
                {
                    error.RejectPromise(promise);
                }
            }
        }
        #endregion

        #region Event Handling
        private void OnExtractionComplete(object sender, EventArgs e)
        {
            // The raw EventArgs is passed as the event payload, so script code receives whatever
            // serializing that object yields.
            new WebViewUIEvent(WebViewUIEventType.Extracted).Dispatch(Context, e);
        }

        private void OnDownloadComplete(object sender, EventArgs e)
        {
            new WebViewUIEvent(WebViewUIEventType.Downloaded).Dispatch(Context, e);
        }

        private void OnProgressChanged(object sender, Webview2DownloadProgressEventArgs e)
        {
            new WebViewUIEvent(WebViewUIEventType.ProgressChanged).Dispatch(Context, e);
        }

        private void OnDownloadFailed(object sender, EventArgs e)
        {
            new WebViewUIEvent(WebViewUIEventType.DownloadFailed).Dispatch(Context, e);
        }

        private void OnExtractionFailed(object sender, EventArgs e)
        {
            new WebViewUIEvent(WebViewUIEventType.ExtractionFailed).Dispatch(Context, e);
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Name exposed to ReactNative
        /// </summary>
        public override string Name
        {
            get
            {
                // Script code looks the module up by this exact string, so changing it breaks
                // calls from the script side.
                return "WebViewUINativeComponent";
            }
        }

        /// <summary>
        /// Called when the react native module resumes
        /// </summary>
        public override void OnResume()
        {
            logger.Trace("Resuming module...");
            base.OnResume();
        }


        /// <summary>
        /// Called when the react module suspends
        /// </summary>
        public override void OnSuspend()
        {
            logger.Trace("Suspending module...");
            base.OnSuspend();
        }


        /// <summary>
        /// Called when the react native module is destroyed
        /// </summary>
        protected override void DestroyModule()
        {
            logger.Info("Destroying module...");
            DestroyWebViewUIManager();
            base.DestroyModule();
        }
        #endregion

        #region Clean up Methods 

        /// <summary>
        /// Unsubscribe from events
        /// </summary>
        private void DestroyWebViewUIManager()
        {
            if (WebViewUIManager == null)
            {
                return;
            }

            // Returning on an already-disposed manager makes teardown safe to run more than once.
            if (WebViewUIManager.IsDisposed)
            {
                return;
            }

            WebViewUIManager.ProgressChanged -= OnProgressChanged;
            WebViewUIManager.DownloadComplete -= OnDownloadComplete;
            WebViewUIManager.ExtractionComplete -= OnExtractionComplete;
            WebViewUIManager.DownloadFailed -= OnDownloadFailed;
            WebViewUIManager.ExtractionFailed -= OnExtractionFailed;

            WebViewUIManager.Dispose();
        }
        #endregion
    }
}
