/*
 * Exposes application updating to JavaScript as the native module "UpdaterManager". The update
 * method validates its settings, skips per-machine installs and runs StartUpdateProcess, which
 * checks, downloads and applies releases through a Squirrel UpdateManager and reports progress as
 * NativeUpdate_ProgressChanged events. The updateManager field doubles as a busy flag: it is set
 * while an update attempt runs and cleared in a finally block, so a second update call during that
 * time is rejected. Video effects packages are fetched either alongside an application update or
 * alone through updateVirtualBackgroundModule, and their failures are only logged. Results go back
 * to JavaScript through promises.
 */
using System;
using System.Threading.Tasks;
using ReactNative.Bridge;
using SeldaNix.Updater.Utilities;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Squirrel;
using SeldaNix.Logging;
using SeldaNix.Updater.DTOs;
using SeldaNix.VideoEffects.Managers;
using SeldaNix.VideoEffects.DTOs;
using SeldaNix.ReactExtensions.Events;

namespace SeldaNix.Updater.React {
    /// <summary>
    /// Update manager native module.
    /// </summary>
    public sealed class UpdateManagerModule : ReactContextNativeModuleBase, ILifecycleEventListener {
        private readonly UpdateConfiguration configuration;
        private readonly ILogger logger = new LazyLogger<UpdateManagerModule>();
        /// <summary>
        /// Non-null only while StartUpdateProcess is running an attempt; update reads it to refuse
        /// overlapping calls, and OnDestroy disposes it if the app closes mid-update.
        /// </summary>
        private UpdateManager updateManager;
        /// <summary>
        /// Stage name ("Checking", "Downloading" or "Applying"), set before each Squirrel call so
        /// SendProgress can tag the progress callbacks it receives.
        /// </summary>
        private string updatePhase;

        /// <summary>
        /// Instantiates a <see cref="UpdateManagerModule" />.
        /// </summary>
        /// <param name="reactContext">The react context.</param>
        /// <param name="configuration">The update configuration.</param>
        public UpdateManagerModule(ReactContext reactContext, UpdateConfiguration configuration) : base(reactContext) {
            this.configuration = configuration ?? throw new ArgumentNullException(nameof(configuration), "The UpdateConfiguration argument is required!");
        }

        /// <summary>
        /// The name of the native module.
        /// </summary>
        public override string Name {
            get {
                // JavaScript looks this module up under this name, which differs from the class
                // name.
                return "UpdaterManager";
            }
        }

        #region public
        public override void Initialize() {
            // Registering is what lets OnDestroy run and dispose any update still in progress.
            Context.AddLifecycleEventListener(this);
        }

        public void OnDestroy() {
            updateManager?.Dispose();
        }

        public void OnResume() { }

        public void OnSuspend() { }

        [ReactMethod]
        public async void update(UpdateSettings updateSettings, IPromise promise) {
            // Without a promise there is no way to report back, so this throws instead of
            // rejecting.
            if(promise == null) {
                throw new ArgumentNullException(nameof(promise));
            }

            if(updateSettings == null) {
                logger.Error("UpdateSettings argument is null.");
                promise.Reject(new ArgumentNullException(nameof(updateSettings),"UpdateSettings argument is required!"));
                return;
            }

            if(string.IsNullOrEmpty(updateSettings.AppUrl)) {
                logger.Error("Application update URI was not specified!");
                promise.Reject(new ArgumentException("Application update URI was not specified!"));
                return;
            }

            // A non-null field means another update attempt is still running; rejecting here keeps
            // two UpdateManager instances from working at once.
            if (updateManager != null)
            {
                logger.Warn("UpdateManager is still in use!");
                promise.Reject(new InvalidOperationException("UpdateManager is still in use!"));
                return;
            }

            try
            {
                // Per-machine installs resolve with IsUpdated false instead of an error, so the
                // caller sees "no update" rather than a failure.
                if (InstallUpdateUtilities.IsInstalledPerMachine())
                {
                    logger.Info("Per-Machine installation has detected - update terminated.");
                    promise.Resolve(new JObject()
                    {
                        { "IsUpdated", false }
                    });
                    return;
                }

                // StartUpdateProcess settles the promise itself, on success and on failure.
                await StartUpdateProcess(updateSettings, promise).ConfigureAwait(false);

            }
            catch (Exception ex)
            {
                // Any exception that escapes the steps above is reported with this fixed message;
                // the original exception only goes to the log.
                promise.Reject(new InvalidOperationException("IsInstalledPerMachine method throws an exception while getting process run path!"));
                logger.Error($"Cannot check update: {ex}");
            }
        }

