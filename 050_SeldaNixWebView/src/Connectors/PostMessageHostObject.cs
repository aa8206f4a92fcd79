using System;
using System.Runtime.InteropServices;
using SeldaNix.WebView.Events;

namespace SeldaNix.WebView.Connectors
{
    /// <summary>
    /// The object a page reaches as its host object to post messages to the application.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class PostMessageHostObject
    {
        public event EventHandler<WebViewWebMessageReceivedEventArgs> MessagePosted;

        /// <summary>
        /// Called by the page's script with a message for the application.
        /// </summary>
        public void postMessage(string message)
        {
            MessagePosted?.Invoke(this, new WebViewWebMessageReceivedEventArgs(message, message, null));
        }
    }
}
