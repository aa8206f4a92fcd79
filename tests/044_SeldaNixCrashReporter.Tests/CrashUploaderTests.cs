/*
 * Runs the crash uploader against a local HttpListener. Each test gets its own temporary dump
 * folder and a listener on a free loopback port, and the upload URL setting is pointed at that
 * port. AnswerOnce waits for one request and answers with a chosen status. A test starts it before
 * uploading and awaits it afterwards to read the headers and JSON body. The tests check that the
 * newest dump goes out as an attachment of one error log, that Program.Main takes the folder first
 * and the secret second, and that an empty folder or a refused upload both count as failure.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using SeldaNix.CrashReporter.Properties;
using Xunit;

namespace SeldaNix.CrashReporter.Tests
{
    public class CrashUploaderTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance keeps one test's dumps out of another's; Dispose
        /// deletes it recursively.
        /// </summary>
        private readonly string dumpFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dumps-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly HttpListener server = new HttpListener();

        public CrashUploaderTests()
        {
            // Port 0 lets the OS choose a free loopback port, which is read back and released so
            // the HttpListener can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            server.Prefixes.Add($"http://127.0.0.1:{port}/");
            server.Start();
            // The uploader takes its endpoint from this setting, so it is set before any upload or
            // Program.Main call.
            Settings.Default.CrashUploadUrl = $"http://127.0.0.1:{port}/logs?Api-Version=1.0.0";
        }

        public void Dispose()
        {
            server.Close();
            Directory.Delete(dumpFolder, true);
        }

        private void WriteDump(string name, byte[] bytes, DateTime written)
        {
            string path = Path.Combine(dumpFolder, name);
            File.WriteAllBytes(path, bytes);
            // The write time decides which dump is newest: the first test makes old.dmp an hour
            // older and expects new.dmp's bytes.
            File.SetLastWriteTime(path, written);
        }

        private async Task<(HttpListenerRequest request, string body)> AnswerOnce(int status)
        {
            HttpListenerContext context = await server.GetContextAsync();
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            context.Response.StatusCode = status;
            context.Response.Close();
            return (context.Request, body);
        }

        [Fact]
        public async Task NewestDumpIsPostedAsAnAttachmentOfOneCrashLog()
        {
            WriteDump("old.dmp", new byte[] { 9, 9 }, DateTime.Now.AddHours(-1));
            WriteDump("new.dmp", new byte[] { 1, 2, 3, 4 }, DateTime.Now);
            // Started before the upload so the listener is already waiting when the POST arrives.
            var received = AnswerOnce(200);

            Assert.True(new CrashUploader().UploadMiniDump(dumpFolder, "app-secret-1"));

            var (request, body) = await received;
            Assert.Equal("POST", request.HttpMethod);
            Assert.Equal("app-secret-1", request.Headers["app-secret"]);
            Assert.False(string.IsNullOrEmpty(request.Headers["install-id"]));
            // The logs array holds the error log first, then an attachment whose errorId is the
            // error's id; data is the dump in Base64, so bytes 1,2,3,4 give AQIDBA==.
            var logs = (JArray)JObject.Parse(body)["logs"];
            Assert.Equal("managedError", (string)logs[0]["type"]);
            Assert.Equal("SeldaNix", (string)logs[0]["processName"]);
            Assert.Equal("errorAttachment", (string)logs[1]["type"]);
            Assert.Equal((string)logs[0]["id"], (string)logs[1]["errorId"]);
            Assert.NotEqual((string)logs[0]["id"], (string)logs[1]["id"]);
            Assert.Equal(Convert.ToBase64String(new byte[] { 1, 2, 3, 4 }), (string)logs[1]["data"]);
        }

        [Fact]
        public async Task ProgramUploadsTheDumpFolderGivenFirstWithTheSecretGivenSecond()
        {
            // With no dump yet Main returns 1; once a dump exists it returns 0.
            Assert.Equal(1, Program.Main(new[] { dumpFolder, "app-secret-2" }));

            WriteDump("crash.dmp", new byte[] { 5, 6 }, DateTime.Now);
            var received = AnswerOnce(200);

            Assert.Equal(0, Program.Main(new[] { dumpFolder, "app-secret-2" }));
            var (request, body) = await received;
            Assert.Equal("app-secret-2", request.Headers["app-secret"]);
            Assert.Equal(Convert.ToBase64String(new byte[] { 5, 6 }), (string)JObject.Parse(body)["logs"][1]["data"]);
        }

        [Fact]
        public async Task NoDumpSendsNothingAndARefusedUploadFails()
        {
            var received = AnswerOnce(500);

            Assert.False(new CrashUploader().UploadMiniDump(dumpFolder, "app-secret-1"));
            // With no dump nothing is posted, so the same pending request serves the second call.
            Assert.False(received.IsCompleted);

            WriteDump("crash.dmp", new byte[] { 7 }, DateTime.Now);
            Assert.False(new CrashUploader().UploadMiniDump(dumpFolder, "app-secret-1"));
            // The dump is posted, but the 500 reply makes UploadMiniDump return false.
            Assert.Same(received, await Task.WhenAny(received, Task.Delay(TimeSpan.FromSeconds(10))));
        }
    }
}
