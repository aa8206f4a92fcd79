using SeldaNix.ReactExtensions.Events;

namespace SeldaNix.AppUI.Events.WebViewUI
{
    /// <summary>
    /// A web view runtime event sent to script under the name "webViewUI_" and its type, e.g. "webViewUI_Downloaded".
    /// </summary>
    public class WebViewUIEvent : ReactEvent
    {
        public WebViewUIEvent(WebViewUIEventType eventType)
            : base($"webViewUI_{eventType}")
        {
        }
    }
}
