/*
 * At startup, checks whether a data folder for the current version exists and, if not, seeds it
 * from the newest older version folder. The storage path and version are read once in the static
 * constructor and shared by both public methods. Migrate picks the highest folder name that parses
 * as a version and copies its storage subfolder into the current version. It then runs the media
 * device conversion on the copy and deletes the other version folders in the background.
 */
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Managers.StorageMigrationActions;
using SeldaNix.Windows.Common.Utilities;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SeldaNix.Managers
{
    /// <summary>
    /// This helper has to be invoked at the start of the app
    /// It is a migration layer between versions, creating a copy
    /// of the old version under folder of the new version
    /// </summary>
    internal class StorageMigrationHelper
    {
        private static readonly ILogger Logger = new LazyLogger(nameof(StorageMigrationHelper));
        /// <summary>
        /// Both fields stay null if the lookup in the static constructor throws. An empty path is
        /// logged but still stored.
        /// </summary>
        private static readonly string _currentVersion;
        private static readonly string _storagePath;

        static StorageMigrationHelper()
        {
            try
            {
                _currentVersion = Common.App.Config.ApplicationConstants.ProductVersion;
                _storagePath = Common.App.Config.ApplicationConstants.BaseDataPath;
                
                if (string.IsNullOrEmpty(_storagePath))
                {
                    Logger.Error("Failed to get application data path for storage migration");
                    return;
                }

                Logger.Info($"StoragePath {_storagePath}, Version: {_currentVersion}");
            }
            catch (Exception e)
            {
                Logger.Error($"Cannot get storage location {e}");
            }
        }

        /// <summary>
        /// Migration is needed exactly when no folder named after the current version exists under
        /// the storage path.
        /// </summary>
        public static bool IsMigrationRequired()
        {
            var currentVersionFolderPath = Path.Combine(_storagePath, _currentVersion);
            return !Directory.Exists(currentVersionFolderPath);
        }

        public static bool Migrate()
        {
            try
            {
                // Folder names that aren't versions map to 0.0.0, so they never win the Max. The
                // query is lazy and is enumerated again by the cleanup task.
                var folders = Directory.EnumerateDirectories(_storagePath)
                                       .Select(x =>
                                       {
                                           try
                                           {
                                               return new Version(Path.GetFileName(x));
                                           }
                                           catch (Exception)
                                           {
                                               return new Version("0.0.0");
                                           }
                                       });

                // With no subfolders, Max returns null. For example, folders 1.2.0, 1.3.0 and logs
                // with a current version of 1.4.0 give 1.3.0.
                var previousFolder = folders.Max();
                var currentNuGetVersion = new Version(_currentVersion);

                // Returns true without copying when nothing older exists, so startup can continue.
                if (previousFolder == null || previousFolder.CompareTo(currentNuGetVersion) >= 0)
                {
                    Logger.Error("Cannot perform storage migration, previous folder is not found or this version is older");
                    return true;
                }

                var dest = Path.Combine(_storagePath, _currentVersion, Common.App.Config.ApplicationConstants.StorageFolderName);
                var source = Path.Combine(_storagePath, previousFolder.ToString(), Common.App.Config.ApplicationConstants.StorageFolderName);

                FileUtilities.DirectoryCopy(source, dest, true);

                // Runs on the copy, so the previous version's files stay unchanged. Its result is
                // not checked.
                CustomActions(dest);

                // Cleanup is not awaited, so Migrate returns before the deletion finishes. Because
                // folders is enumerated again here, the newly created current folder is listed as
                // well and is kept by the version comparison. A folder mapped to 0.0.0 is deleted
                // by that name, and a failed delete is only logged.
                Task.Run(() =>
                {
                    foreach (var folder in folders)
                    {
                        try
                        {
                            // keep the previous and the current folder
                            if (folder != previousFolder && folder.CompareTo(currentNuGetVersion) != 0)
                            {
                                Logger.Info($"Delete old folder: {folder}");
                                Directory.Delete(Path.Combine(_storagePath, folder.ToString()), true);
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"Cannot delete storage folder: {folder}, Exception: {e}");
                        }
                    }
                }).ConfigureAwait(false);

                return true;
            }
            catch (Exception e)
            {
                Logger.Error($"Cannot perform storage migration {e}");
                return false;
            }
        }

        private static void CustomActions(string storagePath)
        {
            MediaDevicesMigration1to2.Migrate(storagePath);
        }
    }
}
