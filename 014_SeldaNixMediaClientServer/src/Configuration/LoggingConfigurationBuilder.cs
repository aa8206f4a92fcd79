using System;
using System.IO;
using System.Security.AccessControl;
using SeldaNix.Logging.Core;
using SeldaNix.MediaClient.Server.Properties;
using SeldaNix.MediaClient.Utilities;

namespace SeldaNix.MediaClient.Server.Configuration
{
    /// <summary>
    /// Application logging configuration builder
    /// </summary>
    internal sealed class LoggingConfigurationBuilder
    {
        #region Public Members
        /// <summary>
        /// Retrieves the parent application configuration.
        /// </summary>
        private IApplicationConfiguration ApplicationConfiguration { get; }

        /// <summary>
        /// Constructor of the application logging configuration class
        /// </summary>
        /// <param name="applicationConfiguration"></param>
        public LoggingConfigurationBuilder(IApplicationConfiguration applicationConfiguration)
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
        /// Collects and composes application logging configuration
        /// </summary>
        public LoggingConfiguration Build()
        {
            // Reading LoggingOutputDirectory throws when neither the configured path nor the data
            // path Logs folder can be used.
            var loggingConfiguration = new LoggingConfiguration()
            {
                IsLoggingEnabled       = Settings.Default.LoggingEnabled,
                LoggingProvider        = GetLoggingProviderConfiguration(),
                LoggingOutputDirectory = GetLoggingOutputDirectory(),
                LoggingOutputFileName  = GetLoggingOutputFileNameConfiguration(),
                LoggingLevel           = LogLevel.Convert(Settings.Default.LoggingLevel),
                AutoFlush              = true
            };

            // Log4Net is set to read its own config file; the comparison ignores case, matching
            // the upper-casing in LoggingManager.
            if (0 == string.Compare("LOG4NET", loggingConfiguration.LoggingProvider, StringComparison.OrdinalIgnoreCase))
            {
                loggingConfiguration.UseConfigFile = true;
            }

            return loggingConfiguration;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Retrieves the directory where all the application log files will be saved.
        /// If no valid or accessible path is provided, it defaults to the application data path.
        /// </summary>
        /// <returns>a valid directory path (as a <c>string</c> value) where application log 
        /// will be stored.</returns>
        private string GetLoggingOutputDirectory()
        {
            var logDirectoryPath = GetLogPathFromAppConfig();
            if (string.IsNullOrEmpty(logDirectoryPath))
            {
                // The fallback is the Logs folder under BaseDataPath, which itself may throw when
                // no data path is found.
                logDirectoryPath = GetLogPathFromDataPath();
            }

            if (string.IsNullOrEmpty(logDirectoryPath))
            {
                throw new InvalidOperationException("No application log path was configured!");
            }

            return logDirectoryPath;
        }

        /// <summary>
        /// Retrieves the log directory configured in the app config.
        /// If no valid or accessible path is provided, it returns an empty string.
        /// </summary>
        /// <returns>a valid directory path (as a <c>string</c> value) where application log 
        /// will be stored.</returns>
        private string GetLogPathFromAppConfig()
        {
            return FileUtilities
                .CheckDirectoryExistsWithPermissions(Settings.Default.LoggingOutputDirectory,
                    FileSystemRights.Modify, true);
        }

        /// <summary>
        /// Retrieves the log directory within the application data path.
        /// If no valid or accessible path is found, it returns an empty string.
        /// </summary>
        /// <returns>a valid directory path (as a <c>string</c> value) where application log 
        /// will be stored.</returns>
        private string GetLogPathFromDataPath()
        {
            return FileUtilities
                .CheckDirectoryExistsWithPermissions(
                    Path.Combine(ApplicationConfiguration.BaseDataPath, "Logs"),
                    FileSystemRights.Modify, true);
        }

        /// <summary>
        /// Retrieves the configured logger name from the configuration or default
        /// if nothing or an incorrect or inaccessible value was provided.
        /// </summary>
        /// <returns>a valid logger name (a <c>string</c> value).</returns>
        private string GetLoggingProviderConfiguration()
        {
            var loggingProvider = Settings.Default.LoggingProvider;
            if (string.IsNullOrWhiteSpace(loggingProvider))
            {
                // An empty provider name becomes TRACE, so a configuration built here always names
                // a provider.
                loggingProvider = "TRACE";
            }

            return loggingProvider;
        }

        /// <summary>
        /// Retrieves the configured logging file name from the configuration or default
        /// if nothing or an incorrect or inaccessible value was provided.
        /// </summary>
        /// <returns>a valid logging file name (a <c>string</c> value).</returns>
        private string GetLoggingOutputFileNameConfiguration()
        {
            var loggingFileName = Settings.Default.LoggingOutputFileName;
            if (!FileUtilities.IsValidFileName(loggingFileName))
            {
                // An invalid or missing name falls back to the entry assembly name, for example
                // "AppName.log".
                loggingFileName = ApplicationConfiguration.ApplicationDetails.AppName + ".log";
            }

            return loggingFileName;
        }
        #endregion
    }
}
