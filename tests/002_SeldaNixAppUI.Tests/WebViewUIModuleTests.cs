/*
 * Drives the web view module through a React instance host, the way script would call it, and
 * checks the resolved or rejected promises and the event names the module emits. Host builds a
 * fresh host, context and event queue for each test, and every script-module call on that context
 * adds its first argument to the queue. NextTerminalEvent drains the queue, skipping progress
 * events, until an outcome event arrives. The download tests point the module at PackageServer, a
 * loopback HTTP listener that serves one named file and answers 404 to any other path, so the
 * success and failure paths need no outside network.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ReactNative;
using ReactNative.Bridge;
using SeldaNix.AppUI.Modules.WebViewUI;
using SeldaNix.ReactExtensions.Abstract;
using Xunit;

namespace SeldaNix.AppUI.Tests
{
    public class WebViewUIModuleTests
    {
        /// <summary>
        /// The name the module is registered under; every Invoke below reaches the module through
        /// this string.
        /// </summary>
        private const string ModuleName = "WebViewUINativeComponent";

        /// <summary>Hands the web view module to the host, as the application's package does.</summary>
        private sealed class WebViewPackage : ReactNativePackageEx
        {
            protected override IReadOnlyList<INativeModule> CreateNativeModules() => new INativeModule[] { new WebViewUIModule(Context) };
        }

        /// <summary>
        /// Each call makes its own host, context and queue, so events from one test never reach
        /// another. The handler is attached as soon as the context exists, so no event raised by a
        /// later Invoke is missed.
        /// </summary>
        private static (ReactInstanceManager host, BlockingCollection<string> events) Host()
        {
            var host = new ReactInstanceManager(new[] { new WebViewPackage() });
            var context = host.CreateReactContext();
            var events = new BlockingCollection<string>();
            // Only the first argument is kept, cast to string; the tests treat it as the event
            // name.
            context.JavaScriptModuleInvoked += (s, e) => events.Add((string)e.Arguments[0]);
            return (host, events);
        }

        /// <summary>
        /// Returns the first queued name that is not a progress event, waiting up to 20 seconds for
        /// each item, so any number of progress events may come first. It gives null if a whole
        /// 20-second wait passes with nothing queued, and the caller's Assert.Equal then fails
        /// instead of hanging.
        /// </summary>
        private static string NextTerminalEvent(BlockingCollection<string> events)
        {
            while (events.TryTake(out var name, TimeSpan.FromSeconds(20)))
            {
                if (name != "webViewUI_ProgressChanged")
                {
                    return name;
                }
            }

            return null;
        }

        [Fact]
        public void RuntimeDetailsAreRead()
        {
            var (host, _) = Host();

            // The promise is checked straight after Invoke with no wait, so this call must settle
            // synchronously.
            var promise = host.Invoke(ModuleName, "getWebViewRuntimeDetails", new JArray());

            Assert.True(promise.IsResolved);
            var details = Assert.IsType<JObject>(promise.Value);
            // No web view runtime is installed on this machine.
            Assert.False((bool)details["isInstalled"]);
            Assert.False((bool)details["isFixedRuntime"]);
        }

        [Fact]
        public void RuntimePackageIsDownloadedFromTheGivenServer()
        {
            // A fixed seed gives the same 200000 bytes on every run, and the byte-for-byte compare
            // below shows that the whole body arrived.
            var package = new byte[200000];
            new Random(7).NextBytes(package);
            using (var server = new PackageServer("WebViewRuntime.msi", package))
            {
                var (host, events) = Host();
                // The download lands in the temp folder under the served name. Deleting an earlier
                // copy first keeps a stale file from passing the compare, and File.Delete does
                // nothing if the file is absent.
                var target = Path.Combine(Path.GetTempPath(), "WebViewRuntime.msi");
                File.Delete(target);

                // With extraction turned off, the outcome the test waits for is the download
                // event.
                host.Invoke(ModuleName, "downloadAndExtractWebView2",
                    new JArray(new JObject { ["baseDownloadPath"] = server.BaseAddress, ["extractAfterDownload"] = false }));

                Assert.Equal("webViewUI_Downloaded", NextTerminalEvent(events));
                Assert.Equal(package, File.ReadAllBytes(target));
            }
        }

        [Fact]
        public void AnUpdateCheckWithNoServerAddressIsRejected()
        {
            var (host, _) = Host();

            // The argument object has no baseDownloadPath, and the promise comes back rejected.
            var promise = host.Invoke(ModuleName, "canUpdateFixedWebView2Runtime", new JArray(new JObject()));

            Assert.True(promise.IsRejected);
        }

        [Fact]
        public void MissingPackageReportsDownloadFailed()
        {
            // The server offers only Other.msi, so any other package name the evergreen call asks
            // for gets 404, and the module reports that as a failed download even though
            // extraction was requested.
            using (var server = new PackageServer("Other.msi", new byte[] { 1 }))
            {
                var (host, events) = Host();

                host.Invoke(ModuleName, "downloadAndExtractEvergreenWebView2",
                    new JArray(new JObject { ["baseDownloadPath"] = server.BaseAddress, ["extractAfterDownload"] = true }));

                Assert.Equal("webViewUI_DownloadFailed", NextTerminalEvent(events));
            }
        }

        /// <summary>Serves one file over HTTP on 127.0.0.1; any other path gets 404.</summary>
        private sealed class PackageServer : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();

            public PackageServer(string fileName, byte[] content)
            {
                // Binding to port 0 makes the system pick a free loopback port. The probe is
                // stopped so that HttpListener can take that port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                var port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                BaseAddress = $"http://127.0.0.1:{port}/";
                listener.Prefixes.Add(BaseAddress);
                listener.Start();
                // Requests are handled one at a time on a pool thread for as long as the listener
                // is listening.
                Task.Run(() =>
                {
                    while (listener.IsListening)
                    {
                        HttpListenerContext ctx;
                        // Closing the listener in Dispose makes GetContext throw, which ends the
                        // loop and the task.
                        try { ctx = listener.GetContext(); } catch { return; }
                        // Only the path is compared, so a query string does not change the answer.
                        if (ctx.Request.Url.AbsolutePath == "/" + fileName)
                        {
                            // Setting the length before the write sends a fixed-length body.
                            ctx.Response.ContentLength64 = content.Length;
                            ctx.Response.OutputStream.Write(content, 0, content.Length);
                        }
                        else
                        {
                            ctx.Response.StatusCode = 404;
                        }

                        // Closing the response ends each exchange, for 200 and 404 alike.
                        ctx.Response.Close();
                    }
                });
            }

            public string BaseAddress { get; }

            public void Dispose() => listener.Close();
        }
    }
}
