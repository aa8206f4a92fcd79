/*
 * Wraps a WPF WebView2 control so the rest of the library can drive it through the base adapter's
 * members. The constructor creates the control. Initialize then sets the creation properties,
 * waits for the browser core, hooks popup redirection and copies the settings. After that it
 * builds the settings proxy, replays any early Harden call and subscribes to the control's events.
 * Navigation, host-object and script calls go to the control's dispatcher; the synchronous script
 * calls pump a nested dispatcher frame until the script task finishes. Core WebView2 events are
 * turned into the library's own event args and raised from the adapter.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using SeldaNix.WebView.DTOs;
using SeldaNix.WebView.Events;
using SeldaNix.WebView.Interfaces;
using Microsoft.Web.WebView2.Wpf;
using Newtonsoft.Json;

namespace SeldaNix.WebView.Adapters;

/// <summary>
/// Adapter that hosts the WebView2 embedded web browser control.
/// </summary>
internal class WebView2Adapter : BaseWebControlAdapter
{
    /// <summary>
    /// Created in the constructor and set to null by Dispose; almost every member checks it for
    /// null, so calls after disposal do nothing or return null or false.
    /// </summary>
    private WebView2 webControl;
    /// <summary>
    /// Set true at the end of Initialize's callback and cleared by Deinitialize; an exception while
    /// creating the core skips the assignment and leaves it false.
    /// </summary>
    private bool isInitialized;
    /// <summary>
    /// Records a Harden call made before the settings proxy existed, so Initialize can replay it
    /// once the proxy is built.
    /// </summary>
    private bool hardenRequested;

    /// <summary>
    /// Each read and write on the proxy passes straight through to CoreWebView2.Settings of the
    /// wrapped control.
    /// </summary>
    private WebControlSettingsProxy WebControlSettingsProxy { get; set; }

    /// <summary>
    /// Create an instance of this object.
    /// </summary>
    public WebView2Adapter()
        : base()
    {
        webControl = new WebView2();
    }

    /// <inheritdoc />
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (webControl != null)
            {
                // Only a control whose core was created is unhooked and disposed; a control that
                // never initialized is simply dropped by the assignment below.
                if (webControl.CoreWebView2 != null)
                {
                    webControl.CoreWebView2.NewWindowRequested -= OnNewWindowRequested;

                    webControl.Dispose();
                }
            }
            webControl = null;
            base.Dispose(false);
        }
    }

    #region Events
    /// <inheritdoc/>
    public override event EventHandler<WebViewNavigationStartingEventArgs> NavigationStarting;

    /// <inheritdoc/>
    public override event EventHandler<WebViewContentLoadingEventArgs> ContentLoading;

    /// <inheritdoc/>
    public override event EventHandler<WebViewSourceUpdatedEventArgs> NavigationSourceUpdated;

    /// <inheritdoc/>
    public override event EventHandler<WebViewNavigationFailedEventArgs> NavigationFailed;

    /// <inheritdoc/>
    public override event EventHandler<WebViewNavigationCompletedEventArgs> NavigationCompleted;

    /// <inheritdoc/>
    public override event EventHandler<WebViewWebMessageReceivedEventArgs> WebMessageReceived;

    /// <inheritdoc/>
    public override event EventHandler<RoutedEventArgs> WebViewUnloaded;
    #endregion

    #region Properties
    /// <inheritdoc/>
    public override WebControlType WebControlType => WebControlType.WebView2;

    /// <inheritdoc/>
    public override FrameworkElement WebControl => webControl;

    /// <inheritdoc/>
    public override IWebControlSettings WebControlSettings => WebControlSettingsProxy;

    /// <inheritdoc/>
    public override bool IsInitialized => isInitialized;

    /// <inheritdoc/>
    public override bool IsContentLoaded => webControl?.IsLoaded ?? false;

    /// <inheritdoc/>
    public override Uri Source
    {
        get
        {
            return webControl?.Source;
        }
        set
        {
            // Setting Source after disposal is ignored rather than throwing.
            if (webControl != null)
            {
                webControl.Source = value;
            }
        }
    }

    /// <inheritdoc/>
    public override bool CanGoBack => webControl?.CanGoBack ?? false;

    /// <inheritdoc/>
    public override bool CanGoForward => webControl?.CanGoForward ?? false;
    #endregion

    #region Methods
    /// <inheritdoc/>
    public override void Initialize(WebControlSettings initialSettings)
    {
        ExecuteOnDispatcher(async () =>
        {
            try
            {
                if (webControl != null)
                {
                    // Creation properties are read when the core is created, so they must be set
                    // before EnsureCoreWebView2Async; the popup hook and the settings copy need
                    // CoreWebView2 to exist, so they come after it.
                    ApplyAdditionalSettings(initialSettings);

                    await webControl?.EnsureCoreWebView2Async(null, null);

                    HandleNewWindowRequest(initialSettings);

                    LoadSettings(initialSettings);

                    // The proxy is created only at this point, so WebControlSettings returns null
                    // until initialization succeeds; Harden called before then is applied here.
                    WebControlSettingsProxy = new WebControlSettingsProxy(webControl);

                    if (hardenRequested)
                        Harden();
                }

                // This still runs when webControl is null; the subscription then does nothing, yet
                // isInitialized becomes true.
                SubscribeToWebControlEvents();

                isInitialized = true;
            }
            catch
            {
                // Ignore any exceptions...
            }
        });
    }

    private void HandleNewWindowRequest(WebControlSettings initialSettings)
    {
        if (webControl != null)
        {
            if (webControl.CoreWebView2 != null)
            {
                // Popup redirection is enabled only when AdditionalSettings is a
                // WebControlCreationProperties with SupressNewWindowAndOpenInMainWebView set;
                // otherwise new windows keep WebView2's default behaviour.
                var props = initialSettings?.AdditionalSettings as WebControlCreationProperties;
                if (props != null)
                {
                    if (props.SupressNewWindowAndOpenInMainWebView == true)
                    {
                        webControl.CoreWebView2.NewWindowRequested += OnNewWindowRequested;
                    }
                }
            }
        }
    }

    private void OnNewWindowRequested(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NewWindowRequestedEventArgs e)
    {
        e.Handled = true; // this tells the CoreWebView2NewWindowRequest to not kick off re-creation of a new window
        // The popup's target replaces the current page in this same control; new Uri throws if
        // e.Uri is not an absolute URI.
        webControl.Source = new Uri(e.Uri);
    }

    private void ApplyAdditionalSettings(WebControlSettings initialSettings)
    {
        // A null settings object, or AdditionalSettings of any other type, leaves the control's
        // creation properties untouched.
        var webControlCreationProperties = initialSettings?.AdditionalSettings as WebControlCreationProperties;
        if (webControlCreationProperties != null)
        {
            SetBrowserExecutableFolder(webControlCreationProperties);
            SetUserDataFolder(webControlCreationProperties);
        }
    }

    private void SetUserDataFolder(WebControlCreationProperties webControlCreationProperties)
    {
        // Blank or whitespace paths are skipped. The creation-properties object is created on
        // demand and shared with SetBrowserExecutableFolder, so both values end up on the same
        // instance whichever runs first.
        if (!string.IsNullOrWhiteSpace(webControlCreationProperties.UserDataFolder))
        {
            if (webControl.CreationProperties == null)
            {
                webControl.CreationProperties = new CoreWebView2CreationProperties();
            }

            webControl.CreationProperties.UserDataFolder = webControlCreationProperties.UserDataFolder;
        }
    }

    private void SetBrowserExecutableFolder(WebControlCreationProperties webControlCreationProperties)
    {
        // The folder is copied only when UseFixedVersion is true, and then exactly as given, even
        // if empty; WebView2Plugin checks separately that msedgewebview2.exe exists there.
        if (webControlCreationProperties.UseFixedVersion)
        {
            if (webControl.CreationProperties == null)
            {
                webControl.CreationProperties = new CoreWebView2CreationProperties();
            }

            webControl.CreationProperties.BrowserExecutableFolder = webControlCreationProperties.BrowserExecutableFolder;
        }
    }

    /// <inheritdoc/>
    public override void Deinitialize()
    {
        // This only stops event forwarding and clears the flag; the core, its settings and any
        // popup hook stay in place.
        UnsubscribeFromWebControlEvents();

        isInitialized = false;
    }

    /// <inheritdoc/>
    public override void Harden()
    {
        // These six values match those WebView2Plugin.GetWebControlSettings(true) produces, and
        // are written through the settings proxy to the live control.
        ExecuteOnDispatcher(() =>
        {
            if (WebControlSettings == null)
            {
                // Applied by Initialize once the settings proxy exists.
                hardenRequested = true;
                return;
            }

            WebControlSettings.AreDefaultContextMenusEnabled = false;
            WebControlSettings.AreBrowserAcceleratorKeysEnabled = false;
            WebControlSettings.AreDropTargetNavigationsEnabled = false;
            WebControlSettings.AreDevToolsEnabled = false;
            WebControlSettings.AreNewWindowsAllowed = false;
            WebControlSettings.AreScriptErrorsSuppressed = true;
        });
    }

    private void LoadSettings(WebControlSettings settings)
    {
        // A null settings object leaves the core's own defaults in place.
        if (settings == null)
            return;

        ExecuteOnDispatcher(() =>
        {
            // CoreWebView2 must already exist here; Initialize calls this method only after
            // EnsureCoreWebView2Async has completed.
            webControl.CoreWebView2.Settings.AreDefaultContextMenusEnabled = settings.AreDefaultContextMenusEnabled;
            webControl.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = settings.AreBrowserAcceleratorKeysEnabled;
            webControl.CoreWebView2.Settings.AreHostObjectsAllowed = settings.AreHostObjectsAllowed;
            webControl.CoreWebView2.Settings.AreDevToolsEnabled = settings.AreDevToolsEnabled;
            webControl.CoreWebView2.Settings.IsScriptEnabled = settings.IsScriptEnabled;
            webControl.CoreWebView2.Settings.IsWebMessageEnabled = settings.IsWebMessageEnabled;
        });
    }

    /// <inheritdoc/>
    public override void GoBack()
    {
        ExecuteOnDispatcher(() =>
        {
            webControl?.GoBack();
        });
    }

    /// <inheritdoc/>
    public override void GoForward()
    {
        ExecuteOnDispatcher(() =>
        {
            webControl?.GoForward();
        });
    }

    /// <inheritdoc/>
    public override object InvokeMethod(string scriptName)
    {
        if (webControl == null)
            return null;

        // Example: scriptName "refresh" builds the script "refresh();", and the value returned is
        // the JSON-encoded result string from WebView2's ExecuteScriptAsync.
        object result = null;
        // The delegate pumps the dispatcher until the script completes, so the result is set
        // before it is returned.
        Action invoke = () =>
        {
            var script = CreateMethodCallScript(scriptName);
            result = WaitForScript(webControl.ExecuteScriptAsync(script));
        };

        // From another thread, Dispatcher.Invoke blocks the caller until the delegate, including
        // its nested wait, has finished on the UI thread.
        if (webControl.Dispatcher.CheckAccess())
        {
            invoke();
        }
        else
        {
            webControl.Dispatcher.Invoke(invoke);
        }

        return result;
    }

    /// <inheritdoc/>
    public override async Task<object> InvokeMethodAsync(string scriptName)
    {
        if (webControl == null)
            return null;

        object result = null;
        // The control may only be used on its own thread, so calls from other threads are queued
        // with InvokeAsync; the Func<Task> cast selects the overload for an async delegate.
        if (webControl.Dispatcher.CheckAccess())
        {
            var script = CreateMethodCallScript(scriptName);
            result = await ExecuteScriptAsync(script).ConfigureAwait(true);
        }
        else
        {
            await webControl.Dispatcher.InvokeAsync((Func<Task>)(async () =>
            {
                var script = CreateMethodCallScript(scriptName);
                result = await ExecuteScriptAsync(script).ConfigureAwait(true);
            }));
        }

        return result;
    }

    /// <inheritdoc/>
    public override object InvokeMethod(string scriptName, params object[] args)
    {
        if (webControl == null)
            return null;

        // Arguments are JSON-serialized by CreateMethodCallScript; on the UI thread the script
        // runs in place and waits through WaitForScript.
        if (webControl.Dispatcher.CheckAccess())
        {
            var script = CreateMethodCallScript(scriptName, args);
            // The dispatcher keeps pumping while waiting, since script completion also needs it.
            return WaitForScript(webControl.ExecuteScriptAsync(script));
        }
        else
        {
            return webControl.Dispatcher.Invoke((Func<object>)(() =>
            {
                var script = CreateMethodCallScript(scriptName, args);
                return WaitForScript(webControl.ExecuteScriptAsync(script));
            }));
        }
    }

    /// <inheritdoc/>
    public override async Task<object> InvokeMethodAsync(string scriptName, params object[] args)
    {
        if (webControl == null)
            return null;

        object result = null;
        // Same dispatch pattern as the parameterless overload; only the script text differs.
        if (webControl.Dispatcher.CheckAccess())
        {
            var script = CreateMethodCallScript(scriptName, args);
            result = await ExecuteScriptAsync(script).ConfigureAwait(true);
        }
        else
        {
            await webControl.Dispatcher.InvokeAsync((Func<Task>)(async () =>
            {
                var script = CreateMethodCallScript(scriptName, args);
                result = await ExecuteScriptAsync(script).ConfigureAwait(true);
            }));
        }

        return result;
    }

    /// <inheritdoc/>
    public override object ExecuteScript(string javaScript)
    {
        if (webControl == null)
            return null;

        if (webControl.Dispatcher.CheckAccess())
        {
            // Waits for the script and returns its result.
            return WaitForScript(webControl.ExecuteScriptAsync(javaScript));
        }
        else
        {
            Func<Task<string>> fn = delegate { 
                return webControl.ExecuteScriptAsync(javaScript);
            };
            // Dispatcher.Invoke only starts the script on the UI thread and hands back its task;
            // the calling thread then blocks on that task while the UI thread stays free to
            // complete it.
            return webControl.Dispatcher.Invoke(fn).GetAwaiter().GetResult();

        }
    }

    /// <inheritdoc/>
    public override async Task<object> ExecuteScriptAsync(string javaScript)
    {
        if (webControl == null)
            return null;

        object result = null;
        if (webControl.Dispatcher.CheckAccess())
        {
            // ConfigureAwait(true) resumes on the dispatcher context this method was called from,
            // keeping later control access on the right thread.
            result = await webControl.ExecuteScriptAsync(javaScript).ConfigureAwait(true);
        }
        else
        {
            await webControl.Dispatcher.InvokeAsync((Func<Task>)(async () =>
            {
                result = await webControl.ExecuteScriptAsync(javaScript).ConfigureAwait(true);
            }));
        }

        return result;
    }

    /// <inheritdoc/>
    public override void Navigate(string source)
    {
        ExecuteOnDispatcher(() =>
        {
            if (webControl != null)
            {
                // new Uri throws UriFormatException for a relative or malformed string, and the
                // throw happens inside the dispatcher callback.
                webControl.Source = new Uri(source);
            }
        });
    }

    /// <inheritdoc/>
    public override void Navigate(Uri source)
    {
        ExecuteOnDispatcher(() =>
        {
            if (webControl != null)
            {
                webControl.Source = source;
            }
        });
    }

    /// <inheritdoc/>
    public override void NavigateToString(string text)
    {
        ExecuteOnDispatcher(() =>
        {
            // The HTML text is loaded as the page content directly, without a URI.
            webControl?.NavigateToString(text);
        });
    }

    /// <inheritdoc/>
    public override void NavigateToStream(Stream stream)
    {
    }

    /// <inheritdoc/>
    public override void Reload()
    {
        ExecuteOnDispatcher(() =>
        {
            webControl?.Reload();
        });
    }

    /// <inheritdoc/>
    public override void Stop()
    {
        ExecuteOnDispatcher(() =>
        {
            webControl?.Stop();
        });
    }

    /// <inheritdoc/>
    public override void AddHostObjectToScript(string name, object hostObject)
    {
        ExecuteOnDispatcher(() =>
        {
            // Before the core exists, the null-conditional makes this call a silent no-op.
            webControl?.CoreWebView2?.AddHostObjectToScript(name, hostObject);
        });
    }

    /// <inheritdoc/>
    public override void RemoveHostObjectFromScript(string name)
    {
        ExecuteOnDispatcher(() =>
        {
            webControl?.CoreWebView2.RemoveHostObjectFromScript(name);
        });
    }

    /// <inheritdoc/>
    public override string GetHostObjectScriptingNamespace(string hostObjectName)
    {
        // Example: "bridge" gives "chrome.webview.hostObjects.bridge", the path page script uses
        // to reach objects added with AddHostObjectToScript.
        return $"chrome.webview.hostObjects.{hostObjectName}";
    }

    /// <inheritdoc/>
    public override string GetHostObjectScriptingMethod(string hostObjectName, string methodName)
    {
        // Example: ("bridge", "save") gives "chrome.webview.hostObjects.bridge.save".
        return $"{GetHostObjectScriptingNamespace(hostObjectName)}.{methodName}";
    }

    /// <inheritdoc/>
    public override bool ConfigureAdapterExtension(WebControlAdapterExtension extension)
    {
        // Returns false for a null extension or one that is not a WebView2AdapterExtension.
        // AttachObject throws if that extension already holds a control, or if webControl is null
        // after disposal.
        if (extension == null)
            return false;

        WebView2AdapterExtension adapterExtension = extension as WebView2AdapterExtension;
        if (adapterExtension == null )
            return false;

        adapterExtension.AttachObject(this.webControl);
        return true;
    }
    #endregion

    #region Event Handling
    private void SubscribeToWebControlEvents()
    {
        ExecuteOnDispatcher(() =>
        {
            if (webControl != null)
            {
                // Ensure no duplicate subscriptions
                UnsubscribeFromWebControlEvents();

                // WeakEventManager looks up each event by its name string, so these names must
                // match the WebView2 event names exactly. The weak handlers do not keep the
                // adapter alive through the control.
                WeakEventManager<WebView2, Microsoft.Web.WebView2.Core.CoreWebView2NavigationStartingEventArgs>.AddHandler(webControl, "NavigationStarting", OnNavigationStarting);

                WeakEventManager<WebView2, Microsoft.Web.WebView2.Core.CoreWebView2ContentLoadingEventArgs>.AddHandler(webControl, "ContentLoading", OnContentLoading);

                WeakEventManager<WebView2, Microsoft.Web.WebView2.Core.CoreWebView2SourceChangedEventArgs>.AddHandler(webControl, "SourceChanged", OnSourceChanged);

                WeakEventManager<WebView2, Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs>.AddHandler(webControl, "NavigationCompleted", OnNavigationCompleted);

                WeakEventManager<WebView2, Microsoft.Web.WebView2.Core.CoreWebView2WebMessageReceivedEventArgs>.AddHandler(webControl, "WebMessageReceived", OnWebMessageReceived);

                WeakEventManager<WebView2, RoutedEventArgs>.AddHandler(webControl, "Unloaded", OnWebView2Unloaded);
            }
        });
    }

    private void UnsubscribeFromWebControlEvents()
    {
        ExecuteOnDispatcher(() =>
        {
            if (webControl != null)
            {
                WeakEventManager<WebView2, Microsoft.Web.WebView2.Core.CoreWebView2NavigationStartingEventArgs>.RemoveHandler(webControl, "NavigationStarting", OnNavigationStarting);

                WeakEventManager<WebView2, Microsoft.Web.WebView2.Core.CoreWebView2ContentLoadingEventArgs>.RemoveHandler(webControl, "ContentLoading", OnContentLoading);

                WeakEventManager<WebView2, Microsoft.Web.WebView2.Core.CoreWebView2SourceChangedEventArgs>.RemoveHandler(webControl, "SourceChanged", OnSourceChanged);

                WeakEventManager<WebView2, Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs>.RemoveHandler(webControl, "NavigationCompleted", OnNavigationCompleted);

                WeakEventManager<WebView2, Microsoft.Web.WebView2.Core.CoreWebView2WebMessageReceivedEventArgs>.RemoveHandler(webControl, "WebMessageReceived", OnWebMessageReceived);

                WeakEventManager<WebView2, RoutedEventArgs>.RemoveHandler(webControl, "Unloaded", OnWebView2Unloaded);
            }
        });
    }

    private void OnNavigationStarting(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationStartingEventArgs e)
    {
        // Cancel is copied in and read back after the handlers run, so any subscriber that sets
        // args.Cancel cancels the real navigation.
        var args = new WebViewNavigationStartingEventArgs
        {
            Uri = e.Uri,
            Cancel = e.Cancel,
            OriginalEventArgs = e
        };
        NavigationStarting?.Invoke(this, args);
        e.Cancel = args.Cancel;
    }

    private void OnContentLoading(object sender, Microsoft.Web.WebView2.Core.CoreWebView2ContentLoadingEventArgs e)
    {
        ContentLoading?.Invoke(this, new WebViewContentLoadingEventArgs { OriginalEventArgs = e });
        // For an error page, ContentLoading is raised first and then NavigationFailed with a fixed
        // reason, since no error status is available here.
        if (e.IsErrorPage)
            NavigationFailed?.Invoke(this, new WebViewNavigationFailedEventArgs("Failed", "IsErrorPage"));
    }

    private void OnSourceChanged(object sender, Microsoft.Web.WebView2.Core.CoreWebView2SourceChangedEventArgs e)
    {
        // Only the IsNewDocument flag is forwarded; subscribers read the new address from Source.
        NavigationSourceUpdated?.Invoke(this, new WebViewSourceUpdatedEventArgs(e.IsNewDocument));
    }

    private void OnNavigationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs e)
    {
        // On failure, NavigationFailed fires before NavigationCompleted. Error carries
        // WebErrorStatus's name even when IsSuccess is true.
        if (!e.IsSuccess)
            NavigationFailed?.Invoke(this, new WebViewNavigationFailedEventArgs("Failed", e.WebErrorStatus.ToString()));

        NavigationCompleted?.Invoke(this, new WebViewNavigationCompletedEventArgs
        {
            IsSuccess = e.IsSuccess,
            Error = e.WebErrorStatus.ToString(),
            OriginalEventArgs = e
        });
    }

    private void OnWebMessageReceived(object sender, Microsoft.Web.WebView2.Core.CoreWebView2WebMessageReceivedEventArgs e)
    {
        var messageAsString = e.TryGetWebMessageAsString();
        // Unlike the other forwarded events, this one passes the original sender, the control,
        // rather than the adapter.
        WebMessageReceived?.Invoke(sender, new WebViewWebMessageReceivedEventArgs(messageAsString, e.WebMessageAsJson, e.Source));
    }

    private void OnWebView2Unloaded(object sender, RoutedEventArgs e)
    {
        // All handlers are removed, including this one. If the control is loaded again, events
        // stay off until SubscribeToWebControlEvents runs, and only Initialize calls it.
        UnsubscribeFromWebControlEvents();

        WebViewUnloaded?.Invoke(this, e);
    }

    private static string CreateMethodCallScript(string scriptName)
    {
        // Example: "init" becomes "init();", a call with no arguments.
        return $"{scriptName}();";
    }

    private static string WaitForScript(Task<string> task)
    {
        // A DispatcherFrame runs a nested message loop; the continuation on the thread pool ends
        // it when the task finishes. GetResult then returns the string or rethrows the task's
        // exception.
        var frame = new System.Windows.Threading.DispatcherFrame();
        task.ContinueWith(_ => frame.Continue = false, TaskScheduler.Default);
        System.Windows.Threading.Dispatcher.PushFrame(frame);
        return task.GetAwaiter().GetResult();
    }

    private static string CreateMethodCallScript(string scriptName, params object[] args)
    {
        // Example: ("add", 1, "x") builds add(1, "x"). Each argument is JSON-serialized, so
        // strings are quoted and escaped. An empty array builds add(), and a null array throws at
        // args.Length.
        var argCall = $"{scriptName}(";
        for (var i = 0; i < args.Length; i++)
        {
            argCall += JsonConvert.SerializeObject(args[i]);

            if (i < (args.Length - 1))
                argCall += ", ";
        }

        argCall += ");";

        return argCall;
    }
    #endregion
}
