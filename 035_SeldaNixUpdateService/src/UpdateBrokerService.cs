/*
 * Handles update requests for the hosting service. BeginUpdate checks the caller's URLs against
 * the semicolon-separated allowed-prefix setting, then runs an async update through an update
 * manager and logs its progress. ApplyUpdate kills running detector processes, runs the
 * video-effects module check, starts an external updater executable from the folder above the
 * entry assembly, and then calls the stop delegate supplied by the host. Both methods catch every
 * exception, log it and return a failure value (0, or an UpdateResult with IsUpdated false)
 * instead of throwing. Each call builds a new update configuration.
 */
using SeldaNix.Updater.Managers;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Updater.DTOs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using SeldaNix.UpdateService.Common;
using SeldaNix.UpdateService.Properties;
using SeldaNix.VideoEffects.DTOs;

namespace SeldaNix.UpdateService
{
    /// <summary>
    /// Contract which is exposed by Updater service
    /// </summary>
    public class UpdateBrokerService : IUpdateBrokerService
    {
        /// <summary>
        /// Hold the logger object
        /// </summary>
        private ILogger Logger { get; }
        
        /// <summary>
        /// Delegate for stop requesting.
        /// </summary>
        private readonly Action requestToStop;

        /// <summary>
        /// Service name
        /// </summary>
        private readonly string serviceName;

        /// <summary>
        /// White list URLs
        /// </summary>
        private static List<string> WhiteListUrl => Settings.Default.WhiteListUrl
            .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();

        /// <summary>
        /// Constructor 
        /// </summary>
        public UpdateBrokerService(Action stop, string serviceName, ILogger logger)
        {
            // Called by ApplyUpdate only after the external updater process has been started.
            requestToStop = stop;
            // Passed to the updater executable after the --serviceStartAndWait switch.
            this.serviceName = serviceName;
            Logger = logger;
        }

        /// <inheritdoc />
        public int ApplyUpdate()
        {
            try
            {
                Logger.Info("Apply previously downloaded Update");

                //Stop detector if it is running.
                StopAllDetectors();

                // Check for Video Effect updates
                using (SeldaNixUpdateManager updateModule = new SeldaNixUpdateManager(GenerateUpdateConfig()))
                {
                    updateModule.CheckUpdateVideoEffectsModule();
                }

                // GetFullPath collapses the "..": an entry assembly in C:\App\current\ gives
                // C:\App\Update.exe.
                string updater = Path.GetFullPath(Path.Combine(
                    Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), @"..\Update.exe"));
                Process process = Process.Start(updater, "--serviceStartAndWait " + serviceName);

                // If anything earlier throws, the catch returns 0 and this stop request never
                // happens, so the service keeps running.
                requestToStop.Invoke();
                // The caller gets the launched updater's process id; 0 means the update was not
                // applied.
                return process.Id;
            }
            catch (Exception e)
            {
                Logger.Error("Failed to apply update " + e.Message);
                return 0;
            }
        }

        /// <summary>
        /// Stop all detector before update.
        /// </summary>
        private void StopAllDetectors()
        {
            Logger.Info("Attempting to stop all detectors ");

            // Get the detector processes that are currently running
            Process[] detectors = Process.GetProcessesByName("SeldaNix.Detector");
            foreach (Process detector in detectors)
            {
                try
                {
                    // Each detector gets at most ten seconds to exit. The empty catch keeps the
                    // loop going when a process has already exited or cannot be killed.
                    detector.Kill();

                    // Wait before starting to check for updates.
                    detector.WaitForExit(10000);
                }
                catch { }
            }
        }

        /// <inheritdoc />
        public async Task<UpdateResult> BeginUpdate(UpdateSettings updateSettings)
        {
            try
            {
                Logger.Info("Begin Update Process");

                // Do validate for URLs given in the settings
                ValidateUpdateSettings(updateSettings);
                UpdateConfiguration updateConfiguration = GenerateUpdateConfig();
                // The await sits inside the using block, so the manager is disposed only after
                // UpdateAsync has finished.
                using (SeldaNixUpdateManager updateModule = new SeldaNixUpdateManager(updateConfiguration))
                {
                    // The progress callback only logs each phase with its percentage.
                    return await updateModule.UpdateAsync(updateSettings, (updatePhase, percentComplete) =>
                    {
                        Logger.Info($"{updatePhase}- {percentComplete}");
                    });
                }
            }
            catch (Exception e)
            {
                Logger.Error("Failed to Begin Update Process " + e.Message);
                // Validation failures (ArgumentException) also end up here, so the caller always
                // gets a result rather than an exception.
                return new UpdateResult { IsUpdated = false };
            }
        }

        /// <summary>
        /// Does some basic URL validations to avoid foreign sites
        /// </summary>
        private void ValidateUpdateSettings(UpdateSettings updateSettings)
        {
            if (!string.IsNullOrWhiteSpace(updateSettings.AppUrl) &&
                !WhiteListUrl.Any(url => updateSettings.AppUrl.ToLowerInvariant().StartsWith(url)))
            {
                Logger.Error("Not a valid App Update URL " +updateSettings.AppUrl);
                throw new ArgumentException("Not a valid update URL", nameof(updateSettings.AppUrl));
            }

            // The second URL follows the same rule, checked only after the first has passed.
            if (!string.IsNullOrWhiteSpace(updateSettings.VerizonLibraryUrl) &&
                !WhiteListUrl.Any(url => updateSettings.VerizonLibraryUrl.ToLowerInvariant().StartsWith(url)))
            {
                Logger.Error("Not a valid Video Update URL " + updateSettings.VerizonLibraryUrl);
                throw new ArgumentException("Not a valid update URL", nameof(updateSettings.VerizonLibraryUrl));
            }
        }

        /// <summary>
        /// Generates the Update configuration
        /// <returns>Updater configuration settings</returns>
        /// </summary>
        private static UpdateConfiguration GenerateUpdateConfig()
        {
            // The only value set is the video-effects data folder, which points at the
            // machine-wide data path.
            return new UpdateConfiguration
            {
                VideoEffectsConfiguration = new VideoEffectsConfiguration
                {
                    BaseDataFolder = SeldaNix.Common.App.Config.ApplicationConstants.BaseDataPathForMachine
                }
            };
        }
    }
}
