/*
 * Tests the video effects React module by invoking its methods by name through a
 * ReactInstanceManager built over VideoEffectsPackage. Each test instance gets its own temporary
 * data folder, created in the constructor and deleted in Dispose, so installs, downloads and
 * thumbnails never cross between tests. Module calls return promises: Settle waits for one to
 * finish, and Call also requires it to have resolved and returns its value. Install tests use zip
 * packages from MakePackage. Download tests use PackageServer, an HttpListener on a free loopback
 * port that can hold back its reply, which lets a cancellation arrive mid-download.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ReactNative;
using ReactNative.Bridge;
using SeldaNix.VideoEffects.DTOs;
using SeldaNix.VideoEffects.React;
using Xunit;

namespace SeldaNix.VideoEffects.Tests
{
    /// <summary>
    /// Calls the video effects module's React methods as the host does, on a data folder of its own.
    /// </summary>
    public sealed class VideoEffectsModuleTests : IDisposable
    {
        private const string Module = "VideoEffectsNativeComponent";
        /// <summary>
        /// The GUID in "N" format gives each test instance a folder of its own under the temp path.
        /// </summary>
        private readonly string baseFolder = Path.Combine(Path.GetTempPath(), "videoeffects-" + Guid.NewGuid().ToString("N"));
        private readonly ReactInstanceManager host;

        public VideoEffectsModuleTests()
        {
            Directory.CreateDirectory(baseFolder);
            // The package keeps all of its data under that folder, and the React context is
            // created before any module call.
            host = new ReactInstanceManager(new[] { new VideoEffectsPackage(new VideoEffectsConfiguration { BaseDataFolder = baseFolder }) });
            host.CreateReactContext();
        }

        public void Dispose()
        {
            // The host is destroyed before its data folder is deleted with everything in it.
            host.OnDestroy();
            Directory.Delete(baseFolder, true);
        }

        [Fact]
        public void ModuleIsInstalledFromAZipReportedWithItsVersionAndUninstalled()
        {
            // Call returns object, so a boxed false is compared with false.
            Assert.Equal(false, Call("isDalradexInstalled"));

            // The version argument matches the one written into the package's version.json. The
            // install resolves with the folder it extracted into.
            var installPath = (string)Call("installDalradexFromZipFile", MakePackage("2.1.0"), Version(2, 1, 0));

            Assert.StartsWith(baseFolder, installPath);
            Assert.True(File.Exists(Path.Combine(installPath, "effects.dll")));
            Assert.Equal(true, Call("isDalradexInstalled"));
            Assert.Equal(false, Call("isPersonifyInstalled"));
            Assert.Equal(installPath, Call("getDalradexInstallPath"));
            var version = (JObject)Call("getDalradexVersion");
            Assert.Equal(new Version(2, 1, 0, 0), version.ToObject<Version>());

            Assert.Equal(true, Call("uninstallDalradex"));

            Assert.Equal(false, Call("isDalradexInstalled"));
            Assert.False(Directory.Exists(installPath));
            // Once uninstalled, asking for the version rejects the promise.
            Assert.True(Settle("getDalradexVersion").IsRejected);
        }

        [Fact]
        public void PackageOfAnotherVersionIsRefusedAndTheInstalledOneRestored()
        {
            var installPath = (string)Call("installDalradexFromZipFile", MakePackage("1.0.0"), Version(1, 0, 0));

            // The package says 1.0.0 but 2.0.0 is asked for, so the install is refused with
            // ArgumentException.
            var refused = Settle("installDalradexFromZipFile", MakePackage("1.0.0"), Version(2, 0, 0));

            Assert.True(refused.IsRejected);
            Assert.IsType<ArgumentException>(refused.Error);
            // A package that cannot be extracted is refused too.
            var corrupt = Path.Combine(baseFolder, "corrupt.zip");
            File.WriteAllText(corrupt, "not a zip");
            Assert.True(Settle("installDalradexFromZipFile", corrupt, Version(2, 0, 0)).IsRejected);
            // After both refusals the 1.0.0 install is still in place, library included.
            Assert.Equal(true, Call("isDalradexInstalled"));
            Assert.Equal(new Version(1, 0, 0, 0), ((JObject)Call("getDalradexVersion")).ToObject<Version>());
            Assert.True(File.Exists(Path.Combine(installPath, "effects.dll")));
        }

        [Fact]
        public void PackageIsDownloadedFromAServerOnThisMachine()
        {
            var package = File.ReadAllBytes(MakePackage("3.0.0"));
            using (var server = new PackageServer(package))
            {
                var target = Path.Combine(baseFolder, "download.zip");

                // The download resolves with the target path it wrote to.
                Assert.Equal(target, Call("downloadDalradex", server.Url, target));

                // The file must match the served package byte for byte.
                Assert.Equal(package, File.ReadAllBytes(target));
            }
        }

        [Fact]
        public void InstallationCancelledDuringTheDownloadInstallsNothing()
        {
            using (var server = new PackageServer(File.ReadAllBytes(MakePackage("3.0.0"))))
            {
                // Hold makes the server wait after receiving the request, so the download is in
                // progress when cancellation comes.
                server.Hold = true;
                // The module is invoked directly, not through Call, because the promise must stay
                // pending while the test cancels.
                var install = host.Invoke(Module, "installDalradex", new JArray(server.Url, Version(3, 0, 0)));
                Assert.True(server.Requested.Wait(TimeSpan.FromSeconds(30)), "the package was not requested");

                Assert.Equal(true, Call("cancelDalradexInstallation"));
                // Release lets the server send its answer once the cancellation is in.
                server.Release.Set();

                Assert.True(install.Task.Wait(TimeSpan.FromSeconds(30)), "the installation did not end");
                Assert.True(install.IsResolved, install.ToString());
                // A cancelled install resolves with null rather than rejecting.
                Assert.Null(install.Value);
                Assert.Equal(false, Call("isDalradexInstalled"));
                // The downloaded package is deleted too.
                Assert.Empty(Directory.GetFiles(baseFolder));
            }
        }

        [Fact]
        public void ImageManagerRefusesAFileThatIsNotAnImageAndServesThumbnailsOfTheConfiguredSize()
        {
            var notImage = Path.Combine(baseFolder, "notes.txt");
            File.WriteAllText(notImage, "not an image");
            var image = Path.Combine(baseFolder, "beach.png");
            // The image file holds a single byte. The thumbnail served is the cached file's
            // content.
            File.WriteAllBytes(image, new byte[] { 1 });
            // A thumbnail the manager generated before, cached under the size it is configured with.
            File.WriteAllBytes(CachedThumbnail(image, 32, 18), Encoding.ASCII.GetBytes("png"));

            // The configured size 32x18 matches the size in the cached file's name.
            Assert.Equal(true, Call("configureImageManager", new JObject { ["Width"] = 32, ["Height"] = 18, ["KeepAspectRatio"] = true }));

            var refused = Settle("addImage", notImage);
            Assert.True(refused.IsRejected);
            // The rejection message names the detected type, text/plain.
            Assert.Contains("text/plain", refused.Message);
            Assert.Equal(0, Call("getImageCount", new JObject()));
            Assert.Empty((System.Collections.IEnumerable)Call("getImageCollection", new JObject { ["Count"] = -1 }));
            // Removing a path that was never added returns false and leaves the file on disk.
            Assert.Equal(false, Call("removeImage", notImage));
            Assert.True(File.Exists(notImage));

            var thumbnail = (JObject)Call("getImageThumbnail", image);
            // The thumbnail is the cached file's bytes in Base64.
            Assert.Equal(Convert.ToBase64String(Encoding.ASCII.GetBytes("png")), (string)thumbnail["thumbnail"]);
            Assert.Equal("image/png", (string)thumbnail["mimeType"]);
        }

        [Fact]
        public void ImagesSharingABaseNameAreServedThumbnailsOfTheirOwn()
        {
            var first = Path.Combine(baseFolder, "beach.png");
            // The second image has the same base name as the first but sits in a subfolder.
            var second = Path.Combine(Directory.CreateDirectory(Path.Combine(baseFolder, "holiday")).FullName, "beach.jpg");
            File.WriteAllBytes(first, new byte[] { 1 });
            File.WriteAllBytes(second, new byte[] { 2 });
            // The two cache names differ only in their hash part, since base name and size are the
            // same.
            File.WriteAllBytes(CachedThumbnail(first, 32, 18), Encoding.ASCII.GetBytes("first"));
            File.WriteAllBytes(CachedThumbnail(second, 32, 18), Encoding.ASCII.GetBytes("second"));

            Assert.Equal(true, Call("configureImageManager", new JObject { ["Width"] = 32, ["Height"] = 18, ["KeepAspectRatio"] = true }));

            Assert.Equal(Convert.ToBase64String(Encoding.ASCII.GetBytes("first")), (string)((JObject)Call("getImageThumbnail", first))["thumbnail"]);
            Assert.Equal(Convert.ToBase64String(Encoding.ASCII.GetBytes("second")), (string)((JObject)Call("getImageThumbnail", second))["thumbnail"]);
        }

        #region Helpers

        /// <summary>The file the thumbnail manager caches the image's thumbnail of this size in.</summary>
        private string CachedThumbnail(string image, int width, int height)
        {
            // The cache name joins the base name, the full path's string hash in hex, and the
            // size, as in beach-<hash>-32x18.png. Because the hash is taken from the full path,
            // files with the same name get different entries.
            var thumbnails = Directory.CreateDirectory(Path.Combine(baseFolder, @"VideoEffects\Thumbnails")).FullName;
            return Path.Combine(thumbnails, $"{Path.GetFileNameWithoutExtension(image)}-{image.GetHashCode():x}-{width}x{height}.png");
        }

        private Promise Settle(string method, params object[] args)
        {
            // The arguments are passed as a JArray in the order the React method takes them.
            var promise = host.Invoke(Module, method, new JArray(args));
            Assert.True(promise.Task.Wait(TimeSpan.FromSeconds(30)), method + " did not settle");
            return promise;
        }

        private object Call(string method, params object[] args)
        {
            var promise = Settle(method, args);
            // The failure message carries the promise and its error, so a rejection shows why.
            Assert.True(promise.IsResolved, method + " " + promise + " " + promise.Error);
            return promise.Value;
        }

        private static JObject Version(int major, int minor, int build)
        {
            // The keys are lowercase major, minor and build, the shape the install methods take.
            return new JObject { ["major"] = major, ["minor"] = minor, ["build"] = build };
        }

        /// <summary>
        /// Makes an effects package: its library and the version file the installer reads.
        /// </summary>
        private string MakePackage(string version)
        {
            // Each package gets a GUID name in a packages subfolder, so several packages can sit
            // side by side.
            var packages = Directory.CreateDirectory(Path.Combine(baseFolder, "packages")).FullName;
            var zip = Path.Combine(packages, Guid.NewGuid().ToString("N") + ".zip");
            // The ZipArchive owns the file stream and closes it when disposed, so the zip is
            // complete before its path is returned.
            using (var archive = new ZipArchive(File.Create(zip), ZipArchiveMode.Create))
            {
                using (var writer = new StreamWriter(archive.CreateEntry("version.json").Open()))
                {
                    // For version "2.1.0" this writes {"version":"2.1.0"}.
                    writer.Write("{\"version\":\"" + version + "\"}");
                }
                using (var writer = new StreamWriter(archive.CreateEntry("effects.dll").Open()))
                {
                    writer.Write("library " + version);
                }
            }
            return zip;
        }

        /// <summary>
        /// Serves one package over HTTP on 127.0.0.1, holding the answer back when asked to.
        /// </summary>
        private sealed class PackageServer : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();
            private readonly Task serving;

            public PackageServer(byte[] package)
            {
                // A TcpListener on port 0 is given a free port by the operating system, then
                // stopped so that the HttpListener can take that port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                var port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Url = $"http://127.0.0.1:{port}/effects.zip";
                listener.Prefixes.Add($"http://127.0.0.1:{port}/");
                listener.Start();
                // The server answers a single request, since GetContext is called only once.
                serving = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    Requested.Set();
                    if (Hold)
                    {
                        // A held reply waits at most thirty seconds for Release and is then sent
                        // anyway.
                        Release.Wait(TimeSpan.FromSeconds(30));
                    }
                    context.Response.ContentType = "application/zip";
                    context.Response.OutputStream.Write(package, 0, package.Length);
                    context.Response.Close();
                });
            }

            public string Url { get; }
            public bool Hold { get; set; }
            public ManualResetEventSlim Requested { get; } = new ManualResetEventSlim();
            public ManualResetEventSlim Release { get; } = new ManualResetEventSlim();

            public void Dispose()
            {
                // Release is set first, so a held reply stops waiting before the listener is
                // closed.
                Release.Set();
                listener.Close();
            }
        }

        #endregion
    }
}
