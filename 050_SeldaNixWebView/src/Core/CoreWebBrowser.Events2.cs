/*
 * Attaches OnNewWindow3 to the NewWindow3 event of the control's DWebBrowserEvents2 COM events. It
 * removes the handler first, so repeating the call on the same source leaves a single handler.
 */
using SHDocVw;
using SeldaNix.WebView.Extensions;

namespace SeldaNix.WebView.Core
{
    internal partial class CoreWebBrowser
    {
        #region Com interop event subscriptions
        private void SubscribeToWebBrowserEvents2()
        {
            var webEvents = WebControl.IID_DWebBrowserEvents2_Event();
            // No event interface obtained means nothing is subscribed.
            if (webEvents == null) return;

            UnsubscribeFromWebBrowserEvents2(webEvents);
            webEvents.NewWindow3 += OnNewWindow3;
        }

        private void UnsubscribeFromWebBrowserEvents2(DWebBrowserEvents2_Event webEvents)
        {
            if (webEvents == null) return;

            webEvents.NewWindow3 -= OnNewWindow3;
        }
        #endregion
    }
}
