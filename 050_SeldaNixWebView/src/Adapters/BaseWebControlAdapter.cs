/*
 * Implements IWebControlAdapter as an abstract class that leaves every event, property and
 * operation to a subclass for one kind of web control. The base adds only two things.
 * ExecuteOnDispatcher lets subclasses run work on the thread that owns WebControl. The dispose
 * pattern has the public Dispose call the virtual Dispose(true), which subclasses override.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using SeldaNix.WebView.DTOs;
using SeldaNix.WebView.Events;
using SeldaNix.WebView.Interfaces;

namespace SeldaNix.WebView.Adapters
{
    /// <summary>
    /// The base of the web control adapters: the adapter contract and the marshalling of work onto
    /// the control's dispatcher.
    /// </summary>
    public abstract class BaseWebControlAdapter : IWebControlAdapter
    {
        #region Events

        public abstract event EventHandler<WebViewNavigationStartingEventArgs> NavigationStarting;

        public abstract event EventHandler<WebViewContentLoadingEventArgs> ContentLoading;

        public abstract event EventHandler<WebViewSourceUpdatedEventArgs> NavigationSourceUpdated;

        public abstract event EventHandler<WebViewNavigationFailedEventArgs> NavigationFailed;

        public abstract event EventHandler<WebViewNavigationCompletedEventArgs> NavigationCompleted;

        public abstract event EventHandler<WebViewWebMessageReceivedEventArgs> WebMessageReceived;

        /// <summary>
        /// Unlike the navigation events, this one carries WPF RoutedEventArgs and comes from
        /// IWebControlAdapter rather than IWebViewController.
        /// </summary>
        public abstract event EventHandler<RoutedEventArgs> WebViewUnloaded;

        #endregion

        #region Properties

        public abstract bool IsInitialized { get; }

        public abstract WebControlType WebControlType { get; }

        public abstract FrameworkElement WebControl { get; }

        public abstract IWebControlSettings WebControlSettings { get; }

        public abstract bool IsContentLoaded { get; }

        public abstract Uri Source { get; set; }

        public abstract bool CanGoBack { get; }

        public abstract bool CanGoForward { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Takes the concrete settings class, while the WebControlSettings property is exposed only
        /// through the interface.
        /// </summary>
        public abstract void Initialize(WebControlSettings initialSettings);

        public abstract void Deinitialize();

        public abstract void Harden();

        public abstract void GoBack();

        public abstract void GoForward();

        public abstract object InvokeMethod(string scriptName);

        public abstract Task<object> InvokeMethodAsync(string scriptName);

        /// <summary>
        /// A call with only a script name binds to the one-argument overload, because C# prefers a
        /// method that applies without expanding params.
        /// </summary>
        public abstract object InvokeMethod(string scriptName, params object[] args);

        public abstract Task<object> InvokeMethodAsync(string scriptName, params object[] args);

        public abstract object ExecuteScript(string javaScript);

        public abstract Task<object> ExecuteScriptAsync(string javaScript);

        public abstract void Navigate(string source);

        public abstract void Navigate(Uri source);

        public abstract void NavigateToString(string text);

        public abstract void NavigateToStream(Stream stream);

        public abstract void Reload();

        public abstract void Stop();

        public abstract void AddHostObjectToScript(string name, object hostObject);

        public abstract void RemoveHostObjectFromScript(string name);

        public abstract string GetHostObjectScriptingNamespace(string hostObjectName);

        public abstract string GetHostObjectScriptingMethod(string hostObjectName, string methodName);

        public abstract bool ConfigureAdapterExtension(WebControlAdapterExtension extension);

        /// <summary>
        /// Runs the action on the web control's dispatcher: directly when already on its thread.
        /// </summary>
        protected void ExecuteOnDispatcher(Action action)
        {
            // With no control or no dispatcher there is no owning thread to reach, so the action
            // runs on the caller's thread.
            var dispatcher = WebControl?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                // Blocks until the action has run on the control's thread; an exception the action
                // throws comes back to the caller from Invoke.
                dispatcher.Invoke(action);
            }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Empty here; a subclass overrides it to free what it holds, and gets disposing as true
        /// when reached through Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the garbage collector not to run a finalizer for this object once Dispose has
            // run.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
