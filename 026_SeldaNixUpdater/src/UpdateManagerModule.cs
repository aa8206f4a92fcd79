namespace SeldaNix.Updater
{
    using SeldaNix.Logging;
    using Newtonsoft.Json.Linq;
    using ReactExtensions.Events;
    using ReactNative.Bridge;
    using Squirrel;
    using System;
    using System.Threading.Tasks;
    using Utilities;

    /// <summary>
    /// React native module for updating.
    /// </summary>
    public sealed class UpdateManagerModule : ReactContextNativeModuleBase, ILifecycleEventListener
    {
        private UpdateManager _updateManager;
        private string _updatePhase;
        private readonly Logging.Interfaces.ILogger logger = new LazyLogger<NativeUpdatePackage>();

        /// <summary>
        /// Instantiates the <see cref="UpdateManagerModule"/> class.
        /// </summary>
        /// <param name="reactContext">The <see cref="ReactContext"/>.</param>
        public UpdateManagerModule(ReactContext reactContext) : base(reactContext)
        {
        }

        /// <summary>
        /// The name of the native module.
        /// </summary>
        public override string Name
        {
            get
            {
                return "UpdaterManager";
            }
        }

        /// <summary>
        /// Called when view is initialized.
        /// </summary>
        public override void Initialize()
        {
            Context.AddLifecycleEventListener(this);
        }

        /// <summary>
        /// Instructs the module to clean up its resources immediately before it
        /// is being destroyed.
        /// </summary>
        public void OnDestroy()
        {
            // Null when no update is running, since each update run disposes and clears its own
            // manager.
            _updateManager?.Dispose();
        }

        /// <summary>
        /// Called when host (activity/service) receives resume event.
        /// </summary>
        public void OnResume()
        {
        }

        /// <summary>
        /// Called when host (activity/service) receives suspend event.
        /// </summary>
        public void OnSuspend()
        {
        }

        /// <summary>
        /// Updates progress bar in react-native host.
        /// </summary>
        /// <param name="progress">Current value of progress.</param>
        private void SendProgress(int progress)
        {
            // Sent to the host as the NativeUpdate_ProgressChanged event; phase is whichever of
            // Checking, Downloading or Applying was set last.
            var payload = new JObject
            {
                { "phase", _updatePhase },
                { "progress", progress }
            };

            new ReactEvent("NativeUpdate_ProgressChanged").Dispatch(Context, payload);
            logger.Debug($"Phase: {_updatePhase}, progress: {progress}");
        }

        /// <summary>
        /// Tries to download, apply or install new version.
        /// </summary>
        /// <param name="uri">Base uri of application.</param>
        /// <param name="promise">Promise that will be rejected on failure.</param>
        private async Task StartUpdateProcess(string uri, IPromise promise)
        {
            // Starts with delta packages allowed; after the first failure the whole
            // check-download-apply sequence is retried once with full packages only.
            bool ignoreDeltaUpdates = false;

            // Runs at most twice: each pass either resolves and breaks, or fails; the second
            // failure rejects the promise and breaks.
            while (true)
            {
                try
                {
                    logger.Info($"Requested update from: {uri}");
                    _updatePhase = "Checking";
                    // A new manager is created on every pass because the finally block disposes
                    // the previous one; its non-null value also marks an update as in progress for
                    // update().
                    _updateManager = new UpdateManager(uri, null);

                    var info = await _updateManager.CheckForUpdate(ignoreDeltaUpdates, SendProgress).ConfigureAwait(false);
                    JObject result = new JObject();
                    logger.Info($"Current version: {info.CurrentlyInstalledVersion?.Version}, available on server: {info.FutureReleaseEntry?.Version}");

                    // Throws if the server has no release entry or nothing is installed yet; the
                    // exception then counts as a failed pass and triggers the full-package retry.
                    if (info.FutureReleaseEntry.Version <= info.CurrentlyInstalledVersion.Version)
                    {
                        logger.Info("No awailable updates were found");
                        result.Add("IsUpdated", false);
                    }
                    else
                    {
                        _updatePhase = "Downloading";
                        logger.Info("Update phase: Downloading");
                        // Only ReleasesToApply are fetched, which on the retry pass contains full
                        // packages rather than deltas.
                        await _updateManager.DownloadReleases(info.ReleasesToApply, SendProgress).ConfigureAwait(false);

                        _updatePhase = "Applying";
                        logger.Info("Update phase: Applying");
                        await _updateManager.ApplyReleases(info, SendProgress).ConfigureAwait(false);

                        result.Add("IsUpdated", true);
                        string resultVersion = info.FutureReleaseEntry.Version.ToString();
                        result.Add("Version", resultVersion);

                        logger.Info($"Update was downloaded and successfully installed");
                    }

                    promise.Resolve(result);
                    break;
                }
                catch (Exception e)
                {
                    // Any failure in the first pass, including network or version-check errors, is
                    // treated as a delta problem and retried once without deltas.
                    if (!ignoreDeltaUpdates)
                    {
                        ignoreDeltaUpdates = true;
                        logger.Info($"Delta update was downloaded, but cannot be applyed, start full update.");
                        continue;
                    }

                    logger.Error($"Cannot check update {e}");
                    promise.Reject(e);
                    break;
                }
                finally
                {
                    // Runs before continue as well as after resolve or reject, so the next pass or
                    // the next update() call starts with no manager.
                    _updateManager?.Dispose();
                    _updateManager = null;
                }
            }
            
        }

        /// <summary>
        /// Invokes native module method that any react-native app can dispatch.
        /// </summary>
        /// <param name="feedUri">Base uri of application.</param>
        /// <param name="promise">Promise that will be rejected on failure.</param>
        [ReactMethod]
        public async void update(string feedUri, IPromise promise)
        {
            // A non-null manager means a previous call is still checking, downloading or applying;
            // a second concurrent run is rejected rather than queued.
            if (_updateManager != null)
            {
                logger.Warn("UpdateManager is still in use!");
                promise.Reject(new InvalidOperationException("UpdateManager is still in use!"));
                return;
            }
            if (string.IsNullOrEmpty(feedUri))
            {
                logger.Error("URI for getting an update was not specified!");
                promise.Reject(new ArgumentNullException("URI for getting an update was not specified!"));
                return;
            }

            try
            {
                // Per-machine installs resolve with IsUpdated false instead of rejecting, so the
                // caller sees "no update" and not an error.
                if (InstallUpdateUtilities.IsInstalledPerMachine())
                {
                    logger.Info("Per-Machine installation has detected - update terminated.");
                    promise.Resolve(new JObject
                    {
                        { "IsUpdated", false }
                    });
                    return;
                }

                // Errors inside the update process are handled and reported to the promise there;
                // this catch only sees failures from the install-location check.
                await StartUpdateProcess(feedUri, promise).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                promise.Reject(new InvalidOperationException("IsInstalledPerMachine method throws an exception while getting process run path!"));
                logger.Error($"Cannot check update: {e}");
            }
        }

        /// <summary>
        /// Invokes native module method that any react-native app can dispatch.
        /// Restart application.
        /// </summary>
        /// <param name="promise">Promise. It will be resolved if success or rejected on failure.</param>
        [ReactMethod]
        public async void restart(IPromise promise)
        {
            logger.Info("Restarting application...");
            // Waits for the restart request to be registered before resolving, so the promise
            // confirms that step and not that a new process has started.
            try
            {
                await UpdateManager.RestartAppWhenExited().ConfigureAwait(false);
                promise.Resolve("Success");
            }
            catch (Exception e)
            {
                logger.Error($"Cannot restart application: {e}");
                promise.Reject(e);
            }
        }

        /// <summary>
        /// Invokes native module method that any react-native app can dispatch.
        /// Resolves whether the application is installed for the current user.
        /// </summary>
        /// <param name="promise">Promise resolved with the result of the check.</param>
        [ReactMethod]
        public void isInstalledAsUser(IPromise promise)
        {
            // Per-user is taken as the negation of the per-machine check; any exception from that
            // check escapes this method instead of rejecting the promise.
            bool installedAsUser = !InstallUpdateUtilities.IsInstalledPerMachine();
            logger.Info($"Is application installed in LocalAppData? - {installedAsUser}");
            promise.Resolve(installedAsUser);
        }
    }
}
