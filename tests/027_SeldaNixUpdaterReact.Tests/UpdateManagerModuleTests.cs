/*
 * Tests the UpdaterManager React module through a host built from NativeUpdatePackage, and once
 * directly with a minimal update manager. Call waits up to 30 seconds for each promise because the
 * module settles them asynchronously. Answers about per-user or per-machine install depend on
 * where the test process itself runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ReactNative;
using ReactNative.Bridge;
using SeldaNix.Updater.DTOs;
using SeldaNix.Updater.Interfaces;
using SeldaNix.Updater.React;
using SeldaNix.VideoEffects.DTOs;
using Xunit;

namespace SeldaNix.Updater.React.Tests
{
    public class UpdateManagerModuleTests
    {
        private static ReactInstanceManager Host()
        {
            var host = new ReactInstanceManager(new[]
            {
                new NativeUpdatePackage(new UpdateConfiguration
                {
                    VideoEffectsConfiguration = new VideoEffectsConfiguration { BaseDataFolder = Path.Combine(Path.GetTempPath(), "SeldaNix") }
                })
            });
            host.CreateReactContext();
            return host;
        }

        private static Promise Call(ReactInstanceManager host, string method, JArray args)
        {
            // Invoke returns the promise that the module settles.
            var promise = host.Invoke("UpdaterManager", method, args);
            Assert.True(promise.Task.Wait(TimeSpan.FromSeconds(30)));
            return promise;
        }

        /// <summary>
        /// Per user unless the running program lies under Program Files (under Mono that folder is
        /// empty, so every location counts as per machine).
        /// </summary>
        private static bool RunsOutsideProgramFiles() =>
            !Process.GetCurrentProcess().MainModule.FileName.Contains(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));

        [Fact]
        public void InstalledAsUserIsReadFromTheInstallLocation()
        {
            var promise = Call(Host(), "isInstalledAsUser", new JArray());

            Assert.True(promise.IsResolved);
            // The module's answer matches this process's location: installed as user when it runs
            // outside Program Files.
            Assert.Equal(RunsOutsideProgramFiles(), promise.Value);
        }

        [Fact]
        public void PerMachineInstallWithoutTheUpdateServiceRefusesUpdateAndZionUpgrade()
        {
            // The rest of this test only holds for a per-machine location, so it stops here
            // otherwise.
            Assert.False(RunsOutsideProgramFiles());
            var host = Host();

            var service = Call(host, "isUpdateServiceInstalled", new JArray());
            // The settings travel as a JSON object, as they would from script.
            var update = Call(host, "update", new JArray(JObject.FromObject(new UpdateSettings { AppUrl = Path.GetTempPath() })));
            var upgrade = Call(host, "upgradeToZion", new JArray("file:///manifest.json", false));

            Assert.Equal(false, service.Value);
            Assert.True(update.IsRejected);
            Assert.Equal("Update Service not enabled", update.Message);
            Assert.True(upgrade.IsRejected);
            // Without the update service, a per-machine install rejects both the update and the
            // Zion upgrade with fixed messages.
            Assert.Equal("Upgrade to Zion for per-machine installation is not supported", upgrade.Message);
        }

        [Fact]
        public void RestartThatFailsRejectsThePromise()
        {
            // A bare ReactContext is enough when the module is handed its update manager directly.
            var module = new UpdateManagerModule(new ReactContext(), new FailingRestart());
            var promise = new Promise();

            module.restart(promise);

            Assert.True(promise.Task.Wait(TimeSpan.FromSeconds(30)));
            // The faulted task from RestartAsync ends as a rejected promise.
            Assert.True(promise.IsRejected);
        }

        /// <summary>An update manager whose restart fails, as it does when the updater program is missing.</summary>
        private sealed class FailingRestart : ISeldaNixUpdateManager
        {
            public bool IsUpdateServiceInstalled => false;
            /// <summary>
            /// Members that the restart test does not reach throw NotSupportedException.
            /// </summary>
            public Task<UpdateResult> UpdateAsync(UpdateSettings updateSettings, Action<string, int> progressCallback) => throw new NotSupportedException();
            public Task UpdateVirtualBackgroundModuleAsync(UpdateSettings updateSettings) => throw new NotSupportedException();
            /// <summary>
            /// Restart returns a faulted task instead of throwing, so the failure surfaces through
            /// the task.
            /// </summary>
            public Task RestartAsync() => Task.FromException(new FileNotFoundException("Update.exe"));
            public bool IsInstalledAsUser() => true;
            public void CheckUpdateVideoEffectsModule() { }
        }
    }
}
