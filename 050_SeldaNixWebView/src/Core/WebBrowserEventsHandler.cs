/*
 * Watches a WPF WebBrowser's navigation. The constructor weakly subscribes to Navigating,
 * Navigated and LoadCompleted, and each Navigated subscribes to the browser's COM events through
 * SubscribeToWebBrowserEvents2. Apart from Navigated, the WPF handlers and the COM callbacks take
 * no action, so navigation proceeds unchanged. Calling Dispose detaches both sets of
 * subscriptions, and a second call does nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using SeldaNix.WebView.Extensions;
using static SeldaNix.WebView.Native.NativeTypes;

namespace SeldaNix.WebView.Core
{
    /// <summary>
    /// Handles WebBrowser control events.
    /// </summary>
    public partial class WebBrowserEventsHandler : IDisposable
    {
        /// <summary>
        /// Set when the first Dispose call finishes, so later calls skip all cleanup.
        /// </summary>
        private bool disposedValue;

        #region Properties
        
        private WebBrowser WebControl { get; }
        
        #endregion

        #region Methods
        
        /// <summary>
        /// A null control throws ArgumentNullException before any subscription is made.
        /// </summary>
        public WebBrowserEventsHandler(WebBrowser webControl)
        {
            WebControl = webControl ?? throw new ArgumentNullException(nameof(webControl));

            SubscribeToWebBrowserEvents();
        }

        #region Dispose implementation
        /// <summary>
        /// Dispose pattern
        /// https://docs.microsoft.com/en-us/dotnet/api/system.idisposable?view=netframework-4.8
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    UnsubscribeFromWebBrowserEvents();
                    UnsubscribeFromWebBrowserEvents2();
                }

                disposedValue = true;
            }
        }

        /// <summary>
        /// Dispose pattern
        /// https://docs.microsoft.com/en-us/dotnet/api/system.idisposable?view=netframework-4.8
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);

            GC.SuppressFinalize(this);
        }
        #endregion

        #region WebBrowser event handlers
        /// <summary>
        /// Weak subscriptions let the control raise events without keeping this handler alive.
        /// Removing the handlers first keeps exactly one subscription per event even if this runs
        /// twice.
        /// </summary>
        private void SubscribeToWebBrowserEvents()
        {
            // https://docs.microsoft.com/en-us/dotnet/framework/wpf/advanced/weak-event-patterns

            // Remove/Add to ensure only one active event subscription
            UnsubscribeFromWebBrowserEvents();

            WeakEventManager<WebBrowser, NavigatingCancelEventArgs>.AddHandler(WebControl, "Navigating", OnNavigating);
            WeakEventManager<WebBrowser, NavigationEventArgs>.AddHandler(WebControl, "Navigated", OnNavigated);
            WeakEventManager<WebBrowser, NavigationEventArgs>.AddHandler(WebControl, "LoadCompleted", OnLoadCompleted);
        }

        private void UnsubscribeFromWebBrowserEvents()
        {
            if (WebControl == null)
            {
                return;
            }

            WeakEventManager<WebBrowser, NavigatingCancelEventArgs>.RemoveHandler(WebControl, "Navigating", OnNavigating);
            WeakEventManager<WebBrowser, NavigationEventArgs>.RemoveHandler(WebControl, "Navigated", OnNavigated);
            WeakEventManager<WebBrowser, NavigationEventArgs>.RemoveHandler(WebControl, "LoadCompleted", OnLoadCompleted);
        }

        private void OnNavigating(object sender, NavigatingCancelEventArgs e)
        {
        }

        /// <summary>
        /// Renews the COM event subscription after every navigation.
        /// </summary>
        private void OnNavigated(object sender, NavigationEventArgs e)
        {
            SubscribeToWebBrowserEvents2();
        }

        private void OnLoadCompleted(object sender, NavigationEventArgs e)
        {
        }
        #endregion

        #region Com interop event handlers
        private void UnsubscribeFromWebBrowserEvents2()
        {
            // The COM event source is fetched from the control through an extension method and
            // then detached by the overload.
            var webEvents = WebControl.IID_DWebBrowserEvents2_Event();

            UnsubscribeFromWebBrowserEvents2(webEvents);
        }

        /// <summary>
        /// cancel is left as passed in, so this handler never blocks a navigation.
        /// </summary>
        private void OnBeforeNavigate2(object pDisp, ref object url, ref object flags, ref object targetFrameName, ref object postData, ref object headers, ref bool cancel)
        {
        }

        private void OnDocumentComplete(object pDisp, ref object url)
        {
        }

        private void OnNavigateComplete2(object pDisp, ref object url)
        {
        }

        /// <summary>
        /// cancel is left unchanged, so the browser's normal error handling is not suppressed here.
        /// </summary>
        private void OnNavigateError(object pDisp, ref object url, ref object targetFrameName, ref object statusCode, ref bool cancel)
        {
        }
        #endregion
        #endregion
    }
}
