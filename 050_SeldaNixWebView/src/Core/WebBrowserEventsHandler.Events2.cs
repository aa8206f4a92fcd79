/*
 * Hooks four navigation events of the control's DWebBrowserEvents2 COM interface to this handler's
 * methods: BeforeNavigate2, DocumentComplete, NavigateComplete2 and NavigateError. Each is removed
 * before it is added, so repeated subscription on the same source does not stack duplicates.
 */
using SHDocVw;
using SeldaNix.WebView.Extensions;

namespace SeldaNix.WebView.Core
{
    public partial class WebBrowserEventsHandler
    {
        #region Com interop event subscriptions
        private void SubscribeToWebBrowserEvents2()
        {
            var webEvents = WebControl.IID_DWebBrowserEvents2_Event();
            if (webEvents == null) return;

            UnsubscribeFromWebBrowserEvents2(webEvents);
            webEvents.BeforeNavigate2 += OnBeforeNavigate2;
            webEvents.DocumentComplete += OnDocumentComplete;
            webEvents.NavigateComplete2 += OnNavigateComplete2;
            webEvents.NavigateError += OnNavigateError;
        }

        /// <summary>
        /// Removing a handler that was never added does nothing, so this is also safe to call
        /// before any subscription.
        /// </summary>
        private void UnsubscribeFromWebBrowserEvents2(DWebBrowserEvents2_Event webEvents)
        {
            if (webEvents == null) return;

            webEvents.BeforeNavigate2 -= OnBeforeNavigate2;
            webEvents.DocumentComplete -= OnDocumentComplete;
            webEvents.NavigateComplete2 -= OnNavigateComplete2;
            webEvents.NavigateError -= OnNavigateError;
        }
        #endregion
    }
}
