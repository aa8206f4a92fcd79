/*
 * Holds a message from page script as plain text, as JSON and with its source, all read-only.
 */
using System;

namespace SeldaNix.WebView.Events
{
    public class WebViewWebMessageReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// PostMessageHostObject passes one string as both text and JSON, with a null source.
        /// </summary>
        public WebViewWebMessageReceivedEventArgs(string webMessageAsString, string webMessageAsJson, string source)
        {
            WebMessageAsString = webMessageAsString;
            WebMessageAsJson = webMessageAsJson;
            Source = source;
        }

        public string WebMessageAsString { get; }

        public string WebMessageAsJson { get; }

        public string Source { get; }
    }
}
