/*
 * Drives the send-report package through a React host the way script would, with problem reports
 * uploaded to an HttpListener on loopback. The constructor builds per-test Logs and Crash folders
 * under a unique temp root and starts the server. It then points the package's LogUploadHostUri
 * setting at that server by reflection and creates and resumes the host; Dispose tears all of it
 * down. Serve records each request's method, path and body in order. Outcome events from
 * script-bound calls are queued as "name:payload" strings, which NextLogsUploadedEvent reads. The
 * onRequest hook lets a test hold an upload open while it acts.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ReactNative;
using ReactNative.Bridge;
using SeldaNix.SendReportHandler.DTOs;
using Xunit;

namespace SeldaNix.SendReportHandler.Tests
{
    /// <summary>
    /// Each test does the React host's part for the package; reports go to a server on 127.0.0.1.
    /// </summary>
    public sealed class SendReportHandlerPackageTests : IDisposable
    {
        /// <summary>
        /// The module name used by every host.Invoke call in these tests.
        /// </summary>
        private const string Module = "SendReportHandlerNativeComponent";

        private readonly string logs;
        private readonly string crashes;
        private readonly HttpListener server = new HttpListener();
        private readonly string address;
        /// <summary>
        /// Requests in arrival order, each as its method plus path and query paired with its body
        /// text; the server loop writes them and the tests read them.
        /// </summary>
        private readonly ConcurrentQueue<KeyValuePair<string, string>> received = new ConcurrentQueue<KeyValuePair<string, string>>();
        /// <summary>
        /// Filled by the context's event handler on whatever thread raises it, and drained with a
        /// timeout by NextLogsUploadedEvent.
        /// </summary>
        private readonly BlockingCollection<string> events = new BlockingCollection<string>();
        private readonly ReactInstanceManager host;

        /// <summary>Runs for each request before it is answered with 200.</summary>
        private Action onRequest = () => { };

        public SendReportHandlerPackageTests()
        {
            // A fresh GUID-named root keeps repeated or parallel runs from sharing folders, and
            // Dispose removes the whole root.
            var root = Path.Combine(Path.GetTempPath(), "seldanix-022-" + Guid.NewGuid().ToString("N"));
            logs = Directory.CreateDirectory(Path.Combine(root, "Logs")).FullName;
            crashes = Directory.CreateDirectory(Path.Combine(root, "Crash")).FullName;

            var port = FreePort();
            address = $"http://127.0.0.1:{port}/upload";
            // The prefix covers the whole port, while the settings address adds the upload path
            // that the requests must carry.
            server.Prefixes.Add($"http://127.0.0.1:{port}/");
            server.Start();
            Task.Run(Serve);

            // The report server's address is the LogUploadHostUri setting: pointed at this server.
            var settings = (ApplicationSettingsBase)typeof(SendReportHandlerPackage).Assembly
                .GetType("SeldaNix.SendReportHandler.Properties.Settings").GetProperty("Default").GetValue(null);
            // Settings.Default is a static singleton, so this value holds for the whole test
            // process and not only for this instance.
            settings["LogUploadHostUri"] = address;

            host = new ReactInstanceManager(new[] { new SendReportHandlerPackage(new SendReportConfiguration { LogsFolder = logs, CrashDumpOutputPath = crashes }) });
            var context = host.CreateReactContext();
            // Each script-bound call is recorded as its first two arguments, the event name and
            // its payload, joined by a colon.
            context.JavaScriptModuleInvoked += (sender, e) => events.Add($"{e.Arguments[0]}:{e.Arguments[1]}");
            // OnResume puts the host in the resumed state before any test invokes the module.
            host.OnResume();
        }

        public void Dispose()
        {
            host.OnDestroy();
            server.Close();
            // The parent of the Logs folder is the temp root, so both folders and their files are
            // deleted at once.
            Directory.Delete(Path.GetDirectoryName(logs), true);
        }

        private static int FreePort()
        {
            // Binding to port 0 lets the OS pick a free loopback port, which is read back and
            // released for the HttpListener to use.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private async Task Serve()
        {
            while (server.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // Closing the listener in Dispose makes this wait throw, and returning ends
                    // the loop.
                    context = await server.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return;
                }

                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    received.Enqueue(new KeyValuePair<string, string>(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery, reader.ReadToEnd()));
                }

                // The hook runs before the response is closed, so a blocking hook keeps the
                // uploader waiting on this request.
                onRequest();
                context.Response.StatusCode = 200;
                context.Response.Close();
            }
        }

        private string NextLogsUploadedEvent()
        {
            // Each TryTake waits up to 20 seconds and events with other names are skipped; the
            // first match returns the text after the first colon, so
            // "SendReportHandler_LogsUploaded:showSuccess" gives "showSuccess".
            while (events.TryTake(out var item, 20000))
            {
                if (item.StartsWith("SendReportHandler_LogsUploaded:"))
                {
                    return item.Substring(item.IndexOf(':') + 1);
                }
            }

            // Returning text instead of throwing turns a missing event into an assertion mismatch
            // that shows what was expected.
            return "timed out";
        }

        /// <summary>
        /// The report goes as a single-element argument array; its category, identity and summary
        /// show up in the upload query and in the comment file.
        /// </summary>
        private JArray Report() => new JArray(new JObject
        {
            ["category"] = "blue",
            ["identity"] = "user@example.org",
            ["summary"] = "audio dropped"
        });

        [Fact]
        public void ProblemReportWithLogsAndCrashDumpIsSentToTheServerAndTheFilesAreRemoved()
        {
            File.WriteAllText(Path.Combine(logs, "app.log"), "log line");
            File.WriteAllText(Path.Combine(crashes, "crash.dmp"), "dump");

            host.Invoke(Module, "sendReport", Report());

            // Waiting for the outcome event first means every upload has finished before the
            // recorded requests are read.
            Assert.Equal("showSuccess", NextLogsUploadedEvent());
            var requests = received.ToArray();
            Assert.Equal(3, requests.Length);
            // Logs go first, then crash dumps, then the summary as comment.txt. Each is a PUT
            // whose query carries the file name, the category as type, a timestamp and the
            // URL-encoded identity.
            Assert.StartsWith("PUT /upload?filename=app.log&type=blue&timestamp=", requests[0].Key);
            Assert.Contains("&email=user%40example.org", requests[0].Key);
            Assert.Equal("log line", requests[0].Value);
            Assert.StartsWith("PUT /upload?filename=crash.dmp", requests[1].Key);
            Assert.Equal("dump", requests[1].Value);
            Assert.StartsWith("PUT /upload?filename=comment.txt", requests[2].Key);
            Assert.Equal("audio dropped", requests[2].Value);
            // A complete send removes the uploaded log and dump files.
            Assert.Empty(Directory.GetFiles(logs));
            Assert.Empty(Directory.GetFiles(crashes));
        }

        [Fact]
        public void CancelStopsTheReportBeforeTheNextFileAndKeepsTheFiles()
        {
            File.WriteAllText(Path.Combine(logs, "a.log"), "first");
            File.WriteAllText(Path.Combine(logs, "b.log"), "second");
            var firstArrived = new ManualResetEventSlim();
            var cancelled = new ManualResetEventSlim();
            // The first upload is recorded and then held for up to 10 seconds, until cancel has
            // been sent.
            onRequest = () =>
            {
                firstArrived.Set();
                cancelled.Wait(10000);
            };

            host.Invoke(Module, "sendReport", Report());
            Assert.True(firstArrived.Wait(10000));
            // Cancel is invoked while the first file's request is still unanswered, so it lands
            // before the second file starts.
            host.Invoke(Module, "cancel", new JArray());
            cancelled.Set();

            Assert.Equal("showCancelled", NextLogsUploadedEvent());
            // Only the held request reached the server, and both log files stay on disk after a
            // cancelled send.
            Assert.Single(received);
            Assert.Equal(2, Directory.GetFiles(logs).Length);
        }

        [Fact]
        public void DeletingLogsAndCrashReportsRemovesOnlyTheirOldFiles()
        {
            var old = DateTime.Now.AddDays(-10);
            var files = new Dictionary<string, DateTime>
            {
                [Path.Combine(logs, "old.log")] = old,
                [Path.Combine(logs, "new.log")] = DateTime.Now,
                [Path.Combine(logs, "old_dolbyStateDump.zip")] = old,
                [Path.Combine(crashes, "old.dmp")] = old,
                [Path.Combine(crashes, "new.dmp")] = DateTime.Now,
                [Path.Combine(crashes, "old.txt")] = old
            };
            foreach (var file in files)
            {
                File.WriteAllText(file.Key, "x");
                File.SetLastWriteTime(file.Key, file.Value);
            }

            // Both calls get the argument 3; the old files are ten days old and the new ones
            // current.
            host.Invoke(Module, "deleteLogs", new JArray(3));
            host.Invoke(Module, "deleteCrashReports", new JArray(3));

            var deadline = DateTime.Now.AddSeconds(10);
            // The old log and the old dump are polled for up to 10 seconds, since the deletion may
            // finish after Invoke returns.
            while ((File.Exists(Path.Combine(logs, "old.log")) || File.Exists(Path.Combine(crashes, "old.dmp"))) && DateTime.Now < deadline)
            {
                Thread.Sleep(50);
            }

            // The old .log and .dmp files are removed, while the old dolby state dump archive in
            // Logs, the old .txt in Crash and both new files survive.
            Assert.Equal(new[] { "new.log", "old_dolbyStateDump.zip" }, Directory.GetFiles(logs).Select(Path.GetFileName).OrderBy(name => name));
            Assert.Equal(new[] { "new.dmp", "old.txt" }, Directory.GetFiles(crashes).Select(Path.GetFileName).OrderBy(name => name));
        }
    }
}
