/*
 * Fills the media library's logging and crash-dump settings once, at construction, from
 * ApplicationConstants and Settings.Default. The log and crash directories are resolved by the
 * same three steps. A blank value falls back to a "Logs" or "Crash" folder under the app
 * directory, and so does a path with invalid characters. A path that fails
 * FileUtilities.CheckDirectoryExists becomes an empty string.
 */
using SeldaNix.Common.App.Config;
using SeldaNix.Properties;
using SeldaNix.Windows.Common.Utilities;
using WelvoNor.DTOs;
using System.IO;

namespace SeldaNix.Config
{
    /// <summary>
    /// Media library configuration
    /// </summary>
    public sealed class SeldaNixMediaLibraryConfiguration : MediaLibraryConfiguration
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SeldaNixMediaLibraryConfiguration()
        {
            // Values are read only here, so later changes to ApplicationConstants or settings
            // reach a new instance only.
            LoadConfiguration();
        }

        private void LoadConfiguration()
        {
            var logDirectory = ApplicationConstants.BaseLogPath;
            if (string.IsNullOrWhiteSpace(logDirectory))
            {
                logDirectory = Path.Combine(ApplicationConstants.AppDirectory, "Logs");
            }
            if (logDirectory.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                // Log path is invalid
                logDirectory = Path.Combine(ApplicationConstants.AppDirectory, "Logs");
            }
            // No second fallback is tried: whichever path reached this check, configured or
            // default, is replaced by an empty string if the check fails.
            if (!FileUtilities.CheckDirectoryExists(logDirectory, true))
            {
                // Failed to write in folder specified - using default
                logDirectory = string.Empty;
            }

            LoggingOutputDirectory = logDirectory;
            LogPrefix = "SeldaNix-Win-Media";


            // Resolved independently of the log directory, so one may end up empty while the other
            // is valid.
            var crashLogDirectory = ApplicationConstants.CrashDumpPath;
            if (string.IsNullOrWhiteSpace(crashLogDirectory))
            {
                crashLogDirectory = Path.Combine(ApplicationConstants.AppDirectory, "Crash");
            }
            if (crashLogDirectory.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                // Crash path is invalid
                crashLogDirectory = Path.Combine(ApplicationConstants.AppDirectory, "Crash");
            }
            if (!FileUtilities.CheckDirectoryExists(crashLogDirectory, true))
            {
                // Failed to write in folder specified - using default
                crashLogDirectory = string.Empty;
            }

            CrashDumpOutputPath = crashLogDirectory;
            // The flag comes straight from settings and is set even when CrashDumpOutputPath ended
            // up empty.
            EnableCrashDumpOutput = Settings.Default.EnableCrashDumpOutput;

            CrashReporterAppPath = ApplicationConstants.AppDirectory;
            CrashReporterAppFileName = Settings.Default.CrashReporterAppFileName;
            CrashReporterConfiguration = Settings.Default.AppCenterKey;
        }
    }

}
