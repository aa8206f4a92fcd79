using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using SeldaNix.Logging;
using SeldaNix.VideoEffects.DTOs;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.VideoEffects.Managers
{
    /// <summary>
    /// VideoEffectsUpdateManager is a class that defines video effects update management semantics
    /// </summary>
    public class VideoEffectsUpdateManager
    {
        #region Variables

        /// <summary>
        /// Packages live under BaseDataFolder\VideoEffects. For example, "C:\Data" gives
        /// "C:\Data\VideoEffects".
        /// </summary>
        private const string RootDirectory = "VideoEffects";
        private readonly ILogger logger;
        private readonly VideoEffectsConfiguration configuration;

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a new instance of the VideoEffectsUpdateManager class
        /// </summary>
        /// <param name="configuration">The configuration to apply to the video effects update manager if necessary</param>
        public VideoEffectsUpdateManager(VideoEffectsConfiguration configuration) :this(configuration, null)
        {}

        /// <summary>
        /// Initializes a new instance of the VideoEffectsUpdateManager class
        /// </summary>
        /// <param name="configuration">The configuration to apply to the video effects update manager if necessary</param>
        /// <param name="loggerFacade">An instance of ILoggerFacade</param>
        public VideoEffectsUpdateManager(VideoEffectsConfiguration configuration, ILoggerFacade loggerFacade)
        {
            // Validate
            if (configuration == null)
            {
                throw new ArgumentNullException(nameof(configuration));
            }

            // Required because every update path is built from this folder.
            if (string.IsNullOrWhiteSpace(configuration.BaseDataFolder))
            {
                throw new ArgumentException("Base data folder configuration value must be specified", nameof(VideoEffectsConfiguration.BaseDataFolder));
            }

            // Initialize
            this.configuration = configuration;
            logger = new LazyLogger<VideoEffectsUpdateManager>(loggerFacade);
        }
        #endregion

        #region VideoEffectsUpdateManager Implementation

        /// <summary>
        /// Gets the update directory
        /// </summary>
        /// <returns>The path to the update directory</returns>
        public string UpdateDirectory { get { return GetUpdateDirectory(); } }

        /// <summary>
        /// Deletes updates
        /// </summary>
        public void DeleteUpdates()
        {
            // Gather all updates
            var updateFiles = FindAllUpdates();
            // Nothing to delete means nothing is logged.
            if (updateFiles.Count == 0)
            {
                return;
            }

            logger.Info("Deleteing all video effects module updates...");
            DeleteUpdates(updateFiles);
        }

        /// <summary>
        /// Downloads the video effects library update package
        /// </summary>
        /// <param name="updateSettings">The update settings</param>
        /// <returns>True if an update is scheduled, else false</returns>
        public async Task<bool> DownloadAsync(VideoEffectsUpdateSettings updateSettings)
        {
            // Validate
            if (updateSettings == null || string.IsNullOrWhiteSpace(updateSettings.VideoEffectsLibraryUrl) ||
                updateSettings.VideoEffectsLibraryVersion == null)
            {
                // Missing settings, a missing URL or a missing version is not an error. The false
                // return means no update is scheduled.
                logger.Info("Video effects module not scheduled to be updated...");
                return false;
            }
            
            // Declared outside the try so the finally can use it. It stays null if the failure
            // comes before it is created, and UninstallVideoEffectsModule then does nothing.
            VideoEffectsUserInstallationManager videoEffectsInstallManager = null;
            var forceUninstall = false;
            var success = false;

            try
            {
                logger.Info("Downloading video effects module update package...");
                // The directory is created and old packages removed before the download. The file
                // is named videoEffectsModule[x].zip; a version printing as 1.2.3 gives
                // "videoEffectsModule[1.2.3].zip", the form FindLatestUpdate parses back.
                EnsureUpdateDirectory();
                DeleteUpdates();

                // Get an installation manager to be used in the case of an uninstall required due to a failed update
                videoEffectsInstallManager = new VideoEffectsUserInstallationManager(this.configuration);

                // Build the download path
                var downloadPath = Path.Combine(UpdateDirectory, $"videoEffectsModule[{updateSettings.VideoEffectsLibraryVersion}].zip");

                // Generate the uri
                var uri = new Uri(updateSettings.VideoEffectsLibraryUrl);

                // Download the package
                await videoEffectsInstallManager.DownloadAsync(uri, downloadPath).ConfigureAwait(false);
                success = true;
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to download video effects module update package - {ex}");
                // Any failure, including creating the directory or parsing the URL, leads to the
                // cleanup below.
                forceUninstall = true;
            }
            finally
            {
                if (forceUninstall == true)
                {
                    DeleteUpdates();
                    // A failed download deletes every package and uninstalls the current
                    // user-installed module.
                    UninstallVideoEffectsModule(videoEffectsInstallManager);
                }
            }

            return success;
        }

        /// <summary>
        /// Checks if there is an update
        /// </summary>
        /// <returns>True if there is an update, else false</returns>
        public bool CheckForUpdate()
        {
            // Validate
            var updateFiles = FindAllUpdates();

            // True when any package file exists, even one whose name holds no parsable version.
            return (updateFiles != null) && (updateFiles.Count > 0);
        }
        
        /// <summary>
        /// Updates the video effects library
        /// </summary>
        /// <returns>True if the library is updated, else false</returns>
        public bool Update()
        {
            // Find the latest update
            var updateInfo = FindLatestUpdate(true);
            // FindLatestUpdate(true) deletes every other package as a side effect before anything
            // is installed.
            if (updateInfo == null || string.IsNullOrWhiteSpace(updateInfo.Item1) || updateInfo.Item2 == null)
            {
                logger.Info("No video effects update package was found");
                return false;
            }

            VideoEffectsUserInstallationManager videoEffectsInstallManager = new VideoEffectsUserInstallationManager(this.configuration);
            var forceUninstall = false;
            var success = false;

            try
            {
                // A synchronous install from the newest package.
                videoEffectsInstallManager.Install(updateInfo.Item1, updateInfo.Item2);
                success = true;
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to update video effects module - {ex}");
                // A failed update deletes all packages and uninstalls, leaving no module rather
                // than a partial one. On success the package file stays in the update directory,
                // so CheckForUpdate still returns true.
                forceUninstall = true;
            }
            finally
            {
                if (forceUninstall == true)
                {
                    DeleteUpdates();
                    UninstallVideoEffectsModule(videoEffectsInstallManager);
                }
            }

            return success;
        }

        #endregion

        #region Private Implementation

        /// <summary>
        /// Gets the video effects update directory
        /// </summary>
        /// <returns>The video effects update directory</returns>
        private string GetUpdateDirectory()
        {
            return Path.Combine(configuration.BaseDataFolder, RootDirectory);
        }

        /// <summary>
        /// Ensures that the update directory exists
        /// </summary>
        private void EnsureUpdateDirectory()
        {
            try
            {
                var symphonyDataDirectory = new DirectoryInfo(UpdateDirectory);
                if (symphonyDataDirectory.Exists == false)
                {
                    symphonyDataDirectory.Create();
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to create update directory - {ex}");
                // Rethrown so DownloadAsync treats a directory failure as a failed download.
                throw;
            }
        }

        /// <summary>
        /// Find the latest video effects module update
        /// </summary>
        /// <param name="deleteAllOtherUpdates">Indicates that all other videoEffectsModule[x].zip file should be deleted</param>
        /// <returns>Path to the file and the version number encoded as videoEffcetsModule[x].zip where x is the version number</returns>
        private Tuple<string, Version> FindLatestUpdate(bool deleteAllOtherUpdates)
        {
            try
            {
                // Get the update files
                var files = FindAllUpdates();

                // Find the latest update
                string fileToInstall = null;
                // Starts at 0.0 and only a strictly greater version replaces it. A file versioned
                // 0.0 is never chosen, and among equal versions the first file found wins.
                var versionOfFileToInstall = new Version(0, 0);

                if (files.Count > 0)
                {
                    foreach (var file in files)
                    {
                        // Get the file name
                        var fileName = file.Name;

                        // Get the version number
                        var openBracketIndex = fileName.IndexOf("[", StringComparison.Ordinal);
                        // The version is the text between the first "[" and the last "]". For
                        // example, "videoEffectsModule[1.2.3].zip" gives "1.2.3". If either
                        // bracket is missing, Substring throws and the outer catch makes the whole
                        // search return null, not just skip that file.
                        var closeBracketIndex = fileName.LastIndexOf("]", StringComparison.Ordinal);

                        // Get the version number
                        if (Version.TryParse(fileName.Substring((openBracketIndex + 1), (closeBracketIndex - openBracketIndex - 1)), out Version versionNumber) == false)
                        {
                            // A file with an unparsable version is skipped for selection but is
                            // still deleted below.
                            continue;
                        }

                        // Determine if this is the latest version
                        if (versionNumber > versionOfFileToInstall)
                        {
                            versionOfFileToInstall = versionNumber;
                            fileToInstall = file.FullName;
                        }
                    }

                    // Determine if a file was found to update
                    if (!string.IsNullOrWhiteSpace(fileToInstall) && versionOfFileToInstall != null)
                    {
                        // Determine if we should delete all other updates
                        if (deleteAllOtherUpdates == true)
                        {
                            // Removes every other package file, including the unparsable ones.
                            DeleteUpdates(files, fileToInstall);
                        }

                        // Return the file and version
                        return new Tuple<string, Version>(fileToInstall, versionOfFileToInstall);
                    }
                }
            }
            catch
            {
                // Intentionally suppressed
            }

            // Any failure or no usable file yields null, which Update reports as no package found.
            return null;
        }

        /// <summary>
        /// Enumerates all updates
        /// </summary>
        /// <returns>A collection of FileInfo objects</returns>
        private List<FileInfo> FindAllUpdates()
        {
            List<FileInfo> files = null;

            try
            {
                // Find all update files
                var updateDirectory = new DirectoryInfo(UpdateDirectory);
                // "*" is the only wildcard, so the brackets match literally. Any prefix before
                // "videoEffectsModule" is allowed.
                files = updateDirectory.GetFiles("*videoEffectsModule[*].zip").ToList();
            }
            catch (Exception ex)
            {
                logger.Warn($"Failed to enumerate video effects updates - {ex}");
            }
            
            // A missing directory or other enumeration failure gives an empty list, never null.
            return files ?? new List<FileInfo>();
        }
        
        /// <summary>
        /// Deletes updates
        /// Note: This method will not throw, but will log errors
        /// </summary>
        /// <param name="updateFiles">A collection of update files</param>
        /// <param name="updateFileToPreserve">The update file to preserve</param>
        private void DeleteUpdates(IReadOnlyCollection<FileInfo> updateFiles, string updateFileToPreserve)
        {
            // Validate
            if ((updateFiles == null) || (updateFiles.Count == 0) || string.IsNullOrWhiteSpace(updateFileToPreserve))
            {
                // With no file to preserve nothing is deleted, rather than everything. The path
                // match below is an exact, case-sensitive comparison on the full name.
                return;
            }

            // Remove the file that should be preserved
            var filesToRemove = updateFiles.Where(x => !x.FullName.Equals(updateFileToPreserve)).ToList();
            DeleteUpdates(filesToRemove);
        }

        /// <summary>
        /// Deletes updates
        /// Note: This method will not throw, but will log errors
        /// </summary>
        /// <param name="filesToRemove">A collection of update files</param>
        private void DeleteUpdates(IReadOnlyCollection<FileInfo> filesToRemove)
        {
            // Validate
            if ((filesToRemove == null) || (filesToRemove.Count == 0))
            {
                return;
            }

            // The try wraps the whole loop, so the first failed delete stops the remaining ones.
            try
            {
                // Delete the files
                foreach (var fileToDelete in filesToRemove)
                {
                    File.Delete(fileToDelete.FullName);
                }
            }
            catch (Exception ex)
            {
                logger.Warn($"Failed to delete updates - {ex}");
            }
        }

        /// <summary>
        /// Uninstalls the video effects module
        /// </summary>
        /// <param name="installManager">A VideoEffectsUserInstallationManager instance</param>
        /// <remarks>
        /// This method will not throw, but will log errors
        /// </remarks>
        private void UninstallVideoEffectsModule(VideoEffectsUserInstallationManager installManager)
        {
            // Validate
            if (installManager == null)
            {
                // Null when the download failed before an installation manager was created.
                return;
            }

            try
            {
                logger.Info("Forcing uninstall of video effects module...");
                // Failures are logged and swallowed, so the cleanup in DownloadAsync and Update
                // never throws from here.
                installManager.Uninstall();
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to uninstall video effects module - {ex}");
            }
        }

        #endregion
    }
}
