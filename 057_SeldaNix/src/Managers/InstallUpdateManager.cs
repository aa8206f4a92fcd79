using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using SeldaNix.Common.App.Branding;
using SeldaNix.Common.App.Config;
using SeldaNix.Config;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Properties;
using SeldaNix.Updater.DTOs;
using SeldaNix.Updater.Utilities;
using SeldaNix.VideoEffects;
using SeldaNix.VideoEffects.DTOs;
using SeldaNix.VideoEffects.Managers;
using Squirrel;

namespace SeldaNix.Managers
{
    /// <summary>
    /// InstallUpdateManager
    /// </summary>
    internal static class InstallUpdateManager
    {
        /// <summary>
        /// The process id in the logger name keeps entries apart when several processes of the app
        /// log at the same time.
        /// </summary>
        private static readonly ILogger Logger = new LazyLogger($"{nameof(InstallUpdateManager)}({Process.GetCurrentProcess().Id})");

        /// <summary>
        /// Gets installer/updater settings
        /// </summary>
        public static InstallUpdateSettings Settings { get; private set; }

        /// <summary>
        /// Gets if squirrel settings present
        /// </summary>
        public static bool IsSquirrelAwareApp { get; private set; }

        /// <summary>
        /// Sets installer/updater settings
        /// </summary>
        public static void SetSettings(InstallUpdateSettings settings)
        {
            // A null argument throws before anything is stored, so the previous Settings stay in
            // place.
            Settings = settings ?? throw new ArgumentNullException(nameof(settings), "Failed to set installer/updater settings");
            InstallUpdateUtilities.SetSettings(Settings);
        }

        /// <summary>
        /// Run install/update logic
        /// </summary>
        public static void Run(string[] args)
        {
            try
            {
                // Branding is read once, before the hook is registered, so the update callback
                // uses this value.
                var branding = BrandingLoader.LoadBrandingData();

                // The update source is empty. Here the manager is only handed to UpdateShortcut
                // inside the update hook.
                using (var mgr = new UpdateManager(string.Empty))
                {
                    // This is set before HandleEvents because RestartApp relies on it. For
                    // Squirrel lifecycle arguments, Squirrel runs the matching callback and then
                    // exits the process.
                    IsSquirrelAwareApp = true;

                    Logger.Info("Subscribing to Handle Squirrel Events");
                    
                    // Only the post-update hook is supplied.
                    SquirrelAwareApp.HandleEvents(
                        onAppUpdate: v =>
                        {
                            Logger.Info($"Post-update to version {v} is started");

                            // With extended branding, shortcuts are left untouched and only the
                            // version recorded in the registry is updated.
                            if (!branding.IsExtendedBranding)
                            {
                                Logger.Info("Extended branding is not present. Will apply standard update procedure");

                                InstallUpdateUtilities.UpdateShortcut(mgr);
                                InstallUpdateUtilities.UpdateArp(v.ToString());
                            }
                            else
                            {
                                Logger.Info("Extended branding is available. Will apply only changes to version in registry");

                                InstallUpdateUtilities.UpdateArp(v.ToString(), applyShortcuts: false);
                            }
                        }
                    );
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Check first run flag
        /// </summary>
        /// <param name="args">Startup arguments</param>
        /// <returns>First run flag</returns>
        public static bool IsFirstRun(string[] args)
        {
            const string key = "--squirrel-firstrun";

            // This matches on Contains, not equality, so any argument that includes the key
            // counts. A null args array throws.
            var firstRun = args.FirstOrDefault(s => s.Contains(key));

            return !string.IsNullOrEmpty(firstRun);
        }

        /// <summary>
        /// Migrate application settings
        /// </summary>
        public static void MigrateApplicationSettings()
        {
            // A failed migration is only logged and startup carries on.
            var (success, error) = ApplicationSettingsHelper.MigrateApplicationSettings(Properties.Settings.Default, ConfigurationUserLevel.PerUserRoamingAndLocal);
            if (!success)
            {
                Logger.Error(error);
            }
        }

        /// <summary>
        /// Restart App
        /// </summary>
        public static void RestartApp()
        {
            // Restarts only after Run reached the Squirrel setup; otherwise this does nothing.
            if (IsSquirrelAwareApp)
            {
                //Sleep time before restart
                Thread.Sleep(5000);
                // Waits 5000 ms (5 s) before the restart.
                UpdateManager.RestartApp();
            }
        }

        /// <summary>
        /// Check/update video effects module
        /// </summary>
        public static void CheckUpdateVideoEffectsModule()
        {
            // Do not need to update per machine installer (will be updated during MSI->MSI upgrade)
            if (InstallUpdateUtilities.IsInstalledPerMachine())
                return;

            // Need to update only per user installation
            var updateManager = new VideoEffectsUpdateManager(new VideoEffectsConfiguration { BaseDataFolder = Settings.AppDataPath });
            // Settings must already be set through SetSettings, because the configuration above
            // reads Settings.AppDataPath outside this try.
            try
            {
                // When no update is available nothing is logged.
                if (updateManager.CheckForUpdate())
                {
                    if (updateManager.Update())
                    {
                        Logger.Info("Video effects module has been updated");
                    }
                    else
                    {
                        Logger.Warn("Video effects module was not updated");
                    }
                }
            }
            catch (Exception ex)
            {
                // Failed install/update for effects module is not critical.
                Logger.Error($"Failed to update video effects module - {ex}");
            }
        }

        /// <summary>
        /// Check if configuration is OK
        /// </summary>
        /// <returns>Flag if configuration was broken and re-installed</returns>
        private static bool CheckSettings()
        {
            var reinstallUserSettings = false;
            try
            {
                // If configuration is corrupted, app can't start - will trigger exception
                ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            }
            catch (ConfigurationErrorsException ex)
            {
                // The broken file's path can sit on the outer or the inner configuration
                // exception.
                var settingsFilePath = string.Empty;
                // Extract settings file path from the exception
                if (!string.IsNullOrEmpty(ex.Filename))
                {
                    settingsFilePath = ex.Filename;
                }
                else
                {
                    if (ex.InnerException is ConfigurationErrorsException innerException &&
                        !string.IsNullOrEmpty(innerException.Filename))
                    {
                        settingsFilePath = innerException.Filename;
                    }
                }

                // Deletion is attempted only when a path was found and the file exists.
                if (!string.IsNullOrEmpty(settingsFilePath) && File.Exists(settingsFilePath))
                {
                    var configFileInfo = new FileInfo(settingsFilePath);

                    if (configFileInfo.Directory == null)
                    {
                        Logger.Error("Configuration directory is not found");
                        throw new DirectoryNotFoundException("Configuration directory is not found");
                    }

                    // The watcher is created before the delete so that the deletion event cannot
                    // be missed.
                    var fileWatcher = new FileSystemWatcher(configFileInfo.Directory.FullName, configFileInfo.Name);
                    File.Delete(settingsFilePath);
                    reinstallUserSettings = true;

                    // Need to wait until file is deleted to make sure that our code will be executed.
                    // If not file wait, then app will be started before configuration re-installed --> app will crash
                    if (File.Exists(settingsFilePath))
                    {
                        // WaitForChanged has no timeout here and blocks until the delete is
                        // reported.
                        fileWatcher.WaitForChanged(WatcherChangeTypes.Deleted);
                    }
                }
            }

            // True only when a corrupted settings file was found and deleted.
            return reinstallUserSettings;
        }
    }
}
