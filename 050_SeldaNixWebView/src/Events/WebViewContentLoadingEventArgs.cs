using System;

namespace SeldaNix.WebView.Events
{
    public class WebViewContentLoadingEventArgs : EventArgs
    {
        /// <summary>
        /// The event args of the web control that raised the event.
        /// </summary>
        public object OriginalEventArgs { get; set; }
    }
}
