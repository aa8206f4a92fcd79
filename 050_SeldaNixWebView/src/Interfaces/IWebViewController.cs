/*
 * Gives callers control of a web control whatever its kind: navigation events, history, script
 * execution, navigation to addresses, strings or streams, and host objects exposed to page script.
 * IWebControlAdapter extends it, and IWebViewComponent hands one out as its Controller.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using SeldaNix.WebView.Events;

namespace SeldaNix.WebView.Interfaces
{
    /// <summary>
    /// Navigation, scripting and hosting of a web control.
    /// </summary>
    public interface IWebViewController
    {
        /// <summary>
        /// The args carry a settable Cancel flag beside the Uri and the control's own event args.
        /// </summary>
        event EventHandler<WebViewNavigationStartingEventArgs> NavigationStarting;

        event EventHandler<WebViewContentLoadingEventArgs> ContentLoading;

        event EventHandler<WebViewSourceUpdatedEventArgs> NavigationSourceUpdated;

        event EventHandler<WebViewNavigationFailedEventArgs> NavigationFailed;

        event EventHandler<WebViewNavigationCompletedEventArgs> NavigationCompleted;

        event EventHandler<WebViewWebMessageReceivedEventArgs> WebMessageReceived;

        bool IsContentLoaded { get; }

        Uri Source { get; set; }

        bool CanGoBack { get; }

        bool CanGoForward { get; }

        void GoBack();

        void GoForward();

        /// <summary>
        /// Each script call comes in blocking and Task forms, and the result is typed only as
        /// object.
        /// </summary>
        object InvokeMethod(string scriptName);

        Task<object> InvokeMethodAsync(string scriptName);

        /// <summary>
        /// A call that passes only a name binds to the overload without params, because C# prefers
        /// the unexpanded form.
        /// </summary>
        object InvokeMethod(string scriptName, params object[] args);

        Task<object> InvokeMethodAsync(string scriptName, params object[] args);

        object ExecuteScript(string javaScript);

        Task<object> ExecuteScriptAsync(string javaScript);

        void Navigate(string source);

        void Navigate(Uri source);

        void NavigateToString(string text);

        void NavigateToStream(Stream stream);

        void Reload();

        void Stop();

        /// <summary>
        /// Host objects are registered under a name, and the two getters below take that same name
        /// to build what script uses to reach the object.
        /// </summary>
        void AddHostObjectToScript(string name, object hostObject);

        void RemoveHostObjectFromScript(string name);

        string GetHostObjectScriptingNamespace(string hostObjectName);

        string GetHostObjectScriptingMethod(string hostObjectName, string methodName);

        void Harden();
    }
}