        [ReactMethod]
        public async void updateVirtualBackgroundModule(UpdateSettings updateSettings, IPromise promise) {
            if(promise == null) {
                throw new ArgumentNullException(nameof(promise));
            }

            if(updateSettings == null) {
                logger.Error("Failed to update virtual background package - UpdateSettings was not specified.");
                promise.Reject(new ArgumentNullException(nameof(updateSettings), "UpdateSettings argument is required!"));
                return;
            }

            // Both the URL and the version are required here, whereas during a full update a
            // missing one just skips the video effects step.
            if (string.IsNullOrWhiteSpace(updateSettings.VideoEffectsLibraryUrl) || (updateSettings.VideoEffectsLibraryVersion == null)) {
                logger.Error("Failed to update virtual background package - URI or version was not specified!");
                promise.Reject(new ArgumentException("Video effects update URI or version was not specified!"));
                return;
            }

            try {
                // DownloadVideoEffectsUpdateAsync logs its own failures and returns normally, so
                // the promise is resolved with null once it returns.
                await DownloadVideoEffectsUpdateAsync(updateSettings).ConfigureAwait(false);
                promise.Resolve(null);
            }
            catch (Exception ex) {
                logger.Error($"Failed to update virtual background - {ex}");
                promise.Reject("Failed to update virtual background", ex);
            }
        }

        [ReactMethod]
        public async void restart(IPromise promise) {
            logger.Info("Restarting application...");
            try {
                // A static Squirrel call, so it needs no update in progress and does not touch the
                // updateManager field.
                await UpdateManager.RestartAppWhenExited(null, null).ConfigureAwait(false);
                promise.Resolve("Success");
            }
            catch (Exception ex) {
                logger.Error($"Cannot restart application - {ex}");
                promise.Reject(ex);
            }
        }

        [ReactMethod]
        public void isInstalledAsUser(IPromise promise) {
            // True when the executable path is not under Program Files, that is, a per-user
            // install.
            var isUser = !InstallUpdateUtilities.IsInstalledPerMachine();
            logger.Info($"Is application installed in LocalAppData? - {isUser}");
            promise.Resolve(isUser);
        }
        #endregion

        #region private
        /// <summary>
        /// Send current progress
        /// </summary>
        /// <param name="progress">
        ///     number from 0 to 100
        /// </param>
        /// <remarks>
        ///     Calls js code.
        /// </remarks>
        private void SendProgress(int progress) {
            // Example payload while releases download: { "phase": "Downloading", "progress": 40 }.
            var args = new JObject
            {
                { "phase", updatePhase },
                { "progress", progress }
            };

            new ReactEvent("NativeUpdate_ProgressChanged").Dispatch(Context, args);
            logger.Debug($"Phase: {updatePhase}, progress: {progress}");
        }

