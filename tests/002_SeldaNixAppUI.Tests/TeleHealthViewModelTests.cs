/*
 * Drives TeleHealthViewModel as its window manager would. State updates either navigate the page
 * or post data to it, and sharing updates decide whether this window is the one being shared.
 * RecordingWebView records the page calls the view model makes, and the Window class supplies the
 * handle the sharing state is compared with. The share button's command is observed through
 * ContentShareCommandEvent and awaited with TimeoutAfter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using SeldaNix.AppUI.DTOs.TeleHealth;
using SeldaNix.AppUI.Events.TeleHealth;
using SeldaNix.AppUI.Interfaces.TeleHealth;
using SeldaNix.AppUI.ViewModels.TeleHealth;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.WebView.Events;
using SeldaNix.WebView.Interfaces;
using Xunit;

namespace SeldaNix.AppUI.Tests
{
    /// <summary>
    /// The TeleHealth window's view model, as the TeleHealth window manager drives it for the
    /// module's updateState and updateSharingState calls (the window itself is WPF).
    /// </summary>
    public class TeleHealthViewModelTests
    {
        [Fact]
        public async Task StateWithDataIsPostedToThePageAndStateWithoutDataNavigates()
        {
            var page = new RecordingWebView();
            var viewModel = new TeleHealthViewModel(new ShowTeleHealthSettings(), false);
            // The recording view is placed under the view model's web view so navigation and
            // script calls land in Calls.
            viewModel.WebView.WebView = page;

            // A URL with null data navigates. Data with a URL posts the data and ignores the URL.
            // An empty URL with an empty object navigates to about:blank, so empty data counts as
            // no data.
            await viewModel.UpdateStateAsync(new TeleHealthState("http://127.0.0.1/visit", null));
            await viewModel.UpdateStateAsync(new TeleHealthState("http://127.0.0.1/ignored", new JObject { ["step"] = 2 }));
            await viewModel.UpdateStateAsync(new TeleHealthState(string.Empty, new JObject()));

            // The expected script builds its JSON with JObject's default ToString, so the view
            // model's message must come out in the same formatting.
            Assert.Equal(new[]
            {
                "navigate http://127.0.0.1/visit",
                "script window.postMessage(" + new JObject { ["step"] = 2 } + ", '*')",
                "navigate about:blank",
            }, page.Calls);
        }

        [Fact]
        public async Task OnlyAWindowShareOfThisWindowCountsAsSharingItAndItsButtonStopsIt()
        {
            // The window's handle, 42, is what a window share is compared with.
            var viewModel = new TeleHealthViewModel(new ShowTeleHealthSettings(), false) { TeleHealthWindow = new Window(new IntPtr(42)) };
            var commands = new TaskCompletionSource<ContentShareCommandEventArgs>();
            viewModel.ContentShareCommandEvent += (s, e) => commands.TrySetResult(e);

            // A window share of handle 43 is allowed but is not this window.
            viewModel.UpdateSharingState(Sharing(ContentShareType.Window, 43));
            Assert.True(viewModel.IsSharingAllowed);
            Assert.False(viewModel.IsSharingThisWindow);

            // An application share with the matching handle 42 still doesn't count; only a window
            // share does.
            viewModel.UpdateSharingState(Sharing(ContentShareType.Application, 42));
            Assert.False(viewModel.IsSharingThisWindow);

            var state = Sharing(ContentShareType.Window, 42);
            viewModel.UpdateSharingState(state);
            Assert.True(viewModel.IsSharingThisWindow);
            // Changing the passed state afterwards leaves the view model's handle at 42, so the
            // view model keeps its own copy.
            state.ContentShareSettings.WinSharing.WindowHandle = 7;
            Assert.Equal(42UL, viewModel.TeleHealthSharingState.ContentShareSettings.WinSharing.WindowHandle);

            // While this window is shared, the button's command raises a Stop command. The event
            // is awaited with a limit because it may come after Execute returns.
            viewModel.ContentShareCommand.Execute(null);
            var command = await commands.Task.TimeoutAfter();
            Assert.Equal(ContentShareCommandType.Stop, command.ContentShareCommandType);
        }

        /// <summary>
        /// Every state built here is allowed and sending; only the share type and the handle vary.
        /// </summary>
        private static TeleHealthSharingState Sharing(ContentShareType type, ulong handle) => new TeleHealthSharingState
        {
            IsSharingAllowed = true,
            ContentShareState = ContentShareState.Sending,
            ContentShareSettings = new ContentShareSettings { ShareType = type, WinSharing = new WindowSharingSettings { WindowHandle = handle } },
        };

        private sealed class Window : ITeleHealthWindow
        {
            /// <summary>
            /// The handle comes from the test, and the sharing confirmation is always granted.
            /// </summary>
            public Window(IntPtr handle) => Handle = handle;

            public IntPtr Handle { get; }

            public bool ShowStartSharingConfirmation() => true;
        }

        /// <summary>Records what the view model asks of the page.</summary>
        private sealed class RecordingWebView : IWebViewComponent, IWebViewController
        {
            /// <summary>
            /// Entries are "navigate " or "script " followed by the argument, in call order.
            /// </summary>
            public List<string> Calls { get; } = new List<string>();

            /// <summary>
            /// The controller is the recorder itself, so calls made through the controller are
            /// recorded too.
            /// </summary>
            public IWebViewController Controller => this;

            public void Navigate(string source) => Calls.Add("navigate " + source);

            public object ExecuteScript(string javaScript)
            {
                Calls.Add("script " + javaScript);
                return null;
            }

            /// <summary>
            /// The events ignore subscribers and never fire.
            /// </summary>
            public event EventHandler<WebViewNavigationStartingEventArgs> NavigationStarting { add { } remove { } }
            public event EventHandler<WebViewContentLoadingEventArgs> ContentLoading { add { } remove { } }
            public event EventHandler<WebViewSourceUpdatedEventArgs> NavigationSourceUpdated { add { } remove { } }
            public event EventHandler<WebViewNavigationFailedEventArgs> NavigationFailed { add { } remove { } }
            public event EventHandler<WebViewNavigationCompletedEventArgs> NavigationCompleted { add { } remove { } }
            public event EventHandler<WebViewWebMessageReceivedEventArgs> WebMessageReceived { add { } remove { } }
            public Uri Source { get; set; }
            public bool IsContentLoaded => false;
            public bool CanGoBack => false;
            public bool CanGoForward => false;
            /// <summary>
            /// Every other member throws NotSupportedException, so any page use beyond
            /// Navigate(string) and ExecuteScript fails the test.
            /// </summary>
            public void GoBack() => throw new NotSupportedException();
            public void GoForward() => throw new NotSupportedException();
            public object InvokeMethod(string scriptName) => throw new NotSupportedException();
            public Task<object> InvokeMethodAsync(string scriptName) => throw new NotSupportedException();
            public object InvokeMethod(string scriptName, params object[] args) => throw new NotSupportedException();
            public Task<object> InvokeMethodAsync(string scriptName, params object[] args) => throw new NotSupportedException();
            public Task<object> ExecuteScriptAsync(string javaScript) => throw new NotSupportedException();
            public void Navigate(Uri source) => throw new NotSupportedException();
            public void NavigateToString(string text) => throw new NotSupportedException();
            public void NavigateToStream(Stream stream) => throw new NotSupportedException();
            public void Reload() => throw new NotSupportedException();
            public void Stop() => throw new NotSupportedException();
            public void AddHostObjectToScript(string name, object hostObject) => throw new NotSupportedException();
            public void RemoveHostObjectFromScript(string name) => throw new NotSupportedException();
            public string GetHostObjectScriptingNamespace(string hostObjectName) => throw new NotSupportedException();
            public string GetHostObjectScriptingMethod(string hostObjectName, string methodName) => throw new NotSupportedException();
            public void Harden() => throw new NotSupportedException();
        }
    }

    internal static class TaskTimeout
    {
        /// <summary>
        /// Waits at most ten seconds and fails if the task hasn't finished by then. Otherwise it
        /// awaits the task to return its result or rethrow its error.
        /// </summary>
        public static async Task<T> TimeoutAfter<T>(this Task<T> task)
        {
            Assert.Same(task, await Task.WhenAny(task, Task.Delay(TimeSpan.FromSeconds(10))));
            return await task;
        }
    }
}
