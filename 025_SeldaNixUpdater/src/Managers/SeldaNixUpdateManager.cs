/*
 * Runs an application update as check, download and apply against the Squirrel release feed,
 * fetching the video effects libraries between download and apply. When an attempt that allowed
 * deltas fails, it retries once with full packages. The Squirrel manager sits in a field only
 * while UpdateAsync runs, which refuses a second concurrent update and lets Dispose release it.
 * Video effects work is also offered alone, as a download or an in-place check and update, always
 * through a fresh VideoEffectsUpdateManager built from the configuration.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Updater.DTOs;
using SeldaNix.Updater.Interfaces;
using SeldaNix.Updater.Utilities;
using SeldaNix.VideoEffects.DTOs;
using SeldaNix.VideoEffects.Managers;
using Squirrel;

namespace SeldaNix.Updater.Managers
{
    /// <summary>
    /// Updates the application through Squirrel and the video effects module through
    /// <see cref="VideoEffectsUpdateManager"/>; used in-process for per-user installs and by the
    /// update service for per-machine installs.
    /// </summary>
    public sealed class SeldaNixUpdateManager : ISeldaNixUpdateManager, IDisposable
    {
        /// <summary>
        /// Name the update service is installed under.
        /// </summary>
        private const string UpdateServiceName = "SeldaNixUpdater";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configuration">The update configuration</param>
        public SeldaNixUpdateManager(UpdateConfiguration configuration)
        {
            // A null configuration fails here rather than at the first video effects call.
            this.configuration = configuration ?? throw new ArgumentNullException(nameof(configuration), "The UpdateConfiguration argument is required!");
        }

        /// <inheritdoc />
        public bool IsUpdateServiceInstalled
        {
            get
            {
                try
                {
                    // Any failure to enumerate services is logged and reported as not installed.
                    return ServiceController.GetServices().Any(service => service.ServiceName == UpdateServiceName);
                }
                catch (Exception e)
                {
                    logger.Error($"Cannot list the installed services: {e.Message}");
                    return false;
                }
            }
        }

        /// <inheritdoc />
        public bool IsInstalledAsUser()
        {
            return !InstallUpdateUtilities.IsInstalledPerMachine();
        }

        /// <inheritdoc />
        public async Task<UpdateResult> UpdateAsync(UpdateSettings updateSettings, Action<string, int> progressCallback)
        {
            // Arguments are checked before the in-use check, so a bad call never touches a running
            // update.
            if (updateSettings == null)
            {
                throw new ArgumentNullException(nameof(updateSettings), "UpdateSettings argument is required!");
            }

            if (string.IsNullOrEmpty(updateSettings.AppUrl))
            {
                throw new ArgumentException("Application update URI was not specified!", nameof(updateSettings));
            }

            // A non-null field means another UpdateAsync is between creating and disposing its
            // manager.
            if (updateManager != null)
            {
                throw new InvalidOperationException("UpdateManager is still in use!");
            }

            // With deltas enabled, a failure is retried once using full packages only.
            var ignoreDeltaUpdates = !updateSettings.EnableDeltaUpdates;
            // The loop runs at most twice. A failure with deltas allowed passes the filter, sets
            // ignoreDeltaUpdates and loops again. A failure with deltas already ignored fails the
            // filter and propagates; the returns leave the loop.
            while (true)
            {
                try
                {
                    logger.Info("Requested update from: " + updateSettings.AppUrl);
                    var updatePhase = "Checking";
                    // The lambda captures updatePhase itself, so progress reported after each
                    // reassignment carries Checking, Downloading or Applying.
                    Action<int> progress = percent => progressCallback?.Invoke(updatePhase, percent);

                    string installDir = null;
                    string updateExe = null;
                    // With the override on, an empty install directory and the configured
                    // Update.exe path go to Squirrel; otherwise both stay null.
                    if (Properties.Settings.Default.OverrideUpdateExeLocation)
                    {
                        installDir = string.Empty;
                        updateExe = Properties.Settings.Default.OverriddenUpdateExeLocation ?? string.Empty;
                    }

                    updateManager = new UpdateManager(updateSettings.AppUrl, installDir, updateExe);
                    var info = await updateManager.CheckForUpdate(ignoreDeltaUpdates, progress).ConfigureAwait(false);
                    logger.Info($"Current version: {info.CurrentlyInstalledVersion?.Version}, available on server: {info.FutureReleaseEntry?.Version}");
                    // Equal versions count as no update, so an installed 2.1.0 with 2.1.0 on the
                    // server returns false without downloading.
                    if (info.FutureReleaseEntry.Version <= info.CurrentlyInstalledVersion.Version)
                    {
                        logger.Info("No available updates were found");
                        return new UpdateResult(false);
                    }

                    updatePhase = "Downloading";
                    await updateManager.DownloadReleases(info.ReleasesToApply, progress).ConfigureAwait(false);
                    // Runs after the app packages are downloaded and before they are applied; its
                    // own errors are logged inside and never stop the update.
                    await DownloadVideoEffectsUpdateAsync(updateSettings).ConfigureAwait(false);

                    updatePhase = "Applying";
                    // ApplyReleases receives the whole check result, so it installs the release
                    // the check found.
                    await updateManager.ApplyReleases(info, progress).ConfigureAwait(false);
                    logger.Info("Update was downloaded and successfully installed");
                    return new UpdateResult(true, info.FutureReleaseEntry.Version.ToString());
                }
                catch (Exception e) when (!ignoreDeltaUpdates)
                {
                    ignoreDeltaUpdates = true;
                    logger.Info($"Delta update cannot be applied, start full update: {e.Message}");
                }
                finally
                {
                    // Runs after every attempt, whether it returns, throws or is retried, so the
                    // next attempt or call starts with a null field.
                    updateManager?.Dispose();
                    updateManager = null;
                }
            }
        }

        /// <inheritdoc />
        public Task UpdateVirtualBackgroundModuleAsync(UpdateSettings updateSettings)
        {
            if (updateSettings == null)
            {
                throw new ArgumentNullException(nameof(updateSettings), "UpdateSettings argument is required!");
            }

            // Unlike the download inside UpdateAsync, failures here reach the caller.
            return DownloadVideoEffectsAsync(updateSettings);
        }

        /// <inheritdoc />
        public Task RestartAsync()
        {
            // Delegates to Squirrel's static helper; no manager instance is needed.
            return UpdateManager.RestartAppWhenExited();
        }

        /// <inheritdoc />
        public void CheckUpdateVideoEffectsModule()
        {
            // Check and update run synchronously, and every failure is logged rather than thrown.
            try
            {
                var videoEffectsUpdateManager = CreateVideoEffectsUpdateManager();
                if (videoEffectsUpdateManager.CheckForUpdate())
                {
                    if (videoEffectsUpdateManager.Update())
                    {
                        logger.Info("Video effects module has been updated");
                    }
                    else
                    {
                        logger.Warn("Video effects module was not updated");
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error($"Failed to update video effects module - {e}");
            }
        }

        /// <summary>
        /// Releases a Squirrel update manager that is still running
        /// </summary>
        public void Dispose()
        {
            // Also nulls the field so a later UpdateAsync is not refused as in use.
            updateManager?.Dispose();
            updateManager = null;
        }

        /// <summary>
        /// Downloads the video effects update; failures are logged and do not stop the app update.
        /// </summary>
        private async Task DownloadVideoEffectsUpdateAsync(UpdateSettings updateSettings)
        {
            try
            {
                if (await DownloadVideoEffectsAsync(updateSettings).ConfigureAwait(false))
                {
                    logger.Info("Video effects module update has been downloaded.");
                }
            }
            catch (Exception e)
            {
                logger.Error($"Failed to update video effects module - {e}");
            }
        }

        /// <summary>
        /// Downloads the video effects libraries named in the settings; a per-machine install only
        /// downloads libraries installed per machine.
        /// </summary>
        private Task<bool> DownloadVideoEffectsAsync(UpdateSettings updateSettings)
        {
            // The second argument is true exactly when the install is per machine.
            return CreateVideoEffectsUpdateManager().DownloadAsync(ToVideoEffectsUpdateSettings(updateSettings), !IsInstalledAsUser());
        }

        private VideoEffectsUpdateManager CreateVideoEffectsUpdateManager()
        {
            return new VideoEffectsUpdateManager(configuration.VideoEffectsConfiguration);
        }

        /// <summary>
        /// Copies each library's exclude flag, URL and version one to one; no value is checked
        /// here.
        /// </summary>
        private static VideoEffectsUpdateSettings ToVideoEffectsUpdateSettings(UpdateSettings updateSettings)
        {
            return new VideoEffectsUpdateSettings
            {
                ExcludePersonifyLibrary = updateSettings.ExcludePersonifyLibrary,
                PersonifyLibraryUrl = updateSettings.PersonifyLibraryUrl,
                PersonifyLibraryVersion = updateSettings.PersonifyLibraryVersion,
                ExcludeVerizonLibrary = updateSettings.ExcludeVerizonLibrary,
                VerizonLibraryUrl = updateSettings.VerizonLibraryUrl,
                VerizonLibraryVersion = updateSettings.VerizonLibraryVersion
            };
        }

        #region Private instance members

        private readonly UpdateConfiguration configuration;
        private readonly ILogger logger = new LazyLogger<SeldaNixUpdateManager>();
        /// <summary>
        /// Non-null only while an UpdateAsync attempt is running.
        /// </summary>
        private UpdateManager updateManager;

        #endregion
    }
}
