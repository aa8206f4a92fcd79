using System;
using ReactNative.Bridge;
using ReactNative.UIManager;
using ReactNative.UIManager.Annotations;
using SeldaNix.WebView.Controls;
using SeldaNix.WebView.Events;

namespace SeldaNix.AppUI.ViewManagers
{
    /// <summary>
    /// React view manager of the web view component: script sets the page through the "source"
    /// prop, and every navigation the page starts is first put to <see cref="PerformNavigation"/>,
    /// which may cancel it.
    /// </summary>
    public abstract class ReactWebViewComponentManager : SimpleViewManager<WebViewComponent>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReactWebViewComponentManager"/> class.
        /// </summary>
        /// <param name="reactContext">The React context.</param>
        /// <param name="enableWebView2Support">Whether the views may use the WebView2 control; the
        /// component takes WebView2 when its runtime is installed.</param>
        protected ReactWebViewComponentManager(ReactContext reactContext, bool enableWebView2Support = false)
        {
            Context = reactContext ?? throw new ArgumentNullException(nameof(reactContext), "Failed to create web view manager");
            EnableWebView2Support = enableWebView2Support;
        }

        protected ReactContext Context { get; }

        protected bool EnableWebView2Support { get; }

        /// <summary>
        /// Navigates the view to the address script gives.
        /// </summary>
        [ReactProp("source")]
        public void SetSource(WebViewComponent view, string source)
        {
            view.Source = string.IsNullOrEmpty(source) ? null : new Uri(source);
        }

        /// <inheritdoc />
        protected override WebViewComponent CreateViewInstance(ThemedReactContext reactContext)
        {
            return new WebViewComponent();
        }

        /// <inheritdoc />
        protected override void AddEventEmitters(ThemedReactContext reactContext, WebViewComponent view)
        {
            view.NavigationStarting += OnNavigationStarting;
        }

        /// <inheritdoc />
        public override void OnDropViewInstance(ThemedReactContext reactContext, WebViewComponent view)
        {
            view.NavigationStarting -= OnNavigationStarting;
            view.Dispose();
            base.OnDropViewInstance(reactContext, view);
        }

        /// <summary>
        /// Decides whether a navigation the page started goes ahead.
        /// </summary>
        /// <returns>True to navigate; false cancels it.</returns>
        protected virtual bool PerformNavigation(object sender, WebViewNavigationStartingEventArgs e)
        {
            return true;
        }

        private void OnNavigationStarting(object sender, WebViewNavigationStartingEventArgs e)
        {
            if (!PerformNavigation(sender, e))
            {
                e.Cancel = true;
            }
        }
    }
}
