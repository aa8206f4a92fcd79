/*
 * Hosts a browser control inside a WPF ContentControl and exposes it through dependency properties
 * and events. On Loaded it creates an adapter with WebViewAdapterFactory, initializes it with
 * settings chosen by IsHardened, subscribes to its events and shows its WebControl as Content.
 * Unloaded detaches and disposes that adapter, so each load cycle gets a new one. Source,
 * NavigateToSource and InjectedJavaScript act only while an adapter exists, and a script that
 * arrives before content is loaded stays pending until OnNavigationCompleted runs it. Adapter
 * events are raised again from the component, with the component as sender.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SeldaNix.WebView.Core;
using SeldaNix.WebView.DTOs;
using SeldaNix.WebView.Events;
using SeldaNix.WebView.Interfaces;

namespace SeldaNix.WebView.Controls
{
    public class WebViewComponent : ContentControl, IWebViewComponent, IDisposable
    {
        #region Properties

        /// <summary>
        /// Registered with a null default; a change calls OnSourceChangedCallback, which navigates
        /// only when an adapter already exists, so a Source set before Loaded does not navigate
        /// through this callback.
        /// </summary>
        public static DependencyProperty SourceProperty { get; } = DependencyProperty.Register(nameof(Source), typeof(Uri), typeof(WebViewComponent), new PropertyMetadata(null, OnSourceChangedCallback));

        /// <summary>
        /// Null until Loaded and again after Unloaded or Dispose; the property callbacks check for
        /// null before using it.
        /// </summary>
        private IWebControlAdapter Adapter { get; set; }

        #endregion

        #region Constructors

        public WebViewComponent()
            : base()
        {
            // The adapter is built at Loaded, so the IsHardened value set before loading is the
            // one used to pick the initial settings; Initialize and event subscription both come
            // before the WebControl is placed in Content.
            Loaded += (sender, args) =>
            {
                Adapter = WebViewAdapterFactory.Create();
                WebControlSettings settings = WebViewComponentManager.GetInitialWebControlSettings(Adapter.WebControlType, IsHardened);
                Adapter.Initialize(settings);
                SubscribeToWebViewEvents(Adapter);

                Content = Adapter.WebControl;
            };

            Unloaded += (sender, args) =>
            {
                // Unsubscribing and clearing Content happen only for an IDisposable adapter; any
                // other adapter is just dropped by the assignment below.
                if (Adapter is IDisposable adapterDisposable)
                {
                    UnsubscribeFromWebViewEvents(Adapter);
                    Content = null;
                    adapterDisposable.Dispose();
                }

                Adapter = null;
            };
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            // Dispose(true) releases the adapter, and SuppressFinalize skips the finalizer, whose
            // Dispose(false) path releases nothing.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~WebViewComponent()
        {
            Dispose(false);
        }

        /// <summary>
        /// With disposing false, as from the finalizer, the managed adapter is left alone; unlike
        /// Unloaded, this path neither unsubscribes events nor clears Content.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (Adapter is IDisposable adapterDisposable)
                {
                    adapterDisposable.Dispose();
                }

                Adapter = null;
            }
        }

        #endregion

        #region Public members

        public Uri Source
        {
            get
            {
                return (Uri)GetValue(SourceProperty);
            }
            set
            {
                SetValue(SourceProperty, value);
            }
        }

        private static void OnSourceChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            if (!(dependencyObject is WebViewComponent wvc))
            {
                return;
            }

            // A null or non-Uri value is ignored, so clearing Source does not blank the page; WPF
            // calls this only when the value really changes, so setting the same Uri twice
            // navigates once.
            if (args.NewValue is Uri source)
            {
                wvc.Adapter?.Navigate(source);
            }
        }

        /// <summary>
        /// Used as a one-shot command: the string goes to the adapter's NavigateToString and the
        /// property is then reset.
        /// </summary>
        public static readonly DependencyProperty NavigateToSourceProperty = DependencyProperty.Register(
          nameof(NavigateToSource), typeof(string), typeof(WebViewComponent),
          new PropertyMetadata(null, OnNavigateToSourceChangedCallback));

        public string NavigateToSource
        {
            get => (string)GetValue(NavigateToSourceProperty);
            set => SetValue(NavigateToSourceProperty, value);
        }

        private static void OnNavigateToSourceChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            if (!(dependencyObject is WebViewComponent wvc))
            {
                return;
            }

            // Null, empty or whitespace values are ignored, which also stops the nested call
            // caused by the reset below.
            if (args.NewValue is string source && !string.IsNullOrWhiteSpace(source))
            {
                wvc.Adapter?.NavigateToString(args.NewValue.ToString());
                // The reset turns the property into a trigger: WPF raises the callback only on a
                // real change, so the same string can be sent again later; the nested callback
                // sees null and does nothing.
                wvc.NavigateToSource = null;
            }
        }

        /// <summary>
        /// Script to run once in the page; if there is no adapter or content has not loaded yet,
        /// the value stays set and OnNavigationCompleted runs it later.
        /// </summary>
        public static readonly DependencyProperty InjectedJavaScriptProperty = DependencyProperty.Register(
           nameof(InjectedJavaScript), typeof(string), typeof(WebViewComponent),
           new PropertyMetadata(null, OnInjectedJavaScriptChangedCallback));

        public string InjectedJavaScript
        {
            get => (string)GetValue(InjectedJavaScriptProperty);
            set => SetValue(InjectedJavaScriptProperty, value);
        }

        private static void OnInjectedJavaScriptChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            if (!(dependencyObject is WebViewComponent wvc))
            {
                return;
            }

            // Only when all four conditions hold does the script run here; otherwise the value is
            // kept as pending.
            if (args.NewValue is string script && !string.IsNullOrWhiteSpace(script) && wvc.Adapter != null && wvc.Adapter.IsContentLoaded)
            {
                wvc.Adapter.ExecuteScript(script);
                // Cleared after running so the same script can be injected again; the nested
                // callback with null returns without action.
                wvc.InjectedJavaScript = null;
            }
        }

        /// <summary>
        /// Read in the Loaded handler to choose the initial settings; after that, a change matters
        /// only through OnIsHardenedChangedCallback.
        /// </summary>
        public static readonly DependencyProperty IsHardenedProperty = DependencyProperty.Register(
           nameof(IsHardened), typeof(bool), typeof(WebViewComponent),
           new PropertyMetadata(false, OnIsHardenedChangedCallback));

        public bool IsHardened
        {
            get => (bool)GetValue(IsHardenedProperty);
            set => SetValue(IsHardenedProperty, value);
        }

        private static void OnIsHardenedChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            if (!(dependencyObject is WebViewComponent wvc))
            {
                return;
            }

            // Only a switch to true on a loaded, initialized adapter calls Harden; switching back
            // to false does nothing, and a value set before Loaded takes effect through the
            // initial settings instead.
            if (args.NewValue is bool harden && wvc.IsLoaded && wvc.Adapter != null && wvc.Adapter.IsInitialized)
            {
                if (harden)
                {
                    wvc.Adapter.Harden();
                }
            }
        }

        /// <summary>
        /// These mirror the adapter's events; each is raised from a private handler with this
        /// component as sender rather than the adapter.
        /// </summary>
        public event EventHandler<WebViewNavigationStartingEventArgs> NavigationStarting;
        public event EventHandler<WebViewContentLoadingEventArgs> ContentLoading;
        public event EventHandler<WebViewSourceUpdatedEventArgs> NavigationSourceUpdated;
        public event EventHandler<WebViewNavigationFailedEventArgs> NavigationFailed;
        public event EventHandler<WebViewNavigationCompletedEventArgs> NavigationCompleted;
        public event EventHandler<WebViewWebMessageReceivedEventArgs> WebMessageReceived;

        /// <summary>
        /// Returns the current adapter, so it is null before Loaded and after Unloaded.
        /// </summary>
        public IWebViewController Controller => Adapter;

        private void SubscribeToWebViewEvents(IWebViewController webControl)
        {
            // A null controller throws ArgumentNullException; the discard exists only to evaluate
            // the throw expression.
            _ = webControl ?? throw new ArgumentNullException(nameof(webControl));

            // Make sure they are not subscribed already.
            UnsubscribeFromWebViewEvents(webControl);

            // Five events go through WeakEventManager, so these subscriptions do not keep this
            // component alive; WebMessageReceived uses a plain subscription, which holds a
            // reference from the adapter until UnsubscribeFromWebViewEvents removes it.
            WeakEventManager<IWebViewController, WebViewNavigationStartingEventArgs>.AddHandler(webControl, nameof(IWebViewController.NavigationStarting), OnNavigationStarting);
            WeakEventManager<IWebViewController, WebViewContentLoadingEventArgs>.AddHandler(webControl, nameof(IWebViewController.ContentLoading), OnContentLoading);
            WeakEventManager<IWebViewController, WebViewSourceUpdatedEventArgs>.AddHandler(webControl, nameof(IWebViewController.NavigationSourceUpdated), OnSourceUpdated);
            WeakEventManager<IWebViewController, WebViewNavigationFailedEventArgs>.AddHandler(webControl, nameof(IWebViewController.NavigationFailed), OnNavigationFailed);
            WeakEventManager<IWebViewController, WebViewNavigationCompletedEventArgs>.AddHandler(webControl, nameof(IWebViewController.NavigationCompleted), OnNavigationCompleted);
            webControl.WebMessageReceived += OnWebMessageReceived;
        }

        /// <summary>
        /// Removing handlers that were never added has no effect, which is why
        /// SubscribeToWebViewEvents can call this first to avoid double subscriptions; a null
        /// controller returns at once.
        /// </summary>
        private void UnsubscribeFromWebViewEvents(IWebViewController webControl)
        {
            if (webControl == null)
            {
                return;
            }

            WeakEventManager<IWebViewController, WebViewNavigationStartingEventArgs>.RemoveHandler(webControl, nameof(IWebViewController.NavigationStarting), OnNavigationStarting);
            WeakEventManager<IWebViewController, WebViewContentLoadingEventArgs>.RemoveHandler(webControl, nameof(IWebViewController.ContentLoading), OnContentLoading);
            WeakEventManager<IWebViewController, WebViewSourceUpdatedEventArgs>.RemoveHandler(webControl, nameof(IWebViewController.NavigationSourceUpdated), OnSourceUpdated);
            WeakEventManager<IWebViewController, WebViewNavigationFailedEventArgs>.RemoveHandler(webControl, nameof(IWebViewController.NavigationFailed), OnNavigationFailed);
            WeakEventManager<IWebViewController, WebViewNavigationCompletedEventArgs>.RemoveHandler(webControl, nameof(IWebViewController.NavigationCompleted), OnNavigationCompleted);
            webControl.WebMessageReceived -= OnWebMessageReceived;
        }

        private void OnNavigationStarting(object sender, WebViewNavigationStartingEventArgs e)
        {
            NavigationStarting?.Invoke(this, e);
        }

        private void OnContentLoading(object sender, WebViewContentLoadingEventArgs e)
        {
            ContentLoading?.Invoke(this, e);
        }

        private void OnSourceUpdated(object sender, WebViewSourceUpdatedEventArgs e)
        {
            NavigationSourceUpdated?.Invoke(this, e);
        }

        private void OnNavigationFailed(object sender, WebViewNavigationFailedEventArgs e)
        {
            NavigationFailed?.Invoke(this, e);
        }

        private void OnNavigationCompleted(object sender, WebViewNavigationCompletedEventArgs e)
        {
            // Subscribers receive NavigationCompleted before any pending injected script runs.
            NavigationCompleted?.Invoke(this, e);

            // Run the JavaScript if we are loaded.
            if (Adapter.IsContentLoaded && !string.IsNullOrWhiteSpace(InjectedJavaScript))
            {
                // A script left pending by OnInjectedJavaScriptChangedCallback runs here; a
                // failure is not thrown but raised as NavigationFailed with the label "Loaded" and
                // the exception message, and the script then stays set.
                try
                {
                    Adapter.ExecuteScript(InjectedJavaScript);
                    InjectedJavaScript = null; // Clear InjectedJavaScript Dependency Property by setting it to null.
                }
                catch (Exception exception)
                {
                    NavigationFailed?.Invoke(this, new WebViewNavigationFailedEventArgs("Loaded", exception.Message));
                }
            }
        }

        private void OnWebMessageReceived(object sender, WebViewWebMessageReceivedEventArgs e)
        {
            WebMessageReceived?.Invoke(this, e);
        }

        #endregion
    }
}
