/*
 * Manages downloaded update packages for the Personify and Verizon video effects libraries.
 * Packages are stored as zip files with a bracketed version in the name, in
 * BaseDataFolder\VideoEffects\<library>. DownloadAsync fetches a package for each enabled library,
 * CheckForUpdate reports whether any package exists, and Update installs the highest version found
 * for each library and then removes the package files. GetInstallManager chooses the admin
 * installation manager when it reports installed and otherwise the per-user one. After a failed
 * download or install, this manager deletes that library's packages and asks the chosen manager to
 * uninstall.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.VideoEffects.DTOs;
using SeldaNix.VideoEffects.Interfaces;

namespace SeldaNix.VideoEffects.Managers
{
    public class VideoEffectsUpdateManager
    {
        /// <summary>
        /// Shared root for the per-library update folders, the legacy Personify update folder and
        /// the legacy module folder.
        /// </summary>
        private const string RootDirectory = "VideoEffects";
        private readonly ILogger logger;
        private readonly VideoEffectsConfiguration configuration;

        public VideoEffectsUpdateManager(VideoEffectsConfiguration configuration)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException(nameof(configuration));
            }

            // Every path built here starts from BaseDataFolder, so a blank value is rejected up
            // front.
            if (string.IsNullOrWhiteSpace(configuration.BaseDataFolder))
            {
                throw new ArgumentException("Base data folder configuration value must be specified", nameof(configuration.BaseDataFolder));
            }

            this.configuration = configuration;

            // Created without a logger facade.
            logger = new LazyLogger<VideoEffectsUpdateManager>();
        }

        /// <summary>
        /// Gets the directory of VideoEffects library updates.
        ///
        /// The updates are downloaded and found in this directory.
        /// </summary>
        public string GetUpdateDirectory(VideoEffectsLibrary library)
        {
            // Uses the enum name as the folder, for example BaseDataFolder\VideoEffects\Verizon.
            return Path.Combine(configuration.BaseDataFolder, RootDirectory, library.ToString());
        }

        /// <summary>
        /// Cleans up existing update files without updating the library.
        ///
        /// Cleaning up these files also makes way for a new update from the server.
        /// </summary>
        public void DeleteUpdates()
        {
            // For Personify this also deletes packages in the legacy root folder, because
            // FindAllUpdates includes that folder.
            DeleteUpdates(VideoEffectsLibrary.Personify);
            DeleteUpdates(VideoEffectsLibrary.Verizon);
        }

        /// <summary>
        /// Downloads VideoEffects Library update on download call.
        /// </summary>
        /// <param name="forceAdmin">Only download when the module is installed at admin level</param>
        public async Task<bool> DownloadAsync(VideoEffectsUpdateSettings updateSettings, bool forceAdmin = false)
        {
            // Because && binds tighter than ||, this reads as null settings, or both libraries
            // unusable, where a library is usable only if it is not excluded and has a URL and a
            // version. Example: with Personify excluded and Verizon given a URL and a version, the
            // second group is false and downloading proceeds.
            if (updateSettings == null || (updateSettings.ExcludePersonifyLibrary || string.IsNullOrWhiteSpace(updateSettings.PersonifyLibraryUrl) || updateSettings.PersonifyLibraryVersion == null) &&
                (updateSettings.ExcludeVerizonLibrary || string.IsNullOrWhiteSpace(updateSettings.VerizonLibraryUrl) || updateSettings.VerizonLibraryVersion == null))
            {
                logger.Info("Video effects module not scheduled to be updated...");
                return false;
            }

            bool updatesDownloaded = false;
            if (!updateSettings.ExcludePersonifyLibrary && !string.IsNullOrWhiteSpace(updateSettings.PersonifyLibraryUrl) && updateSettings.PersonifyLibraryVersion != null)
            {
                // The private overload catches its own failures, so the Verizon download below
                // still runs when this one fails; the result is true if either download succeeded.
                updatesDownloaded |= await DownloadAsync(VideoEffectsLibrary.Personify, updateSettings.PersonifyLibraryUrl, updateSettings.PersonifyLibraryVersion, forceAdmin).ConfigureAwait(false);
            }

            if (!updateSettings.ExcludeVerizonLibrary && !string.IsNullOrWhiteSpace(updateSettings.VerizonLibraryUrl) && updateSettings.VerizonLibraryVersion != null)
            {
                updatesDownloaded |= await DownloadAsync(VideoEffectsLibrary.Verizon, updateSettings.VerizonLibraryUrl, updateSettings.VerizonLibraryVersion, forceAdmin).ConfigureAwait(false);
            }

            return updatesDownloaded;
        }

        /// <summary>
        /// Finds all VideoEffects Libraries update and returns if any is found.
        /// </summary>
        /// <returns>
        /// true, if update is found
        /// </returns>
        public bool CheckForUpdate()
        {
            return FindAllUpdates(VideoEffectsLibrary.Personify)?.Count > 0
                || FindAllUpdates(VideoEffectsLibrary.Verizon)?.Count > 0;
        }

        /// <summary>
        /// Installs/updates VideoEffects library update
        /// </summary>
        /// <returns>
        /// true, if installed or udpated
        /// </returns>
        public bool Update()
        {
            var installed = false;
            installed |= Update(VideoEffectsLibrary.Personify);
            installed |= Update(VideoEffectsLibrary.Verizon);

            // Return whether or not an update occurred
            return installed;
        }

        /// <summary>
        /// Any exception, such as a malformed URI, a failure to create the folder or a failed
        /// transfer, sets forceUninstall, so the finally block deletes the packages and asks for an
        /// uninstall. The forceAdmin skip returns false without triggering that cleanup.
        /// </summary>
        private async Task<bool> DownloadAsync(VideoEffectsLibrary library, string uri, Version version, bool forceAdmin)
        {
            IVideoEffectsInstallationManager videoEffectsInstallManager = null;
            bool forceUninstall = false;
            bool result = false;
            try
            {
                logger.Info($"Downloading {library} video effects module update package...");
                videoEffectsInstallManager = GetInstallManager(library);

                if (forceAdmin && !videoEffectsInstallManager.IsInstalledPerMachine)
                {
                    logger.Info($"{library} video effects not installed at Admin level. Skipping video effects download");
                    return false;
                }

                EnsureUpdateDirectory(library);
                // Clears earlier packages for this library before the new one arrives; for
                // Personify this includes the legacy folder.
                DeleteUpdates(library);

                // Download new update package
                string combinedPath = Path.Combine(GetUpdateDirectory(library), string.Format("videoEffectsModule[{0}].zip", version));
                var webUri = new Uri(uri);
                await videoEffectsInstallManager.DownloadAsync(webUri, combinedPath).ConfigureAwait(false);

                result = true;
            }
            catch (Exception e)
            {
                logger.Error($"Failed to download video effects module update package - {e}");
                forceUninstall = true;
            }
            finally
            {
                if (forceUninstall)
                {
                    // If we didn't get an update, delete any existing updates to prevent side effects
                    DeleteUpdates(library);

                    // If not updated or no update found forcefully uninstall existing VideoEffects module
                    UninstallVideoEffectsModule(videoEffectsInstallManager);
                }
            }
            return result;
        }

        /// <summary>
        /// Picks the newest package and deletes the others. For Personify the legacy module files
        /// are removed first, and a failure there only logs a warning. If Install returns normally,
        /// updated is true, and that also covers the cancelled and already-installed cases handled
        /// inside Install.
        /// </summary>
        private bool Update(VideoEffectsLibrary library)
        {
            var updateFile = FindLatestUpdate(library, true);
            if (updateFile == null || string.IsNullOrWhiteSpace(updateFile.Item1) || updateFile.Item2 == null)
            {
                logger.Info($"No {library} video effects update package was found");
                return false;
            }

            logger.Info($"Updating {library} Video Effects Module");

            var videoEffectsInstallManager = GetInstallManager(library);

            bool uninstall = false;
            bool updated = false;

            // Uninstall old Personify libraries first
            if (library == VideoEffectsLibrary.Personify)
            {
                try
                {
                    UninstallLegacyPersonify();
                }
                catch (Exception e)
                {
                    logger.Warn($"Failed to uninstall old Personify library - {e}");
                }
            }

            try
            {
                // Install latest update package
                videoEffectsInstallManager.Install(updateFile.Item1, updateFile.Item2);
                updated = true;
            }
            catch (Exception e)
            {
                logger.Error($"Failed to update video effects module - {e}");
                uninstall = true;
            }
            finally
            {
                // Delete update files
                DeleteUpdates(library);
                // Runs after the packages are deleted, so it can usually remove the now empty
                // folder.
                DeleteUpdateDirectory(library);

                if (uninstall)
                {
                    // If not updated or no update found forcefully uninstall existing VideoEffects module
                    UninstallVideoEffectsModule(videoEffectsInstallManager);
                }
            }

            return updated;
        }

        private void DeleteUpdates(VideoEffectsLibrary library)
        {
            var updateFiles = FindAllUpdates(library);
            if (updateFiles.Count > 0)
            {
                logger.Info($"Deleteing all {library} video effects module updates...");
                DeleteUpdates(updateFiles);
            }
        }

        /// <summary>
        /// The non-recursive delete raises IOException if other files remain, and that case is
        /// ignored.
        /// </summary>
        private void DeleteUpdateDirectory(VideoEffectsLibrary library)
        {
            var path = GetUpdateDirectory(library);

            try
            {
                if (Directory.Exists(path))
                {
                    DirectoryInfo directory = new DirectoryInfo(path);
                    directory.Delete(false);
                }
            }
            catch (IOException) { }
            catch (Exception e)
            {
                logger.Error($"Unable to delete update directory {path} - {e}");
            }
        }

        /// <summary>
        /// Building the admin manager reads the registry in its constructor; only when it reports
        /// not installed is a per-user manager built instead.
        /// </summary>
        private IVideoEffectsInstallationManager GetInstallManager(VideoEffectsLibrary library)
        {
            IVideoEffectsInstallationManager videoEffectsInstallManager = new VideoEffectsAdminInstallationManager(configuration, library);
            if (!videoEffectsInstallManager.IsInstalled)
            {
                videoEffectsInstallManager = new VideoEffectsUserInstallationManager(configuration, library);
            }

            return videoEffectsInstallManager;
        }

        private void EnsureUpdateDirectory(VideoEffectsLibrary library)
        {
            try
            {
                var directoryInfo = new DirectoryInfo(GetUpdateDirectory(library));
                if (!directoryInfo.Exists)
                {
                    directoryInfo.Create();
                }
            }
            catch (Exception e)
            {
                logger.Error($"Failed to create update directory - {e}");
                throw;
            }
        }

        /// <summary>
        /// Takes the text between the first '[' and the last ']' of each name as the version.
        /// Versions compare numerically by component, so [1.10] beats [1.2]. Because the search
        /// starts from 0.0, a package named [0.0] is never picked. Any exception makes the method
        /// return null.
        /// </summary>
        private Tuple<string, Version> FindLatestUpdate(VideoEffectsLibrary library, bool deleteAllOtherUpdates)
        {
            try
            {
                List<FileInfo> updateFiles = FindAllUpdates(library);
                string foundFilePath = null;
                var latestVersion = new Version(0, 0);
                if (updateFiles.Count > 0)
                {
                    // Loop through all update files found
                    foreach (var updateFile in updateFiles)
                    {
                        var fileName = updateFile.Name;
                        var versionStart = fileName.IndexOf("[", StringComparison.Ordinal);
                        var versionEnd = fileName.LastIndexOf("]", StringComparison.Ordinal);
                        if (Version.TryParse(fileName.Substring(versionStart + 1, versionEnd - versionStart - 1),
                                out var version))
                        {
                            // Record path to file if this package has a greater version than any other previously found
                            if (version > latestVersion)
                            {
                                latestVersion = version;
                                foundFilePath = updateFile.FullName;
                            }
                        }
                    }

                    // latestVersion is never null here, so only the path decides.
                    if (!string.IsNullOrWhiteSpace(foundFilePath) && latestVersion != null)
                    {
                        if (deleteAllOtherUpdates)
                        {
                            // Leaves only the chosen package on disk.
                            DeleteUpdates(updateFiles, foundFilePath);
                        }
                        return new Tuple<string, Version>(foundFilePath, latestVersion);
                    }
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Brackets are literal in GetFiles patterns, where only * and ? are wildcards. Both
        /// searches cover only the top level, so the legacy root search does not descend into the
        /// per-library folders. If enumeration fails, the files found so far are returned, and the
        /// list is never null.
        /// </summary>
        private List<FileInfo> FindAllUpdates(VideoEffectsLibrary library)
        {
            var updateFiles = new List<FileInfo>();
            try
            {
                DirectoryInfo dir = new DirectoryInfo(GetUpdateDirectory(library));
                if (dir.Exists)
                {
                    // Search for all update files
                    updateFiles.AddRange(dir.GetFiles("*videoEffectsModule[*].zip"));
                }

                if (library == VideoEffectsLibrary.Personify)
                {
                    DirectoryInfo legacyDir = new DirectoryInfo(GetLegacyPersonifyUpdateDirectory());
                    if (legacyDir.Exists)
                    {
                        // Search for all update files from legacy Personify library dir
                        updateFiles.AddRange(legacyDir.GetFiles("*videoEffectsModule[*].zip"));
                    }
                }
            }
            catch (Exception e)
            {
                logger.Warn($"Failed to enumerate video effects updates - {e}");
            }

            return updateFiles;
        }

        private void DeleteUpdates(IReadOnlyCollection<FileInfo> updateFiles, string updateFileToPreserve)
        {
            if (updateFiles == null || updateFiles.Count == 0 ||
                string.IsNullOrWhiteSpace(updateFileToPreserve))
            {
                return;
            }

            // Remove update we don't want to delete from list before
            // deleting the files.
            List<FileInfo> filesToRemove = updateFiles.Where(x => !x.FullName.Equals(updateFileToPreserve)).ToList();
            DeleteUpdates(filesToRemove);
        }

        /// <summary>
        /// The first failed delete stops the loop, so the remaining files stay on disk.
        /// </summary>
        private void DeleteUpdates(IReadOnlyCollection<FileInfo> filesToRemove)
        {
            if (filesToRemove == null || filesToRemove.Count == 0)
            {
                return;
            }

            // Delete update files
            try
            {
                foreach (var updateFileToRemove in filesToRemove)
                {
                    File.Delete(updateFileToRemove.FullName);
                }
            }
            catch (Exception e)
            {
                logger.Warn($"Failed to delete updates - {e}");
            }
        }

        /// <summary>
        /// Does nothing when no manager was created, for example when GetInstallManager threw;
        /// failures are logged and not rethrown.
        /// </summary>
        private void UninstallVideoEffectsModule(IVideoEffectsInstallationManager installManager)
        {
            if (installManager == null)
            {
                return;
            }

            try
            {
                logger.Info("Forcing uninstall of video effects module...");
                installManager.Uninstall();
            }
            catch (Exception e)
            {
                logger.Error($"Failed to uninstall video effects module - {e}");
            }
        }

        private string GetLegacyPersonifyUpdateDirectory()
        {
            return Path.Combine(configuration.BaseDataFolder, RootDirectory);
        }

        /// <summary>
        /// Deletes only the DLLs and version.json in BaseDataFolder\VideoEffects\Module and leaves
        /// the folder and its other files. If the folder is missing, EnumerateFiles throws, and
        /// Update logs that as a warning.
        /// </summary>
        private void UninstallLegacyPersonify()
        {
            var directoryPath = Path.Combine(configuration.BaseDataFolder, RootDirectory, "Module");
            DirectoryInfo moduleDirectory = new DirectoryInfo(directoryPath);
            foreach (var dll in moduleDirectory.EnumerateFiles("*.dll"))
            {
                dll.Delete();
            }

            var versionFile = Path.Combine(directoryPath, "version.json");
            if (File.Exists(versionFile))
            {
                File.Delete(versionFile);
            }
        }
    }
}
