using System;

namespace SeldaNix.WebView.Events
{
    public class WebViewNavigationStartingEventArgs : EventArgs
    {
        public string Uri { get; set; }

        public bool Cancel { get; set; }

        /// <summary>
        /// The event args of the web control that raised the event.
        /// </summary>
        public object OriginalEventArgs { get; set; }
    }
}
