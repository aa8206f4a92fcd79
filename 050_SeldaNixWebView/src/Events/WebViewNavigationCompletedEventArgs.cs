using System;

namespace SeldaNix.WebView.Events
{
    public class WebViewNavigationCompletedEventArgs : EventArgs
    {
        public bool IsSuccess { get; set; }

        public string Error { get; set; }

        /// <summary>
        /// The event args of the web control that raised the event.
        /// </summary>
        public object OriginalEventArgs { get; set; }
    }
}
