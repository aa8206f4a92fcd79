using System;
using System.IO;
using System.Security.AccessControl;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Server.Properties;
using SeldaNix.MediaClient.Utilities;

namespace SeldaNix.MediaClient.Server.Configuration
{
    /// <summary>
    /// Media client configuration builder
    /// </summary>
    internal sealed class MediaClientConfigurationBuilder
    {
        #region Public Members
        /// <summary>
        /// Retrieves the parent application configuration.
        /// </summary>
        private IApplicationConfiguration ApplicationConfiguration { get; }

        /// <summary>
        /// Constructor of the media client configuration builder class
        /// </summary>
        /// <param name="applicationConfiguration"></param>
        public MediaClientConfigurationBuilder(IApplicationConfiguration applicationConfiguration)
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
        /// Collects and composes media client configuration
        /// </summary>
        public MediaClientConfiguration Build()
        {
            // AppVersion reflects the configured version override when one is applied.
            var versionStr = ApplicationConfiguration.ApplicationDetails.AppVersion.ToString();
            var configPath = ApplicationConfiguration.ApplicationDetails.AppDirectory;

            var platformSettings = new MediaPlatformSettings(MediaPlatformType.Desktop, 
                "SeldaNix-Blue", versionStr);

            // The media config file settings point at the executable directory with an empty
            // second value.
            var configFileSettings = new MediaConfigFileSettings { ConfigPath = configPath, ConfigFileName = string.Empty };

            var mediaClientSettings = new MediaClientSettings()
            {
                MediaPlatformSettings   = platformSettings,   
                MediaConfigFileSettings = configFileSettings, 
                MediaLogSettings        = GetMediaLogSettings(),
                CrashHandlerSettings    = GetMediaCrashHandlerSettings()
            };

            return new MediaClientConfiguration(mediaClientSettings);
        }

        /// <summary>
        /// Retrieves Media logging settings
        /// </summary>
        /// <returns>a valid <c>MediaLogSettings</c> instance</returns>
        private MediaLogSettings GetMediaLogSettings()
        {
            return new MediaLogSettings()
            {
                EnableLogging = Settings.Default.EnableMediaLogging,
                LogPath       = ApplicationConfiguration.LoggingConfiguration.LoggingOutputDirectory,
                LogPrefix     = GetMediaLogPrefix()
            };
        }

        /// <summary>
        /// Retrieves media log file prefix
        /// </summary>
        /// <returns>a valid <c>string</c> instance</returns>
        private string GetMediaLogPrefix()
        {
            var logPrefix = Settings.Default.MediaLogFilePrefix;
            // A blank or invalid prefix falls back to the default media log prefix.
            if (string.IsNullOrWhiteSpace(logPrefix) || !FileUtilities.IsValidFileName(logPrefix))
            {
                logPrefix = "SeldaNix-Win-Media";
            }

            return logPrefix;
        }

        /// <summary>
        /// Retrieves Media crash handler settings
        /// </summary>
        /// <returns>a valid <c>CrashHandlerSettings</c> instance</returns>
        private CrashHandlerSettings GetMediaCrashHandlerSettings()
        {
            var crashHandlerSettings = new CrashHandlerSettings()
            {
                CrashDumpSettings     = GetMediaCrashDumpSettings(),
                CrashReporterSettings = GetMediaCrashReporterSettings()
            };

            // Exception handling is switched on whenever dumps are generated; otherwise it keeps
            // its default.
            if (crashHandlerSettings.CrashDumpSettings.EnableCrashDumpGeneration)
            {
                crashHandlerSettings.EnableExceptionHandling = true;
            }

            return crashHandlerSettings;
        }

        /// <summary>
        /// Retrieves Media crash dump settings
        /// </summary>
        /// <returns>a valid <c>CrashDumpSettings</c> instance</returns>
        private CrashDumpSettings GetMediaCrashDumpSettings()
        {
            var crashDumpSettings = new CrashDumpSettings();
            if (Settings.Default.EnableMediaCrashHandling)
            {
                var crashDumpOutputDirectory = GetMediaCrashDumpOutputDirectory();
                // Crash dumps stay off when no directory can be used, even with crash handling
                // enabled.
                if (!string.IsNullOrWhiteSpace(crashDumpOutputDirectory))
                {
                    crashDumpSettings.EnableCrashDumpGeneration = true;
                    crashDumpSettings.CrashDumpOutputPath = crashDumpOutputDirectory;
                    // Full dumps are chosen whenever dump generation is on.
                    crashDumpSettings.CrashDumpType = CrashDumpType.Full;
                }
            }

            return crashDumpSettings;
        }

