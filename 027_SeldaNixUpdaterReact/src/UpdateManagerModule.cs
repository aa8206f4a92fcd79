using System;
using System.Threading.Tasks;
using SeldaNix.ReactExtensions.Abstract;
using SeldaNix.ReactExtensions.Events;
using SeldaNix.Updater.DTOs;
using SeldaNix.Updater.Interfaces;
using SeldaNix.Updater.Managers;
using SeldaNix.Updater.Resources;
using SeldaNix.UpdateService.Common;
using SeldaNix.Logging;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using NLOG = SeldaNix.Logging.Interfaces.ILogger;

namespace SeldaNix.Updater.React
{
    /// <summary>
    /// Provides a React native bridge for an instance of <see cref="ISeldaNixUpdateManager"/>
    /// </summary>
    public sealed class UpdateManagerModule : ReactNativeModuleEx, ILifecycleEventListener
    {
        /// <summary>
        /// The dependency to delegate to
        /// </summary>
        public ISeldaNixUpdateManager UpdateManager
        {
            get => updateManager;
            set => SetUpdateManager(value);
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reactContext">The React context</param>
        /// <param name="configuration">The app info</param>
        public UpdateManagerModule(ReactContext reactContext, UpdateConfiguration configuration) : base(reactContext)
        {
            updateManager = new SeldaNixUpdateManager(configuration);
            // This module created the manager, so it owns it and disposes it in DestroyModule.
            shouldDisposeDependency = true;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reactContext">The React context</param>
        /// <param name="updateManager"><see cref="ISeldaNixUpdateManager"/></param>
        public UpdateManagerModule(ReactContext reactContext, ISeldaNixUpdateManager updateManager) : base(reactContext)
        {
            // shouldDisposeDependency stays false here, so the injected manager is not disposed by
            // this module.
            this.updateManager  = updateManager ?? throw new ArgumentNullException(nameof(updateManager), "The ISeldaNixUpdateManager argument is required!");
        }

        /// <summary>
        /// Friendly name of this module
        /// </summary>
        public override string Name => "UpdaterManager";

        /// <summary>
        /// Called when the view is ready for use.
        /// </summary>
        /// <remarks>Overridden just to add logging</remarks>
        public override void OnResume()
        {
            logger.Trace("Resuming module...");
            base.OnResume();
        }

        /// <summary>
        /// Called when the view is not visible
        /// </summary>
        /// <remarks>Overridden just to add logging</remarks>
        public override void OnSuspend()
        {
            logger.Trace("Suspending module...");
            base.OnSuspend();
        }

        /// <summary>
        /// Perform any final cleanup before an activity is destroyed. 
        /// </summary>
        /// <remarks>Overridden just to add logging</remarks>
        protected override void DestroyModule()
        {
            logger.Info("Destroying module...");
            // Only a manager this module built itself is disposed. One injected through the
            // constructor or the UpdateManager setter belongs to the caller and is left alone.
            if(shouldDisposeDependency && (updateManager is SeldaNixUpdateManager dependency))
            {
                dependency.Dispose();
            }
            base.DestroyModule();
        }
        
        /// <summary>
        /// Initiate an update, or delegate to update service and verify result
        /// </summary>
        /// <param name="updateSettings">The settings</param>
        /// <param name="promise"><see cref="IPromise"/></param>
        [ReactMethod]
        public async void update(UpdateSettings updateSettings, IPromise promise)
        {
            if (promise == null)
            {
                // A null promise throws out of an async void method, so no promise reports it. It
                // surfaces as an unobserved exception on the calling context.
                throw new ArgumentNullException(nameof(promise));
            }
            
            try
            {
                logger.Info($"Check for update requested - AppVersion[{updateSettings.AppVersion}], PersonifyLibraryVersion[{updateSettings.PersonifyLibraryVersion}, VerizonLibraryVersion[{updateSettings.VerizonLibraryVersion}");
                UpdateResult result;
                if (updateManager.IsInstalledAsUser())
                {
                    // Per-user installs update in-process and report their own progress through
                    // SendProgress. This branch is tried before the service even when the service
                    // is also installed.
                    result = await updateManager.UpdateAsync(updateSettings, SendProgress).ConfigureAwait(false);
                }
                else if (updateManager.IsUpdateServiceInstalled)
                {
                    logger.Info("Delegating to Update Service to Begin update process");
                    SendProgress("Downloading Updates", 25);
                    UpdateBrokerServiceProxy service = null;
                    try
                    {
                        service = new UpdateBrokerServiceProxy();
                        // The service path reports only the two fixed steps, 25 and 75. It never
                        // sends 100, so the script side has to treat the resolved promise as
                        // completion.
                        result = await service.BeginUpdate(updateSettings);
                    }
                    finally
                    {
                        // A failing Dispose is logged and swallowed so it cannot hide the update
                        // result or turn a finished update into a rejection.
                        try
                        {
                            service?.Dispose();
                        }
                        catch (Exception) // dispose failed
                        {
                            logger.Info("Failed to dispose UpdateBrokerServiceProxy");
                        }
                    }
                    SendProgress("Applying Updates and Restarting", 75);

                }
                else
                {
                    logger.Error("No Update service is running for this machine installation");
                    // A machine-wide install without the update service rejects with a plain
                    // message rather than an exception, and it never sends progress.
                    promise.Reject("Update Service not enabled");
                    return;
                }
                logger.Info($"Update result [{result.IsUpdated}, {result.Version}");
                // The result is serialized to a JObject because the bridge passes JSON-shaped
                // values back to the script side.
                promise.Resolve(JObject.FromObject(result));
            }
            catch(Exception e)
            {
                logger.Error($"Failed to while attempting to update: {e}");
                promise.Reject(new InvalidOperationException("Failed to while attempting to update", e));
            }
        }

        /// <summary>
        /// Updates the video effects module
        /// </summary>
        /// <param name="updateSettings">The settings</param>
        /// <param name="promise"><see cref="IPromise"/></param>
        [ReactMethod]
        public async void updateVirtualBackgroundModule(UpdateSettings updateSettings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                await updateManager.UpdateVirtualBackgroundModuleAsync(updateSettings).ConfigureAwait(false);
                promise.Resolve("Success");
            }
            catch (Exception exception)
            {
                logger.Error($"Failed to update update video effects module - {exception}");
                promise.Reject("Failed to update update video effects module", exception);
            }
        }
        
        /// <summary>
        /// Exposes Native call to the update manager to restart the application
        /// </summary>
        /// <param name="promise"><see cref="IPromise"/></param>
        [ReactMethod]
        public async void restart(IPromise promise)
        {
            logger.Info("Restarting application...");
            // If RestartAsync throws, the failure is logged and reported through the promise.
            try
            {
                await updateManager.RestartAsync().ConfigureAwait(false);
                promise.Resolve("Success");
            }
            catch (Exception exception)
            {
                logger.Error($"Failed to restart application: {exception}");
                promise.Reject(new InvalidOperationException("Failed to restart application", exception));
            }
        }

        /// <summary>
        /// Is the application installed per user?
        /// </summary>
        /// <param name="promise"><see cref="IPromise"/></param>
        [ReactMethod]
        public void isInstalledAsUser(IPromise promise)
        {
            var isInstalledAsUser = updateManager.IsInstalledAsUser();
            logger.Info($"Is application installed in LocalAppData? - {isInstalledAsUser}");
            promise.Resolve(isInstalledAsUser);
        }

        /// <summary>
        /// Is the Update Service installed?
        /// </summary>
        /// <param name="promise"></param>
        [ReactMethod]
        public void isUpdateServiceInstalled(IPromise promise)
        {
            promise.Resolve(updateManager.IsUpdateServiceInstalled);
        }

        /// <summary>
        /// Upgrades the app to Zion
        /// </summary>
        /// <param name="zionManifestUri">Zion download manifest url</param>
        /// <param name="promise">Promise</param>
        [ReactMethod]
        public void upgradeToZion(string zionManifestUri, bool foregroundUpgrade, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            if (string.IsNullOrWhiteSpace(zionManifestUri))
            {
                // A null, empty or whitespace-only manifest URI is reported as
                // ArgumentNullException, thrown before the try block, so the promise stays
                // unsettled.
                throw new ArgumentNullException(nameof(zionManifestUri));
            }

            try
            {
                logger.Info("Upgrade to Zion requested");

                // The upgrade is only supported for per-user installs. Machine-wide installs are
                // refused before any upgrade work starts.
                if (!updateManager.IsInstalledAsUser())
                {
                    promise.Reject("Upgrade to Zion for per-machine installation is not supported");
                    return;
                }

                UpgradeToZionManager upgradeToZionManager = new UpgradeToZionManager();
                upgradeToZionManager.StartUpgrade(zionManifestUri, foregroundUpgrade);
                // Resolving here means only that StartUpgrade returned, not that the upgrade
                // finished.
                promise.Resolve("Success");
            }
            catch (Exception exception)
            {
                logger.Error($"Failed to upgrade to Zion: {exception}");
                promise.Reject(new InvalidOperationException("Failed to upgrade to Zion", exception));
            }
        }

        /// <summary>
        /// Dispatches a native event containing progress updates
        /// </summary>
        /// <param name="updatePhase">The update phase</param>
        /// <param name="progress">The progress from 0-100%</param>
        private void SendProgress(string updatePhase, int progress)
        {
            // A null phase becomes an empty string so the event payload always carries a string
            // "phase" field.
            updatePhase = updatePhase ?? string.Empty;
            var eventData = new JObject
                            {
                                {"phase", updatePhase},
                                {"progress", progress}
                            };

            var progressEvent = new ReactEvent("NativeUpdate_ProgressChanged");
            progressEvent.Dispatch(Context, eventData);
            logger.Debug($"Phase: {updatePhase}, progress: {progress}");
        }
        
        private void SetUpdateManager(ISeldaNixUpdateManager dependency)
        {
            // A replacement manager is accepted only before the module is initialized and never
            // after it is destroyed, so calls already running keep a single manager.
            if(IsDestroyed)
            {
                throw new InvalidOperationException("Dependency cannot be set after the module has been destroyed");
            }

            if (IsInitialized)
            {
                throw new InvalidOperationException("Dependency cannot be set once the module is initialized");
            }

            updateManager = dependency ?? throw new ArgumentNullException(nameof(dependency), "Failed to set update manager dependency");
            // Managers set from outside are owned by the caller, so DestroyModule must not dispose
            // them.
            shouldDisposeDependency = false;
        }
        
        #region Private instance members

        private ISeldaNixUpdateManager updateManager;
        private bool                    shouldDisposeDependency = false;

        /// <summary>
        /// The logger will be configured lazily
        /// </summary>
        private readonly NLOG logger = new LazyLogger<UpdateManagerModule>();

        #endregion
    }
}
