/*
 * Carries a failed navigation's status and error text as read-only strings fixed by the
 * constructor.
 */
using System;

namespace SeldaNix.WebView.Events
{
    public class WebViewNavigationFailedEventArgs : EventArgs
    {
        public WebViewNavigationFailedEventArgs(string status, string error)
        {
            Status = status;
            Error = error;
        }

        public string Status { get; }

        public string Error { get; }
    }
}