        /// <summary>
        /// Retrieves the directory where all the crash dumps will be saved.
        /// If no valid or accessible path is provided, is defaults to the application data path.
        /// </summary>
        /// <returns>a valid directory path (as a <c>string</c> value) where crash dump 
        /// files will be stored.</returns>
        private string GetMediaCrashDumpOutputDirectory()
        {
            var outputDirectory = GetMediaCrashDumpOutputDirectoryFromAppConfig();
            if (string.IsNullOrEmpty(outputDirectory))
            {
                // The fallback is the CrashDumps folder under BaseDataPath.
                outputDirectory = GetMediaCrashDumpOutputDirectoryFromDataPath();
            }

            return outputDirectory;
        }

        /// <summary>
        /// Retrieves the directory where all the crash dumps will be saved.
        /// If no valid or accessible path is provided, it returns an empty string.
        /// </summary>
        /// <returns>a valid directory path (as a <c>string</c> value) where crash dump 
        /// files will be stored or an empty string if directory not found.</returns>
        private string GetMediaCrashDumpOutputDirectoryFromAppConfig()
        {
            return FileUtilities
                .CheckDirectoryExistsWithPermissions(Settings
                .Default.MediaCrashDumpOutputDirectory, FileSystemRights.Modify, true);
        }

        /// <summary>
        /// Retrieves the directory where all the crash dumps will be saved.
        /// If no valid or accessible path is provided, it returns an empty string.
        /// </summary>
        /// <returns>a valid directory path (as a <c>string</c> value) where crash dump 
        /// files will be stored or an empty string if directory not found.</returns>
        private string GetMediaCrashDumpOutputDirectoryFromDataPath()
        {
            return FileUtilities
                .CheckDirectoryExistsWithPermissions(Path.Combine(
                    ApplicationConfiguration.BaseDataPath, "CrashDumps"), FileSystemRights.Modify, true);
        }

        /// <summary>
        /// Retrieves Media crash reporter settings
        /// </summary>
        /// <returns>a valid <c>CrashReporterSettings</c> instance</returns>
        private CrashReporterSettings GetMediaCrashReporterSettings()
        {
            var crashReporterSettings = new CrashReporterSettings();
            if (Settings.Default.EnableMediaCrashReporting)
            {
                var appDirectory = GetMediaCrashReporterDirectoryFromAppConfig();
                // An absent directory setting makes the lookup use the executable directory.
                if (string.IsNullOrWhiteSpace(appDirectory))
                {
                    appDirectory = ApplicationConfiguration.ApplicationDetails.AppDirectory;
                }

                var appExecutableName = GetMediaCrashReporterAppFileNameFromAppConfig();

                // Reporting needs a valid file name, read and execute rights on the directory, and
                // the file present in it.
                var isFilePresent = !string.IsNullOrWhiteSpace(appExecutableName)
                    && FileUtilities.CheckFolderPermissions(appDirectory, 
                    FileSystemRights.ReadAndExecute) 
                    && FileUtilities.CheckFilePathExists(Path.Combine(appDirectory, appExecutableName), false);
                if (isFilePresent)
                {
                    var appConfiguration = Settings.Default.MediaCrashReporterConfiguration;
                    // A blank reporter configuration keeps reporting off even when the executable
                    // exists.
                    if (!string.IsNullOrWhiteSpace(appConfiguration))
                    {
                        crashReporterSettings.EnableCrashReporting      = true;
                        crashReporterSettings.CrashReporterAppPath      = appDirectory;
                        crashReporterSettings.CrashReporterAppFileName  = appExecutableName;
                        crashReporterSettings.CrashReporterConfiguration= appConfiguration;
                    }
                }
            }

            return crashReporterSettings;
        }

        /// <summary>
        /// Retrieves Media crash reporter directory from the application configuration
        /// </summary>
        /// <returns>a valid <c>string</c> instance</returns>
        private string GetMediaCrashReporterDirectoryFromAppConfig()
        {
            var appDirectory = Settings.Default.MediaCrashReporterAppDirectory;

            // The directory is expanded to a full path only after CheckDirectoryExists accepts it.
            return !FileUtilities.CheckDirectoryExists(appDirectory) ? string.Empty : 
                Path.GetFullPath(appDirectory);
        }

        /// <summary>
        /// Retrieves Media crash reporter executable file name from the application configuration
        /// </summary>
        /// <returns>a valid <c>string</c> instance</returns>
        private string GetMediaCrashReporterAppFileNameFromAppConfig()
        {
            var appExecutableFileName = Settings.Default.MediaCrashReporterAppFileName;

            return !FileUtilities.IsValidFileName(appExecutableFileName) ? 
                string.Empty : appExecutableFileName;
        }
        #endregion
    }
}
