/*
 * Runs the update service end to end against a local release server. Each test instance gets a
 * fresh temp folder with a releases directory and an install root that already holds app-1.0.0. A
 * loopback HttpListener serves the releases directory. Through reflection, the service's settings
 * are pointed at that server's address and the updater's install root at the temp folder. Publish
 * writes a nupkg and appends its RELEASES line. BeginUpdate starts the service by calling its
 * non-public OnStart, asks it for an update through the broker proxy, and stops it in finally.
 */
using System;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading.Tasks;
using SeldaNix.Updater.DTOs;
using SeldaNix.UpdateService.Common;
using Xunit;

namespace SeldaNix.UpdateService.Tests
{
    public sealed class UpdateServiceTests : IDisposable
    {
        /// <summary>
        /// The GUID makes the folder unique to each test instance, since xUnit builds a new
        /// instance per test. Dispose deletes it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "SeldaNixUpdateServiceTests-" + Guid.NewGuid().ToString("N"));
        private readonly string releases;
        private readonly string root;
        private readonly HttpListener server = new HttpListener();
        private readonly string serverUrl;

        public UpdateServiceTests()
        {
            releases = Directory.CreateDirectory(Path.Combine(folder, "releases")).FullName;
            // Parent of app-1.0.0 is the install root, which starts with version 1.0.0 already
            // installed.
            root = Directory.CreateDirectory(Path.Combine(folder, "root", "app-1.0.0")).Parent.FullName;
            // A free port is found by binding to port 0 and releasing it, and the server then
            // listens on that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            serverUrl = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            server.Prefixes.Add(serverUrl);
            server.Start();
            Task.Run(() => Serve());

            // The service's own settings: its allowed update addresses, and the updater's install root.
            Setting(typeof(Updater).Assembly, "SeldaNix.UpdateService.Properties.Settings")["WhiteListUrl"] = serverUrl;
            // Setting reads the static Default instance of a settings class found by name, so
            // these assignments change the live settings that the service and updater read.
            var updaterSettings = Setting(typeof(UpdateSettings).Assembly, "SeldaNix.Updater.Properties.Settings");
            updaterSettings["OverrideUpdateExeLocation"] = true;
            updaterSettings["OverriddenUpdateExeLocation"] = root;
        }

        public void Dispose()
        {
            // Closing the listener makes GetContext throw, which ends the Serve loop.
            server.Close();
            Directory.Delete(folder, true);
        }

        private static SettingsBase Setting(Assembly assembly, string type) =>
            (SettingsBase)assembly.GetType(type).GetProperty("Default").GetValue(null);

        /// <summary>The release server: answers each request with the file of that name in the releases folder.</summary>
        private void Serve()
        {
            while (server.IsListening)
            {
                try
                {
                    var context = server.GetContext();
                    // Only the last path segment is used, so every request maps into the flat
                    // releases folder. For example, /x/RELEASES serves releases/RELEASES.
                    var file = Path.Combine(releases, Path.GetFileName(context.Request.Url.AbsolutePath));
                    context.Response.StatusCode = File.Exists(file) ? 200 : 404;
                    if (File.Exists(file))
                    {
                        var bytes = File.ReadAllBytes(file);
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    }
                    context.Response.Close();
                }
                catch (Exception)
                {
                    return;
                }
            }
        }

        /// <summary>Publishes a release package holding SeldaNix.exe and lists it in RELEASES.</summary>
        private void Publish(string version, bool wrongSha1 = false)
        {
            // Package names follow SeldaNix-<version>-full.nupkg, for example
            // SeldaNix-1.2.0-full.nupkg.
            var name = $"SeldaNix-{version}-full.nupkg";
            var package = Path.Combine(releases, name);
            // The writer and the archive are disposed at the end of this block, so the zip is
            // complete on disk before it is hashed below.
            using (var zip = ZipFile.Open(package, ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("SeldaNix.exe").Open()))
            {
                writer.Write("build " + version);
            }

            using (var sha1 = SHA1.Create())
            {
                // Uppercase hex of the package's SHA-1 with the dashes removed, which gives 40
                // characters.
                var hash = BitConverter.ToString(sha1.ComputeHash(File.ReadAllBytes(package))).Replace("-", "");
                // Each line reads "hash name size". Appending lets several Publish calls list
                // every release in one RELEASES file. With wrongSha1 the line carries a
                // 40-character string in place of the real hash.
                File.AppendAllText(Path.Combine(releases, "RELEASES"),
                    $"{(wrongSha1 ? new string('0', 40) : hash)} {name} {new FileInfo(package).Length}\n");
            }
        }

        private static void Call(Updater service, string method, params object[] args)
        {
            // OnStart and OnStop are protected service callbacks, so they are reached through
            // reflection.
            typeof(Updater).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, args);
        }

        /// <summary>Starts the service as the service host (mono-service or Windows) does and calls BeginUpdate through the proxy.</summary>
        private static async Task<UpdateResult> BeginUpdate(string appUrl)
        {
            using (var service = new Updater())
            {
                // The string[] is wrapped in its own object[] so that params passes it as the
                // single argument OnStart takes instead of spreading it.
                Call(service, "OnStart", new object[] { new string[0] });
                try
                {
                    using (var proxy = new UpdateBrokerServiceProxy())
                    {
                        return await proxy.BeginUpdate(new UpdateSettings { AppUrl = appUrl });
                    }
                }
                finally
                {
                    // Stopping in finally means the service is shut down even when the proxy call
                    // throws.
                    Call(service, "OnStop");
                }
            }
        }

        [Fact]
        public async Task StartedServiceAppliesTheNewestReleaseFromTheAllowedServer()
        {
            Publish("1.1.0");
            Publish("1.2.0");

            var result = await BeginUpdate(serverUrl);

            Assert.True(result.IsUpdated);
            // Of the two published releases the newest is applied, and 1.1.0 is skipped rather
            // than installed on the way.
            Assert.Equal("1.2.0", result.Version);
            Assert.Equal("build 1.2.0", File.ReadAllText(Path.Combine(root, "app-1.2.0", "SeldaNix.exe")));
            Assert.False(Directory.Exists(Path.Combine(root, "app-1.1.0")));
        }

        [Fact]
        public async Task ReleaseWithAWrongSha1OrFromAnAddressNotAllowedIsRefused()
        {
            Publish("1.2.0", wrongSha1: true);

            // The hash in RELEASES does not match the package, so nothing is installed.
            Assert.False((await BeginUpdate(serverUrl)).IsUpdated);
            Assert.False(Directory.Exists(Path.Combine(root, "app-1.2.0")));

            // This address differs from the WhiteListUrl set in the constructor, and the update is
            // refused.
            Assert.False((await BeginUpdate("http://127.0.0.1:9/releases")).IsUpdated);
        }
    }
}
