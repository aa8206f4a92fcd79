/*
 * Drives the upload and download module against a local HttpListener, so real HTTP requests flow
 * without any outside server. The constructor makes a temp folder, gets a free loopback port by
 * briefly opening a TcpListener on port 0, starts the listener there, and records every script
 * event as "name payload" text; Dispose closes the listener and deletes the folder. Each test
 * starts a server task that answers a set number of requests, starts module calls through Call,
 * and waits on them with Settled, which allows fifteen seconds before failing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using SeldaNix.ApplicationCore.Modules;
using Xunit;

namespace SeldaNix.ApplicationCore.Tests
{
    /// <summary>
    /// Uploads and downloads against an HttpListener on 127.0.0.1, through the module as the host calls it.
    /// </summary>
    public class FileUploadManagerModuleTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "appcore-up-" + Guid.NewGuid().ToString("N"));
        private readonly HttpListener listener = new HttpListener();
        private readonly string prefix;
        private readonly List<string> events = new List<string>();
        private readonly ReactContext context = new ReactContext();

        public FileUploadManagerModuleTests()
        {
            Directory.CreateDirectory(root);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            // Port 0 lets the OS choose a free port; the probe is stopped so HttpListener can bind
            // that same port.
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            prefix = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(prefix);
            listener.Start();
            context.JavaScriptModuleInvoked += (s, e) =>
            {
                // The lock guards the list because the module may emit from other threads while a
                // test reads it.
                lock (events)
                {
                    events.Add($"{e.Arguments[0]} {e.Arguments[1]}");
                }
            };
        }

        public void Dispose()
        {
            listener.Close();
            Directory.Delete(root, true);
        }

        private static async Task<Promise> Settled(Promise promise)
        {
            await Task.WhenAny(promise.Task, Task.Delay(15000));
            Assert.True(promise.IsSettled, "The promise was not settled.");
            return promise;
        }

        [Fact]
        public async Task UploadsAndDownloadsReportProgressAndStatus()
        {
            var module = new FileUploadManagerModule(context);
            string source = Path.Combine(root, "report.txt");
            // 700000 bytes cycling through 0..250 (i mod 251), so a dropped or shifted chunk makes
            // the byte compare fail.
            byte[] content = Enumerable.Range(0, 700000).Select(i => (byte)(i % 251)).ToArray();
            File.WriteAllBytes(source, content);
            var received = new List<(string method, byte[] body)>();

            // Answers exactly three requests in order: two uploads whose bodies it stores, then a
            // GET to which it writes the same content back.
            var server = Task.Run(async () =>
            {
                for (int i = 0; i < 3; i++)
                {
                    var ctx = await listener.GetContextAsync();
                    var body = new MemoryStream();
                    ctx.Request.InputStream.CopyTo(body);
                    received.Add((ctx.Request.HttpMethod, body.ToArray()));
                    if (ctx.Request.HttpMethod == "GET")
                    {
                        ctx.Response.OutputStream.Write(content, 0, content.Length);
                    }
                    ctx.Response.Close();
                }
            });

            // Each call is awaited before the next starts, so the server sees a, b, c in turn. A
            // size limit of 0 does not stop the 700000-byte upload.
            var upload = await Settled(Call(p => module.uploadFile(prefix + "a", source, 0, p)));
            var withProgress = await Settled(Call(p => module.uploadFileWithProgress(prefix + "b", source, p)));
            string target = Path.Combine(root, "copy.txt");
            var download = await Settled(Call(p => module.downloadFileWithProgress(prefix + "c", target, content.Length, p)));
            await server;

            Assert.Equal(true, upload.Value);
            Assert.Equal("success", withProgress.Value);
            Assert.Equal("success", download.Value);
            // Both uploads must arrive as PUT with the full body.
            Assert.All(received.Take(2), r => { Assert.Equal("PUT", r.method); Assert.Equal(content, r.body); });
            Assert.Equal(content, File.ReadAllBytes(target));

            lock (events)
            {
                // 614400 is an intermediate count reported while uploading, below the 700000
                // total; the status event must report all 700000 bytes and a true result.
                Assert.Contains(events, e => e.StartsWith("FileUpload_Progress") && e.Contains("\"status\":\"uploading\"") && e.Contains("\"sentBytes\":614400"));
                Assert.Contains(events, e => e.StartsWith("FileUpload_Status") && e.Contains("\"result\":true") && e.Contains("\"transferredBytes\":700000"));
                Assert.Contains(events, e => e.StartsWith("FileDownload_Status") && e.Contains("\"result\":true"));
            }
        }

        [Fact]
        public async Task UploadErrorsRejectWithTheirCodes()
        {
            var module = new FileUploadManagerModule(context);
            string source = Path.Combine(root, "big.bin");
            File.WriteAllBytes(source, new byte[101]);

            var missing = await Settled(Call(p => module.uploadFile(prefix, Path.Combine(root, "none.bin"), 0, p)));
            // The 101-byte file is one byte over the limit of 100, so it rejects with
            // SizeLimitReached.
            var tooLong = await Settled(Call(p => module.uploadFile(prefix, source, 100, p)));

            Assert.Equal("FileNotFound", missing.Code);
            Assert.Equal("SizeLimitReached", tooLong.Code);

            // An upload cancelled as it starts leaves no cancel behind for the next one.
            context.JavaScriptModuleInvoked += (s, e) =>
            {
                // This handler is added beside the constructor's, and cancels on any uploading
                // progress event, so the cancel lands while the upload is running.
                if ($"{e.Arguments[0]} {e.Arguments[1]}".Contains("\"status\":\"uploading\""))
                {
                    module.cancelUpload();
                }
            };
            Assert.Equal("canceled", (await Settled(Call(p => module.uploadFileWithProgress(prefix, source, p)))).Value);
            await Task.Delay(500); // the upload clears its state just after it settles
            // A missing file makes this call reject; resolving "canceled" instead would mean the
            // earlier cancel was still pending.
            Assert.True((await Settled(Call(p => module.uploadFileWithProgress(prefix, Path.Combine(root, "none.bin"), p)))).IsRejected);
        }

        [Fact]
        public async Task CancelledDownloadResolvesCanceled()
        {
            var module = new FileUploadManagerModule(context);
            var requestArrived = new TaskCompletionSource<bool>();
            var cancelled = new TaskCompletionSource<bool>();
            // Sends 4096 of the 8192 bytes chunked and flushed, then holds the response open until
            // the test has cancelled, so the download is caught mid-transfer.
            var server = Task.Run(async () =>
            {
                var ctx = await listener.GetContextAsync();
                ctx.Response.SendChunked = true;
                ctx.Response.OutputStream.Write(new byte[4096], 0, 4096);
                ctx.Response.OutputStream.Flush();
                requestArrived.SetResult(true);
                await cancelled.Task;
                try
                {
                    ctx.Response.OutputStream.Write(new byte[4096], 0, 4096);
                    ctx.Response.Close();
                }
                catch (Exception)
                {
                    // The client may already have gone.
                }
            });

            var promise = Call(p => module.downloadFileWithProgress(prefix + "slow", Path.Combine(root, "slow.bin"), 8192, p));
            // Cancel only once the first bytes are out, so the module is already downloading.
            await requestArrived.Task;
            module.cancelDownload();
            // Lets the server write the rest or fail quietly if the client has gone.
            cancelled.SetResult(true);

            Assert.Equal("canceled", (await Settled(promise)).Value);
            await server;
        }

        /// <summary>
        /// Returns the promise without waiting, so a test can act before it settles.
        /// </summary>
        private static Promise Call(Action<Promise> call)
        {
            var promise = new Promise();
            call(promise);
            return promise;
        }
    }
}
