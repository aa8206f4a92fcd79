/*
 * Adapts the WPF WebBrowser control to the library's common web-control adapter contract, so
 * callers can navigate, run script, attach host objects and receive navigation events without
 * touching the control directly. The constructor creates the control, but the CoreWebBrowser
 * wrapper, the settings proxy and the event subscriptions exist only after Initialize, and Harden
 * and WebControlSettings rely on that order. Calls that touch the control are marshalled to its UI
 * thread, either through the base class's ExecuteOnDispatcher or by checking
 * Dispatcher.CheckAccess and invoking. Native WebBrowser events are translated into the library's
 * event-arg types, and messages from a PostMessageHostObject are re-raised as WebMessageReceived.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using SeldaNix.WebView.Connectors;
using SeldaNix.WebView.Core;
using SeldaNix.WebView.DTOs;
using SeldaNix.WebView.Events;
using SeldaNix.WebView.Extensions;
using SeldaNix.WebView.Interfaces;

namespace SeldaNix.WebView.Adapters;

internal class WebBrowserAdapter : BaseWebControlAdapter
{
    #region Private Fields

    /// <summary>
    /// Becomes true only as the last step of Initialize's dispatched action, and false again in
    /// Deinitialize.
    /// </summary>
    private bool isInitialized;
    private WebBrowser? webControl;
    /// <summary>
    /// Whatever was last assigned as ObjectForScripting, kept for later retrieval;
    /// RemoveHostObjectFromScript resets it to null.
    /// </summary>
    private object? hostObjectForScripting;
    /// <summary>
    /// The post-message object whose MessagePosted event is currently subscribed, kept so that
    /// replacing or removing it can unsubscribe the old one first.
    /// </summary>
    private PostMessageHostObject? postMessageHostObject;

    #endregion

    #region Private Properties

    /// <summary>
    /// Wraps the settings of the <see cref="CoreWebBrowser"/> object in a proxy object.
    /// </summary>
    private WebControlSettingsProxy? WebControlSettingsProxy { get; set; }

    #endregion

    #region Public Properties

    /// <summary>
    /// Null until Initialize runs; Dispose disposes it together with the control it wraps.
    /// </summary>
    public CoreWebBrowser? CoreWebBrowser { get; private set; }

    #endregion

    #region Constructor/Deconstructor

    /// <summary>
    /// Only the control is created here; no settings exist and no events are subscribed until
    /// Initialize.
    /// </summary>
    public WebBrowserAdapter() : base()
    {
        webControl = new WebBrowser
        {
            HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch
        };
    }

    /// <summary>
    /// CoreWebBrowser is disposed before the WebBrowser it wraps, and the field is then nulled so
    /// the null-conditional calls elsewhere do nothing afterwards.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (webControl != null)
            {
                CoreWebBrowser?.Dispose();
                webControl?.Dispose();
            }
            webControl = null;

            // Dispose of the base control
            base.Dispose(false);
        }
    }

    #endregion

    #region Events

    public override event EventHandler<WebViewNavigationStartingEventArgs>?
        NavigationStarting;

    public override event EventHandler<WebViewContentLoadingEventArgs>?
        ContentLoading;

    public override event EventHandler<WebViewSourceUpdatedEventArgs>?
        NavigationSourceUpdated;

    public override event EventHandler<WebViewNavigationFailedEventArgs>?
        NavigationFailed;

    public override event EventHandler<WebViewNavigationCompletedEventArgs>?
        NavigationCompleted;

    public override event EventHandler<WebViewWebMessageReceivedEventArgs>?
        WebMessageReceived;

    public override event EventHandler<RoutedEventArgs>?
        WebViewUnloaded;

    #endregion

    #region Properties

    public override bool IsInitialized
    {
        get { return isInitialized; }
    }

    public override WebControlType WebControlType
    {
        get { return WebControlType.IE11WebBrowser; }
    }

    public override FrameworkElement? WebControl
    {
        get { return webControl; }
    }

    public override IWebControlSettings? WebControlSettings
    {
        get { return WebControlSettingsProxy; }
    }

    public override bool IsContentLoaded
    {
        // Reflects the WPF element's IsLoaded, meaning the control is part of a loaded visual
        // tree; it reads false once Dispose has nulled the control.
        get { return webControl?.IsLoaded ?? false; }
    }

    public override Uri? Source
    {
        get
        {
            return webControl?.Source;
        }
        set
        {
            // Assigning Source on a WebBrowser starts a navigation; after disposal the assignment
            // is silently ignored.
            if (webControl != null)
            {
                webControl.Source = value;
            }
        }
    }

    public override bool CanGoBack {
        get { return webControl?.CanGoBack ?? false; }
    }

    public override bool CanGoForward
    {
        get { return webControl?.CanGoForward ?? false; }
    }

    #endregion

    #region Methods

    #region Initialization

    /// <summary>
    /// All setup runs in one dispatched action so the wrapper, the proxy and the subscriptions are
    /// created on the control's thread; isInitialized is set last, so it is true only once the
    /// handlers are attached.
    /// </summary>
    public override void Initialize(WebControlSettings initialSettings)
    {
        ExecuteOnDispatcher(() =>
        {
            CoreWebBrowser = new CoreWebBrowser(webControl, initialSettings);
            // The proxy wraps CoreWebBrowser and is what WebControlSettings returns, so every
            // settings change goes through it.
            WebControlSettingsProxy = new(CoreWebBrowser);

            // Subscribe to web control events
            SubscribeToWebControlEvents();

            isInitialized = true;
        });
    }

    /// <summary>
    /// Only the event handlers and the flag are reset; CoreWebBrowser and the settings proxy
    /// remain.
    /// </summary>
    public override void Deinitialize()
    {
        UnsubscribeFromWebControlEvents();
        isInitialized = false;
    }

    #endregion

    #region Hardening

    /// <summary>
    /// Must follow Initialize: WebControlSettings is the proxy created there, and the ! operators
    /// only silence nullability warnings, so an earlier call throws NullReferenceException.
    /// </summary>
    public override void Harden()
    {
        ExecuteOnDispatcher(() =>
        {
            // Turn off context menus
            WebControlSettings!.AreDefaultContextMenusEnabled = false;

            // Turn off accelerator keys
            WebControlSettings!.AreBrowserAcceleratorKeysEnabled = false;

            // Turn off drop target nagivations
            WebControlSettings!.AreDropTargetNavigationsEnabled = false;

            // Tun off dev tools
            WebControlSettings!.AreDevToolsEnabled = false;

            // Turn off new windows
            WebControlSettings!.AreNewWindowsAllowed = false;

            // Suppress script errors
            WebControlSettings!.AreScriptErrorsSuppressed = true;
        });
    }
    #endregion

    #region Navigation

    public override void GoBack()
    {
        ExecuteOnDispatcher(() => 
        {
            webControl?.GoBack();
        });
    }
    public override void GoForward() 
    {
        ExecuteOnDispatcher(() =>
        {
            webControl?.GoForward();
        });
    }
    #endregion

    #region Scripting

    /// <summary>
    /// If the caller is already on the control's UI thread, InvokeScript runs directly; otherwise
    /// Dispatcher.Invoke blocks until the named script function has run there and returns its
    /// result.
    /// </summary>
    public override object? InvokeMethod(string scriptName)
    {
        if (webControl!.Dispatcher.CheckAccess())
        {
            return webControl?.InvokeScript(scriptName);
        }
        else
        {
            return webControl!.Dispatcher.Invoke(() =>
            {
                return webControl?.InvokeScript(scriptName);
            });
        }
    }

    /// <summary>
    /// Off the UI thread, the call is queued with InvokeAsync and awaited rather than blocking; on
    /// the UI thread it runs synchronously and the returned task is already complete.
    /// </summary>
    public override async Task<object?> InvokeMethodAsync(string scriptName)
    {
        if (webControl!.Dispatcher.CheckAccess())
        {
            return webControl?.InvokeScript(scriptName);
        }
        else
        {
            return await webControl.Dispatcher.InvokeAsync(() =>
            {
                return webControl?.InvokeScript(scriptName);
            });
        }
    }

    /// <summary>
    /// The args are passed positionally to the named script function, so their order must match its
    /// parameter list.
    /// </summary>
    public override object? InvokeMethod(string scriptName, params object?[] args)
    {
        if (webControl!.Dispatcher.CheckAccess())
        {
            return webControl?.InvokeScript(scriptName, args);
        }
        else
        {
            return webControl!.Dispatcher.Invoke(() =>
            {
                return webControl?.InvokeScript(scriptName, args);
            });
        }
    }

    public override async Task<object?> InvokeMethodAsync(string scriptName,
        params object?[] args)
    {
        if (webControl!.Dispatcher.CheckAccess())
        {
            return webControl?.InvokeScript(scriptName, args);
        }
        else
        {
            return await webControl.Dispatcher.InvokeAsync(() =>
            {
                return webControl?.InvokeScript(scriptName, args);
            });
        }
    }

    /// <summary>
    /// Runs code by calling the page's eval with it as the single argument, so the result is
    /// whatever eval returns. InvokeMethod does its own thread check, so this outer check only
    /// decides which thread the call starts from.
    /// </summary>
    public override object? ExecuteScript(string javaScript)
    {
        if (webControl!.Dispatcher.CheckAccess())
        {
            return InvokeMethod("eval", javaScript);
        }
        else
        {
            return webControl!.Dispatcher.Invoke(() =>
            {
                return InvokeMethod("eval", javaScript);
            });
        }
    }

    /// <summary>
    /// Same as ExecuteScript, but off the UI thread the eval call is queued and awaited instead of
    /// blocking the caller.
    /// </summary>
    public override async Task<object?> ExecuteScriptAsync(string javaScript)
    {
        if (webControl!.Dispatcher.CheckAccess())
        {
            return InvokeMethod("eval", javaScript);
        }
        else
        {
            return await webControl.Dispatcher.InvokeAsync(() =>
            {
                return InvokeMethod("eval", javaScript);
            });
        }
    }

    #endregion

    #region Sources

    /// <summary>
    /// Each navigation entry point forwards to the matching WebBrowser method through
    /// ExecuteOnDispatcher; progress is reported only through NavigationStarting, ContentLoading
    /// and NavigationCompleted.
    /// </summary>
    public override void Navigate(string source) 
    {
        ExecuteOnDispatcher(() =>
        {
            webControl?.Navigate(source);
        });
    }
    public override void Navigate(Uri source)
    {
        ExecuteOnDispatcher(() =>
        {
            webControl?.Navigate(source);
        });
    }
    public override void NavigateToString(string text)
    {
        ExecuteOnDispatcher(() =>
        {
            webControl?.NavigateToString(text);
        });
    }
    public override void NavigateToStream(Stream stream)
    {
        ExecuteOnDispatcher(() =>
        {
            webControl?.NavigateToStream(stream);
        });
    }

    #endregion

    #region Reloading

    public override void Reload() 
    {
        ExecuteOnDispatcher(() =>
        {
            // The WebBrowser has no Reload, so Refresh is used.
            webControl?.Refresh();
        });
    }

    #endregion

    #region Stopping

    public override void Stop()
    {
        // Unlike the other navigation calls, Stop is not routed through a dispatcher, so the
        // caller must already be on the control's thread.
        webControl!.Stop();
    }

    #endregion

    #region Hosting

    /// <summary>
    /// The name is not used, and the control holds one ObjectForScripting, so each call replaces
    /// the previous object. A PostMessageHostObject takes a separate path so that its MessagePosted
    /// events are forwarded.
    /// </summary>
    public override void AddHostObjectToScript(string name, object hostObject)
    {
        // Check if this host object is the post message host object
        if (hostObject is PostMessageHostObject newPostMessageHostObject)
        {
            SetPostMessageHostObject(newPostMessageHostObject);
        }
        else
        {
            // Set this property for retrieval later
            hostObjectForScripting = hostObject;

            // Set the host object for scripting
            ExecuteOnDispatcher(() =>
            {
                webControl!.ObjectForScripting = hostObjectForScripting;
            });
        }
    }

    /// <summary>
    /// The previous post-message object is unsubscribed before being replaced, so its messages no
    /// longer raise WebMessageReceived. The dispatched lambda reads the field when it runs, not
    /// when it is queued.
    /// </summary>
    private void SetPostMessageHostObject(PostMessageHostObject hostObject)
    {
        if (hostObject == null) return;

        // Release if we already had this host object setup
        if (postMessageHostObject != null)
        {
            // Unsubscribe
            UnsubscribeFromPostMessageEvents(postMessageHostObject);
        }

        // Set this property for retrieval later
        hostObjectForScripting = hostObject;
        postMessageHostObject = hostObject;

        // Subscribe to all events raised from this post message object
        SubscribeToPostMessageEvents(postMessageHostObject);

        // Set the host object for scripting
        ExecuteOnDispatcher(() =>
        {
            webControl!.ObjectForScripting = postMessageHostObject;
        });
    }

    /// <summary>
    /// The name is ignored; every host object reference and the post-message subscription are
    /// cleared together.
    /// </summary>
    public override void RemoveHostObjectFromScript(string name)
    {
        // Release the reference and unsubscribe from the events
        hostObjectForScripting = null;
        if (postMessageHostObject != null)
        {
            UnsubscribeFromPostMessageEvents(postMessageHostObject);
        }
        postMessageHostObject = null;

        // Remove the host object for scripting
        ExecuteOnDispatcher(() =>
        {
            webControl!.ObjectForScripting = null;
        });
    }

    /// <summary>
    /// Returns the same namespace for any name, because the one ObjectForScripting is exposed to
    /// the page as window.external.
    /// </summary>
    public override string GetHostObjectScriptingNamespace(string hostObjectName)
    {
        return $"window.external";
    }

    public override string GetHostObjectScriptingMethod(string hostObjectName,
        string methodName)
    {
        // For example, methodName "postMessage" yields "window.external.postMessage".
        return GetHostObjectScriptingNamespace(hostObjectName) + "." + methodName;
    }

    #endregion

    #region Extensions

    public override bool ConfigureAdapterExtension(WebControlAdapterExtension extension)
    {
        // Check null
        if (extension is null)
            return false;

        // Check if the extension is a Web Browser adapter extension. We cannot
        // write a rule for switch/switch case since WebBrowserAdapterExtension
        // derives from WebControlAdapterExtension
        if (extension is not WebBrowserAdapterExtension browserExtension)
            return false;

        // Attach the WebBrowserAdapter object
        browserExtension.AttachObject(webControl);

        // Returned
        return true;
    }

    #endregion

    #region Events Handlers Management

    /// <summary>
    /// Removing the handlers first means repeated calls never attach a handler twice.
    /// WeakEventManager holds the handlers weakly, so the control's events do not keep the adapter
    /// alive.
    /// </summary>
    private void SubscribeToWebControlEvents()
    {
        ExecuteOnDispatcher(() =>
        {
            if (webControl != null)
            {
                // Unsubscribe first from events
                UnsubscribeFromWebControlEvents();

                // Subscribe to required events
                WeakEventManager<WebBrowser, NavigatingCancelEventArgs>
                    .AddHandler(webControl, nameof(WebBrowser.Navigating),
                    OnWebBrowserNavigating);
                WeakEventManager<WebBrowser, NavigationEventArgs>
                    .AddHandler(webControl,
                    nameof(WebBrowser.Navigated), OnWebBrowserNavigated);
                WeakEventManager<WebBrowser, NavigationEventArgs>
                    .AddHandler(webControl, nameof(WebBrowser.LoadCompleted),
                    OnWebBrowserLoadCompleted);
                WeakEventManager<WebBrowser, RoutedEventArgs>
                    .AddHandler(webControl, nameof(WebBrowser.Unloaded),
                    OnWebBrowserUnloaded);
            }
        });
    }

    private void UnsubscribeFromWebControlEvents()
    {
        ExecuteOnDispatcher(() =>
        {
            if (webControl != null)
            {
                // Unsubscribe from events
                WeakEventManager<WebBrowser, NavigatingCancelEventArgs>
                    .RemoveHandler(webControl, nameof(WebBrowser.Navigating),
                    OnWebBrowserNavigating);
                WeakEventManager<WebBrowser, NavigationEventArgs>
                    .RemoveHandler(webControl,
                    nameof(WebBrowser.Navigated), OnWebBrowserNavigated);
                WeakEventManager<WebBrowser, NavigationEventArgs>
                    .RemoveHandler(webControl, nameof(WebBrowser.LoadCompleted),
                    OnWebBrowserLoadCompleted);
                WeakEventManager<WebBrowser, RoutedEventArgs>
                    .RemoveHandler(webControl, nameof(WebBrowser.Unloaded),
                    OnWebBrowserUnloaded);
            }
        });
    }


    #endregion

    #region Scripting Event Handlers

    /// <summary>
    /// Cancel is copied in, and copied back to e after subscribers run; e stays reachable
    /// through OriginalEventArgs.
    /// </summary>
    private void OnWebBrowserNavigating(object? sender, NavigatingCancelEventArgs e)
    {
        // e.Uri may be null, in which case args.Uri is null as well.
        var args = new WebViewNavigationStartingEventArgs
        {
            Uri = e.Uri?.ToString(),
            Cancel = e.Cancel,
            OriginalEventArgs = e
        };
        NavigationStarting?.Invoke(this, args);
        e.Cancel = args.Cancel;
    }
    /// <summary>
    /// The control's Navigated event is reported to subscribers as ContentLoading.
    /// </summary>
    private void OnWebBrowserNavigated(object? sender, NavigationEventArgs e)
    {
        ContentLoading?.Invoke(this, new
            WebViewContentLoadingEventArgs
        {
            OriginalEventArgs = e
        });
    }
    /// <summary>
    /// LoadCompleted is always reported with IsSuccess true and no Error.
    /// </summary>
    private void OnWebBrowserLoadCompleted(object? sender, NavigationEventArgs e)
    {
        NavigationCompleted?.Invoke(this, new
            WebViewNavigationCompletedEventArgs
        {
            IsSuccess = true,
            Error = null,
            OriginalEventArgs = e
        });
    }

    /// <summary>
    /// Handlers are removed before the event is raised, so no further navigation events arrive
    /// after unloading until SubscribeToWebControlEvents runs again through Initialize.
    /// </summary>
    private void OnWebBrowserUnloaded(object? sender, RoutedEventArgs e)
    {
        // Unsubscribe first
        UnsubscribeFromWebControlEvents();

        // Raise event
        WebViewUnloaded?.Invoke(this, e);
    }

    #endregion

    #region PostMessageHostObject Management

    /// <summary>
    /// Removing the handler first keeps a second subscription of the same object from delivering
    /// each message twice.
    /// </summary>
    private void SubscribeToPostMessageEvents(PostMessageHostObject hostObject)
    {
        if (hostObject == null) return;

        // Unsubscribe first before subscribing
        UnsubscribeFromPostMessageEvents(hostObject);

        // Subscribe
        WeakEventManager<PostMessageHostObject, WebViewWebMessageReceivedEventArgs>
            .AddHandler(hostObject, nameof(PostMessageHostObject.MessagePosted),
            OnMessagePosted);
    }

    private void UnsubscribeFromPostMessageEvents(PostMessageHostObject hostObject)
    {
        if (hostObject != null)
        {
            // Unsubscribe
            WeakEventManager<PostMessageHostObject, WebViewWebMessageReceivedEventArgs>
                .RemoveHandler(hostObject, nameof(PostMessageHostObject.MessagePosted),
                OnMessagePosted);
        }
    }

    /// <summary>
    /// Passes the message args on unchanged, with the adapter as the sender instead of the host
    /// object.
    /// </summary>
    private void OnMessagePosted(object? sender, WebViewWebMessageReceivedEventArgs e)
    {
        WebMessageReceived?.Invoke(this, e);
    }

    #endregion

    #region Event Raisers

    /// <summary>
    /// Protected virtual so derived adapters can raise or intercept NavigationFailed and
    /// NavigationSourceUpdated.
    /// </summary>
    protected virtual void OnNavigationFailed(WebViewNavigationFailedEventArgs e)
    {
        NavigationFailed?.Invoke(this, e);
    }

    protected virtual void OnNavigationSourceUpdated(WebViewSourceUpdatedEventArgs e)
    {
        NavigationSourceUpdated?.Invoke(this, e);
    }

    #endregion

    #endregion
}
