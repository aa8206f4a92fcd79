using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Win32;
using SeldaNix.Logging;
using SeldaNix.VideoEffects.DTOs;
using SeldaNix.VideoEffects.Interfaces;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.VideoEffects.Managers
{
    /// <summary>
    /// VideoEffectsAdminInstallationManager is a class that implements the IVideoEffectsInstallationManager interface
    /// for use with a video effects module installation by an administrator
    /// </summary>
    public class VideoEffectsAdminInstallationManager : IVideoEffectsInstallationManager
    {
        #region Variables

        /// <summary>
        /// Constants
        /// </summary>
        private const string ModuleRegistryKey = "HKEY_LOCAL_MACHINE\\SOFTWARE\\SeldaNix\\VideoEffects";
        /// <summary>
        /// The registry value under ModuleRegistryKey holds the folder of the
        /// administrator-installed binaries.
        /// </summary>
        private const string ModuleRegistryName = "Module";
        /// <summary>
        /// Looked up inside that folder; the library counts as installed only if ReadVersion
        /// succeeds on this file.
        /// </summary>
        private const string VersionFile = "version.json";

        private readonly ILogger logger;
        
        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a new instance of the VideoEffectsAdminInstallationManager class 
        /// </summary>
        /// <param name="configuration">The configuration to apply to the installation manager if necessary</param>
        public VideoEffectsAdminInstallationManager(VideoEffectsConfiguration configuration) : this(configuration, null)
        {}

        /// <summary>
        /// Initializes a new instance of the VideoEffectsAdminInstallationManager class 
        /// </summary>
        /// <param name="configuration">The configuration to apply to the installation manager if necessary</param>
        /// <param name="loggerFacade">An instance of ILoggerFacade</param>
        public VideoEffectsAdminInstallationManager(VideoEffectsConfiguration configuration, ILoggerFacade loggerFacade)
        {
            // Validate
            if (configuration == null)
            {
                // Only null-checked; nothing else here reads the configuration.
                throw new ArgumentNullException(nameof(configuration));
            }

            // Initialize
            logger = new LazyLogger<VideoEffectsUserInstallationManager>(loggerFacade);
            // Runs once, so IsInstalled, Version and InstallPath are a snapshot. Later registry or
            // folder changes are not seen by this instance.
            CheckInstalled();
        }

        #endregion

        #region IVideoEffectsInstallationManager Implementation

        /// <summary>
        /// Gets a value indicating whether the video effects library is installed
        /// </summary>
        public bool IsInstalled { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the video effects library is installed for all users of this machine
        /// </summary>
        public bool IsInstalledPerMachine { get { return IsInstalled; } }

        /// <summary>
        /// Gets the version of the installed video effects library
        /// </summary>
        public Version Version { get; private set; }

        /// <summary>
        /// Gets the folder where the video effects library is installed
        /// </summary>
        public string InstallPath
        {
            get
            {
                // When version.json cannot be read, PathToBinaries keeps the registry value but
                // IsInstalled is false; this check keeps that path hidden.
                if (IsInstalled == false)
                {
                    return null;
                }

                return PathToBinaries;
            }
        }

        /// <summary>
        /// Downloads the video effects library. Not supported
        /// </summary>
        /// <param name="uri">The uri from where the video effects library will be downloaded from</param>
        /// <param name="fileName">The fully qualified path where the video effects library will be downloaded to</param>
        /// <returns>An awaitable task object for async/await</returns>
        public Task DownloadAsync(Uri uri, string fileName)
        {
            logger.Error ("DownloadAsync failed - Visual Effects is already installed by administrator");
            // Every changing operation logs and throws NotSupportedException. These methods are
            // not async, so the exception is thrown at the call rather than returned in a faulted
            // task.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Cancels the current video effects library download. Not supported
        /// </summary>
        public void CancelDownload()
        {
            logger.Error ("CancelDownload failed - Visual Effects is already installed by administrator");
            throw new NotSupportedException();
        }

        /// <summary>
        /// Installs video effects library. Not supported
        /// </summary>
        /// <param name="uri">The uri to the video effects library</param>
        /// <param name="version">The version to apply to the installed library</param>
        /// <returns>An awaitable task object for async/await</returns>
        public Task InstallAsync(Uri uri, Version version)
        {
            logger.Error ("InstallAsync failed - Visual Effects is already installed by administrator");
            throw new NotSupportedException();
        }

        /// <summary>
        /// Installs video effects library from a zip file. Not supported
        /// </summary>
        /// <param name="zipFile">The video effects library zip file</param>
        /// <param name="version">The version to apply to the installed library</param>
        public void Install(string zipFile, Version version)
        {
            logger.Error ("Install failed - Visual Effects is already installed by administrator");
            throw new NotSupportedException();
        }

        /// <summary>
        /// Installs video effects library from a zip file. Not supported
        /// </summary>
        /// <param name="zipFile">The video effects library zip file</param>
        /// <param name="version">The version to apply to the installed library</param>
        /// <returns>An awaitable task object for async/await</returns>
        public Task InstallAsync(string zipFile, Version version)
        {
            logger.Error ("InstallAsync failed - Visual Effects is already installed by administrator");
            throw new NotSupportedException();
        }

        /// <summary>
        /// Cancels video effects library installation. Not supported
        /// </summary>
        public void CancelInstallation()
        {
            logger.Error ("CancelInstallation failed - Visual Effects is already installed by administrator");
            throw new NotSupportedException();
        }

        /// <summary>
        /// Uninstalls video effects library. Not supported
        /// </summary>
        public void Uninstall()
        {
            logger.Error ("Uninstall failed - Visual Effects is already installed by administrator");
            throw new NotSupportedException();
        }

        /// <summary>
        /// Asynchronously uninstalls video effects library. Not supported
        /// </summary>
        /// <returns>An awaitable task object for async/await</returns>
        public Task UninstallAsync()
        {
            logger.Error ("UninstallAsync failed - Visual Effects is already installed by administrator");
            throw new NotSupportedException();
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Gets or sets the path to the video effects binaries
        /// </summary>
        private string PathToBinaries { get; set; }

        /// <summary>
        /// Gets the path to the version.json file
        /// </summary>
        private string PathToVersion { get { return Path.Combine(PathToBinaries, VersionFile); } }

        #endregion

        #region Private Implementation

        /// <summary>
        /// Checks if video effects library if installed
        /// </summary>
        private void CheckInstalled()
        {
            // Registry.GetValue returns null when the key or value is missing. "as string" turns a
            // non-string value into null, and both lead to the not-installed state.
            try
            {
                // Get the binaries path
                PathToBinaries = Registry.GetValue(ModuleRegistryKey, ModuleRegistryName, null) as string;

                // Validate
                if (string.IsNullOrWhiteSpace(PathToBinaries))
                {
                    // All three values are reset together, so no caller sees a path or version
                    // while IsInstalled is false.
                    IsInstalled = false;
                    PathToBinaries = null;
                    Version = null;

                    return;
                }

                // Get the version
                Version version;
                // Installed means the registry path is set and version.json parses. A failed read
                // leaves the path set but IsInstalled false.
                IsInstalled = VideoEffectsVersionHelper.ReadVersion(PathToVersion, out version);
                Version = version;
            }
            catch (Exception)
            {
                // Any exception, such as denied registry access or invalid path characters in
                // Path.Combine, ends in the not-installed state.
                IsInstalled = false;
                PathToBinaries = null;
                Version = null;
            }

            // The log line reflects the state after CheckInstalled, including after a caught
            // failure.
            logger.Info(IsInstalled ? $"Video effects module is installed by administrator. Version: {Version}, Path : {PathToBinaries}" :
                "Video effects module is not installed by administrator");
        }
        #endregion
    }
}
