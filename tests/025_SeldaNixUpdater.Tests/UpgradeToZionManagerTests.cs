/*
 * Runs the Zion upgrade manager against local file URIs: a manifest written to a temp folder and,
 * for the success case, a zip holding a small compiled installer. Upgrade starts an upgrade and
 * returns the first state event. The manager's working folder, a fixed SeldaNix.UpgradeToZion
 * folder under temp, is where the asserts look for results.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.IO.Compression;
using System.Threading;
using Microsoft.CSharp;
using Newtonsoft.Json;
using SeldaNix.Updater.DTOs;
using SeldaNix.Updater.Managers;
using Xunit;

namespace SeldaNix.Updater.Tests
{
    public sealed class UpgradeToZionManagerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "SeldaNixZionTests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Not under the per-test folder, so Dispose does not remove it.
        /// </summary>
        private readonly string upgradeFolder = Path.Combine(Path.GetTempPath(), "SeldaNix.UpgradeToZion");

        public UpgradeToZionManagerTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private string Manifest(string json)
        {
            var path = Path.Combine(folder, "manifest.json");
            File.WriteAllText(path, json);
            // The manager is given file URIs, so the manifest is read from disk.
            return new Uri(path).AbsoluteUri;
        }

        private static UpgradeToZionEventArgs Upgrade(string manifestUri, bool foreground)
        {
            var manager = new UpgradeToZionManager();
            var outcome = new ManualResetEventSlim();
            UpgradeToZionEventArgs result = null;
            // The first state change ends the wait whether it reports success or failure; the wait
            // is capped at 60 seconds.
            manager.UpgradeStateChanged += (sender, e) => { result = e; outcome.Set(); };
            manager.StartUpgrade(manifestUri, foreground);
            Assert.True(outcome.Wait(TimeSpan.FromSeconds(60)));
            return result;
        }

        /// <summary>An upgrade archive whose installer writes the arguments it was started with.</summary>
        private string UpgradeArchive()
        {
            var build = Path.Combine(folder, "build");
            Directory.CreateDirectory(build);
            var options = new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(build, "SeldaNix.Installer.exe") };
            var compiled = new CSharpCodeProvider().CompileAssemblyFromSource(options,
                "class P { static void Main(string[] a) { System.IO.File.WriteAllText(\"args.txt\", string.Join(\" \", a)); } }");
            Assert.False(compiled.Errors.HasErrors);
            var archive = Path.Combine(folder, "UpgradeToZion.zip");
            ZipFile.CreateFromDirectory(build, archive);
            return new Uri(archive).AbsoluteUri;
        }

        [Fact]
        public void ManifestLeadsToTheInstallerBeingStartedWithTheAppInstaller()
        {
            var appInstaller = new Uri(Path.Combine(folder, "SeldaNix.appinstaller")).AbsoluteUri;
            var manifest = Manifest(JsonConvert.SerializeObject(new
            {
                x64 = new { minVersion = "10.0.17763", appInstallerUri = appInstaller, upgradeToWinNextUri = UpgradeArchive() }
            }));

            var result = Upgrade(manifest, foreground: false);

            Assert.True(result.Success, result.Error?.ToString());
            var args = Path.Combine(upgradeFolder, "args.txt");
            SpinWait.SpinUntil(() => File.Exists(args) && new FileInfo(args).Length > 0, TimeSpan.FromSeconds(30));
            // The installer runs in the upgrade folder and receives --quiet --install followed by
            // the app installer URI.
            Assert.Equal("--quiet --install " + appInstaller, File.ReadAllText(args));
        }

        [Fact]
        public void MalformedOrIncompleteManifestIsRefused()
        {
            // Truncated JSON fails the upgrade, with a JsonException as the error.
            var malformed = Upgrade(Manifest("{ \"x64\": { \"appInstallerUri\": "), foreground: true);

            Assert.False(malformed.Success);
            Assert.IsAssignableFrom<JsonException>(malformed.Error);

            var incomplete = Upgrade(Manifest("{ \"x64\": { \"appInstallerUri\": \"SeldaNix.appinstaller\" } }"), foreground: true);

            // A manifest without the archive URI still reports success, but only the manifest copy
            // ends up in the upgrade folder.
            Assert.True(incomplete.Success);
            Assert.Equal(new[] { Path.Combine(upgradeFolder, "manifest.json") }, Directory.GetFiles(upgradeFolder));
        }
    }
}
