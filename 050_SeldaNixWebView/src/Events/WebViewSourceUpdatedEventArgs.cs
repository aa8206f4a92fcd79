/*
 * Reports, through a read-only flag set at construction, whether the source update is a new
 * document.
 */
using System;

namespace SeldaNix.WebView.Events
{
    public class WebViewSourceUpdatedEventArgs : EventArgs
    {
        public WebViewSourceUpdatedEventArgs(bool isNewDocument)
        {
            IsNewDocument = isNewDocument;
        }

        public bool IsNewDocument { get; }
    }
}