        /// <summary>
        /// Update packages for new app version if exists
        /// </summary>
        /// <param name="updateSettings">
        ///     Update settings.
        /// </param>
        /// <param name="promise">
        ///     The promise to resolve with the update result.
        /// </param>
        private async Task StartUpdateProcess(UpdateSettings updateSettings, IPromise promise) {
            // EnableDeltaUpdates true starts with delta packages allowed; false goes straight to
            // full packages and allows a single attempt.
            bool ignoreDeltaUpdates = !updateSettings.EnableDeltaUpdates;

            // At most two passes: with EnableDeltaUpdates true, a failure in the first pass sets
            // ignoreDeltaUpdates and the loop retries with full packages; a failure with full
            // packages rejects the promise.
            while (true) {
                try {
                    var updateRequestUri = updateSettings.AppUrl;

                    logger.Info("Requested update from: " + updateRequestUri);

                    this.updatePhase = "Checking";

                    string installDir = null;

                    string updateExe = null;
                    // With the override setting on, installDir is an empty string and updateExe is
                    // the configured path (or empty); otherwise both stay null and are handed to
                    // the constructor as is.
                    if(Properties.Settings.Default.OverrideUpdateExeLocation) {
                        installDir = string.Empty;
                        updateExe = Properties.Settings.Default.OverriddenUpdateExeLocation ?? string.Empty;
                    }

                    // Stored in the field rather than a local, so update and OnDestroy can see
                    // that an attempt is in progress.
                    updateManager = new UpdateManager(updateRequestUri, installDir, updateExe);
                    var info = await updateManager.CheckForUpdate(ignoreDeltaUpdates, SendProgress).ConfigureAwait(false);

                    var result = new JObject();
                    logger.Info($"Current version: {info.CurrentlyInstalledVersion?.Version}, available on server: {info.FutureReleaseEntry?.Version}");
                    // Example: installed 1.2.0 with 1.2.0 on the server resolves with IsUpdated
                    // false; 1.3.0 on the server moves on to download and apply.
                    if (info.FutureReleaseEntry.Version <= info.CurrentlyInstalledVersion.Version) {
                        logger.Info("No awailable updates were found");
                        result.Add("IsUpdated", false);
                    } else {
                        this.updatePhase = "Downloading";
                        logger.Info("Update phase: Downloading");
                        await updateManager.DownloadReleases(info.ReleasesToApply, SendProgress).ConfigureAwait(false);
                        // Runs after the app releases are downloaded but before they are applied;
                        // its failures are logged inside and do not stop the app update.
                        await DownloadVideoEffectsUpdateAsync(updateSettings).ConfigureAwait(false);

                        this.updatePhase = "Applying";
                        logger.Info("Update phase: Applying");
                        await updateManager.ApplyReleases(info, SendProgress).ConfigureAwait(false);

                        result.Add("IsUpdated", true);

                        // The result then carries the new version string, e.g. { "IsUpdated":
                        // true, "Version": "1.3.0" }.
                        var updatedVersion = info.FutureReleaseEntry.Version.ToString();
                        result.Add("Version", updatedVersion);

                        logger.Info("Update was downloaded and successfully installed");
                    }
                    promise.Resolve(result);
                    break;
                }
                catch (Exception e) {
                    // Any exception in the pass counts here, whether it arose during checking,
                    // downloading or applying.
                    if (!ignoreDeltaUpdates) {
                        ignoreDeltaUpdates = true;
                        logger.Info("Delta update was downloaded, but cannot be applyed, start full update.");
                        continue;
                    }

                    logger.Error($"Cannot check update {e}");
                    promise.Reject(e);
                    break;
                }
                finally {
                    // Runs after every pass, including before the retry, so each retry builds a
                    // fresh UpdateManager and the field is null again once the promise is settled.
                    updateManager?.Dispose();
                    updateManager = null;
                }
            }
        }

        /// <summary>
        /// Downloads video effects update.
        /// </summary>
        private async Task DownloadVideoEffectsUpdateAsync(UpdateSettings updateSettings) {
            // Null settings return silently; a missing URL or version below is logged as not
            // scheduled.
            if (updateSettings == null) {
                return;
            }

            if (string.IsNullOrWhiteSpace(updateSettings.VideoEffectsLibraryUrl) || (updateSettings.VideoEffectsLibraryVersion == null)) {
                logger.Info("Video effects module not scheduled to be updated...");
                return;
            }

            try {
                logger.Info("Downloading video effects module update...");

                // A new manager per call, built from the package-wide VideoEffectsConfiguration.
                var videoEffectsUpdateManager = new VideoEffectsUpdateManager(configuration.VideoEffectsConfiguration);
                var videoEffectsUpdateSettings = new VideoEffectsUpdateSettings {
                    VideoEffectsLibraryUrl = updateSettings.VideoEffectsLibraryUrl,
                    VideoEffectsLibraryVersion = updateSettings.VideoEffectsLibraryVersion
                };

                // A false result, meaning nothing was downloaded, is only logged as a warning;
                // this method returns normally either way.
                if (await videoEffectsUpdateManager.DownloadAsync(videoEffectsUpdateSettings).ConfigureAwait(false)) {
                    logger.Info("Video effects module update has been downloaded.");
                } else {
                    logger.Warn("No video effects module update was downloaded.");
                }
            }
            catch (Exception ex) {
                // Exceptions stop here, so neither update nor updateVirtualBackgroundModule sees
                // them.
                logger.Error($"Failed to update video effects module - {ex}");
            }
        }
        #endregion
    }
}
