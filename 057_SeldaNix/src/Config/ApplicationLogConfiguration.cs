/*
 * Builds the main logging configuration from the application settings when constructed. A LOG4NET
 * provider switches on use of the config file, and an empty output directory falls back to the
 * shared base log path.
 */
using System;
using SeldaNix.Properties;
using SeldaNix.Common.App.Config;
using SeldaNix.Logging.Core;

namespace SeldaNix.Config
{
    /// <summary>
    /// Base log configuration
    /// </summary>
    public sealed class ApplicationLogConfiguration : LoggingConfiguration
    {
        /// <inheritdoc />
        public ApplicationLogConfiguration()
        {
            LoadConfiguration();
        }

        /// <inheritdoc />
        public void LoadConfiguration()
        {
            IsLoggingEnabled = Settings.Default.IsLoggingEnabled;
            // ToUpperInvariant throws NullReferenceException if the setting is null. It stores the
            // provider name in upper case, for example "log4net" becomes "LOG4NET".
            LoggingProvider = Settings.Default.LoggingProvider.ToUpperInvariant();
            LoggingOutputDirectory = Settings.Default.LoggingOutputDirectory;
            LoggingOutputFileName = Settings.Default.LoggingOutputFileName;
            LoggingLevel = LogLevel.Convert(Settings.Default.LoggingLevel);
            AutoFlush = Settings.Default.LoggingAutoFlush;

            // Only the LOG4NET provider turns UseConfigFile on. Any other provider leaves its
            // current value untouched.
            if (string.Compare("LOG4NET", LoggingProvider, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                UseConfigFile = true;
            }



            // Overwrite loggin output directory if it's not set in settings file
            if (string.IsNullOrEmpty(LoggingOutputDirectory))
            {
                LoggingOutputDirectory = ApplicationConstants.BaseLogPath;
            }
        }
    }
}
