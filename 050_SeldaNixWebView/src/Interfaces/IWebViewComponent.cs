using System;
using SeldaNix.WebView.Events;

namespace SeldaNix.WebView.Interfaces
{
    /// <summary>
    /// A web view element and the controller of the web control it hosts.
    /// </summary>
    public interface IWebViewComponent
    {
        event EventHandler<WebViewNavigationStartingEventArgs> NavigationStarting;

        event EventHandler<WebViewContentLoadingEventArgs> ContentLoading;

        event EventHandler<WebViewSourceUpdatedEventArgs> NavigationSourceUpdated;

        event EventHandler<WebViewNavigationFailedEventArgs> NavigationFailed;

        event EventHandler<WebViewNavigationCompletedEventArgs> NavigationCompleted;

        event EventHandler<WebViewWebMessageReceivedEventArgs> WebMessageReceived;

        Uri Source { get; set; }

        IWebViewController Controller { get; }
    }
}
