/*
 * Runs the update manager against a local releases folder and a fake install root inside a unique
 * temp folder. The constructor seeds the root with an installed app-1.0.0 folder and, through the
 * Settings singleton, makes the updater use that root. Publish adds zipped release packages, plus
 * lines in the RELEASES index that UpdateAsync reads. Applied updates appear as new app-version
 * folders in the root. The restart test compiles a tiny program into two app folders and runs it
 * as a separate process.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CSharp;
using SeldaNix.Updater.DTOs;
using SeldaNix.Updater.Managers;
using SeldaNix.VideoEffects.DTOs;
using Xunit;

namespace SeldaNix.Updater.Tests
{
    public sealed class UpdateManagerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "SeldaNixUpdaterTests-" + Guid.NewGuid().ToString("N"));
        private readonly string releases;
        private readonly string root;

        public UpdateManagerTests()
        {
            releases = Directory.CreateDirectory(Path.Combine(folder, "releases")).FullName;
            root = Directory.CreateDirectory(Path.Combine(folder, "root")).FullName;
            // This folder stands for the installed version that published releases are compared
            // against.
            Directory.CreateDirectory(Path.Combine(root, "app-1.0.0"));
            // The application's own setting that points the updater at an install root.
            var settings = (SettingsBase)typeof(SeldaNixUpdateManager).Assembly
                .GetType("SeldaNix.Updater.Properties.Settings").GetProperty("Default").GetValue(null);
            // Settings.Default is shared across the test process, so these values stay set for
            // later tests as well.
            settings["OverrideUpdateExeLocation"] = true;
            settings["OverriddenUpdateExeLocation"] = root;
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Video effects data goes under the test folder, so Dispose removes it too.
        /// </summary>
        private SeldaNixUpdateManager CreateManager() => new SeldaNixUpdateManager(new UpdateConfiguration
        {
            VideoEffectsConfiguration = new VideoEffectsConfiguration { BaseDataFolder = Path.Combine(folder, "data") }
        });

        /// <summary>
        /// AppUrl is a local folder path rather than a web address; deltas stay off unless asked
        /// for.
        /// </summary>
        private UpdateSettings Settings(bool enableDeltaUpdates = false) =>
            new UpdateSettings { AppUrl = releases, EnableDeltaUpdates = enableDeltaUpdates };

        /// <summary>Publishes a release package holding SeldaNix.exe and lists it in RELEASES.</summary>
        private void Publish(string version, bool corrupt = false)
        {
            // Each package is a zip named SeldaNix-version-full.nupkg that holds only
            // SeldaNix.exe, whose text names the build.
            var name = $"SeldaNix-{version}-full.nupkg";
            var package = Path.Combine(releases, name);
            using (var zip = ZipFile.Open(package, ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("SeldaNix.exe").Open()))
            {
                writer.Write("build " + version);
            }

            string sha1;
            using (var hash = SHA1.Create())
            {
                // The RELEASES hash is the uppercase hex SHA-1 of the package bytes with the
                // dashes removed.
                sha1 = BitConverter.ToString(hash.ComputeHash(File.ReadAllBytes(package))).Replace("-", "");
            }
            // For a corrupt package one byte is appended after hashing and the listed size
            // subtracts it, so the index describes the original file while the downloaded file
            // differs.
            if (corrupt)
            {
                File.AppendAllText(package, "x");
            }
            // Each line reads "hash name size" and is appended, so several Publish calls build one
            // index.
            File.AppendAllText(Path.Combine(releases, "RELEASES"), $"{sha1} {name} {new FileInfo(package).Length - (corrupt ? 1 : 0)}\n");
        }

        [Fact]
        public async Task NewerReleaseIsAppliedThenTheAppIsUpToDate()
        {
            Publish("1.0.0");
            Publish("2.0.0");
            var phases = new List<string>();

            using (var manager = CreateManager())
            {
                // The callback receives each phase name with a percent; only the names are kept.
                var result = await manager.UpdateAsync(Settings(), (phase, percent) => phases.Add(phase));

                Assert.True(result.IsUpdated);
                Assert.Equal("2.0.0", result.Version);
                // The new version is unpacked into its own app-2.0.0 folder next to the installed
                // one.
                Assert.Equal("build 2.0.0", File.ReadAllText(Path.Combine(root, "app-2.0.0", "SeldaNix.exe")));
                // Distinct keeps first occurrences in order, so this checks the order of the
                // phases even if each is reported many times.
                Assert.Equal(new[] { "Checking", "Downloading", "Applying" }, phases.Distinct());

                // With 2.0.0 applied, a second check finds nothing newer; a null callback is
                // accepted.
                var again = await manager.UpdateAsync(Settings(), null);

                Assert.False(again.IsUpdated);
            }
        }

        [Fact]
        public async Task FailedUpdateWithDeltasIsRetriedOnceWithFullPackagesThenFails()
        {
            Publish("2.0.0", corrupt: true);
            var checks = 0;

            using (var manager = CreateManager())
            {
                await Assert.ThrowsAsync<InvalidDataException>(() =>
                    manager.UpdateAsync(Settings(enableDeltaUpdates: true), (phase, percent) => checks += phase == "Checking" && percent == 0 ? 1 : 0));
            }

            // Two attempts mean one retry after the first failure, and the failure that follows is
            // thrown as InvalidDataException.
            Assert.Equal(2, checks);
            // No app folder is left for the version that failed to apply.
            Assert.False(Directory.Exists(Path.Combine(root, "app-2.0.0")));
        }

        [Fact]
        public void RestartAfterAnUpdateStartsTheProgramFromTheNewestFolder()
        {
            // The same program in the installed folder and in the one an update applied: it notes its
            // folder in the install root, and the first start restarts through the update manager.
            const string source = @"using System; using System.IO;
                class P { static void Main() {
                    var folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
                    var started = Path.Combine(folder, "".."", ""started.txt"");
                    var first = !File.Exists(started);
                    File.AppendAllText(started, Path.GetFileName(folder) + ""\n"");
                    if (first) new SeldaNix.Updater.Managers.SeldaNixUpdateManager(new SeldaNix.Updater.DTOs.UpdateConfiguration()).RestartAsync().Wait();
                } }";
            // The test's own output folder supplies the updater assembly and its dependencies for
            // the compiled program.
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            foreach (var app in new[] { "app-1.0.0", "app-2.0.0" })
            {
                var folder = Directory.CreateDirectory(Path.Combine(root, app)).FullName;
                foreach (var library in Directory.GetFiles(bin, "*.dll"))
                {
                    File.Copy(library, Path.Combine(folder, Path.GetFileName(library)));
                }
                // Each compiled SeldaNix.exe references SeldaNix.Updater.dll and is written
                // straight into its app folder.
                var options = new CompilerParameters(new[] { Path.Combine(bin, "SeldaNix.Updater.dll") }, Path.Combine(folder, "SeldaNix.exe")) { GenerateExecutable = true };
                Assert.False(new CSharpCodeProvider().CompileAssemblyFromSource(options, source).Errors.HasErrors);
            }

            // Only the 1.0.0 copy is started, so a 2.0.0 entry in the log can come only from the
            // restart.
            Process.Start(Path.Combine(root, "app-1.0.0", "SeldaNix.exe")).WaitForExit();

            var log = Path.Combine(root, "started.txt");
            // The restarted process runs on its own, so the log is polled for up to 30 seconds
            // until it has a second line.
            SpinWait.SpinUntil(() => File.ReadAllLines(log).Length > 1, TimeSpan.FromSeconds(30));
            Assert.Equal(new[] { "app-1.0.0", "app-2.0.0" }, File.ReadAllLines(log));
        }

        [Fact]
        public async Task UpdateWithoutAnAppUrlIsRefused()
        {
            using (var manager = CreateManager())
            {
                // UpdateSettings with no AppUrl is rejected with ArgumentException.
                await Assert.ThrowsAsync<ArgumentException>(() => manager.UpdateAsync(new UpdateSettings(), null));
            }
        }
    }
}
