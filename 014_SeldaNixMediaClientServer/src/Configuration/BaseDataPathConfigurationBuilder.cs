using System;
using System.IO;
using System.Security.AccessControl;
using SeldaNix.MediaClient.Server.Properties;
using SeldaNix.MediaClient.Utilities;
using static System.Environment;

namespace SeldaNix.MediaClient.Server.Configuration
{
    /// <summary>
    /// Base data path configuration builder
    /// </summary>
    internal sealed class BaseDataPathConfigurationBuilder
    {
        #region Public Members
        /// <summary>
        /// Retrieves the parent application configuration.
        /// </summary>
        private IApplicationConfiguration ApplicationConfiguration { get; }

        /// <summary>
        /// Constructor of the base data path configuration builder class
        /// </summary>
        /// <param name="applicationConfiguration"></param>
        public BaseDataPathConfigurationBuilder(IApplicationConfiguration applicationConfiguration)
        {
            if (applicationConfiguration == null)
            {
                throw new ArgumentNullException(nameof(applicationConfiguration),
                    "Application configuration argument is required!");
            }

            ApplicationConfiguration = applicationConfiguration;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Collects and creates application base data path
        /// </summary>
        public string Build()
        {
            // Sources are tried in order: developer override, configured path,
            // LocalApplicationData, AppData beside the executable, then the temp folder; the first
            // non-empty result wins.
            var baseDataPath = GetDataPathForDevelopers();
            if (string.IsNullOrEmpty(baseDataPath))
            {
                baseDataPath = GetDataPathFromAppConfig();
            }

            if (string.IsNullOrEmpty(baseDataPath))
            {
                baseDataPath = GetDataPathFromLocalAppDataPath();
            }

            if (string.IsNullOrEmpty(baseDataPath))
            {
                baseDataPath = GetDataPathFromAppDirectory();
            }

            if (string.IsNullOrEmpty(baseDataPath))
            {
                baseDataPath = GetDataPathFromTempDirectory();
            }

            if (string.IsNullOrEmpty(baseDataPath))
            {
                // Throws only if every candidate, the temp folder included, could not be used.
                throw new InvalidOperationException("No application data path was configured!");
            }

            return baseDataPath;
        }
        #endregion

        /// <summary>
        /// Retrieves explicitly overridden developer path <p />
        /// Here for legacy reasons, actual path comes from app config
        /// </summary>
        /// <returns>a valid path string or an empty string if path not found</returns>
        private string GetDataPathForDevelopers()
        {
            // Always returns empty, so this step is always skipped.
            return string.Empty;
        }

        /// <summary>
        /// Retrieves application data path from the app config
        /// </summary>
        /// <returns>a valid path string or an empty string if path not found</returns>
        private string GetDataPathFromAppConfig()
        {
            // Each candidate passes Modify rights and true to CheckDirectoryExistsWithPermissions
            // and is accepted only when that call returns a non-empty path.
            return FileUtilities
                .CheckDirectoryExistsWithPermissions(Settings.Default.ApplicationBaseDataPath,
                FileSystemRights.Modify, true);
        }

        /// <summary>
        /// Retrieves path within LocalApplicationData
        /// </summary>
        /// <returns>a valid path string or an empty string if path not found</returns>
        private string GetDataPathFromLocalAppDataPath()
        {
            var localAppDataPath = GetFolderPath(SpecialFolder.LocalApplicationData);
            var brandingShortName = ApplicationConfiguration.BrandingDetails.BrandingShortName;

            // Gives LocalApplicationData, then the branding short name, then the app name, for
            // example "SeldaNix\AppName" under LocalApplicationData.
            return FileUtilities.
                CheckDirectoryExistsWithPermissions(Path.Combine(localAppDataPath, brandingShortName,
                    ApplicationConfiguration.ApplicationDetails.AppName),
                FileSystemRights.Modify, true);
        }

        /// <summary>
        /// Retrieves application data path from the app directory folder
        /// </summary>
        /// <returns>a valid path string or an empty string if path not found</returns>
        private string GetDataPathFromAppDirectory()
        {
            return FileUtilities
                .CheckDirectoryExistsWithPermissions(
                    Path.Combine(ApplicationConfiguration.ApplicationDetails.AppDirectory,
                    "AppData"),
                FileSystemRights.Modify, true);
        }

        /// <summary>
        /// Retrieves application data path from the temp folder
        /// </summary>
        /// <returns>a valid path string or an empty string if path not found</returns>
        private string GetDataPathFromTempDirectory()
        {
            var brandingShortName = ApplicationConfiguration.BrandingDetails.BrandingShortName;

            return FileUtilities
                .CheckDirectoryExistsWithPermissions(Path.Combine(Path.GetTempPath(),
                    brandingShortName, ApplicationConfiguration.ApplicationDetails.AppName),
                FileSystemRights.Modify, true);
        }
    }
}
