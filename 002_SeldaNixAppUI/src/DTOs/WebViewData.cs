/*
 * Holds a web view's message bridge, a navigation URL with its changed flag, and JavaScript text.
 */
using SeldaNix.WebView.Connectors;

namespace SeldaNix.AppUI.DTOs
{
    public class WebViewData
    {
        public PostMessageHostObject Bridge { get; set; }

        public string NavigateUrl { get; set; }

        public bool NavigateUrlUpdated { get; set; }

        public string InjectedJavaScript { get; set; }
    }
}
