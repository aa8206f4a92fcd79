using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;

namespace SeldaNix.Config
{
    /// <summary>
    /// Application settings helper
    /// </summary>
    public static class ApplicationSettingsHelper
    {
        /// <summary>
        /// Check if application settings file is OK
        /// </summary>
        /// <param name="configurationFile">Configuration file level</param>
        /// <returns>Flag if settings OK</returns>
        public static bool CheckApplicationSettings(ConfigurationUserLevel configurationFile)
        {
            // Opening the configuration forces the user settings file to be parsed, which is where
            // corruption surfaces.
            try
            {
                // If configuration is corrupted, app can't start - will trigger exception
                ConfigurationManager.OpenExeConfiguration(configurationFile);
                return true;
            }
            catch (ConfigurationErrorsException ex)
            {
                var settingsFilePath = GetConfigFileNameFromException(ex);
                EventLog.WriteEntry("Application", $"User settings [{settingsFilePath}] has been corrupted and will be deleted - {ex.Message}", EventLogEntryType.Warning);
                // The file is deleted so that the next load starts from defaults. Returning false
                // makes callers skip the upgrade.
                DeleteConfigFile(settingsFilePath);
            }

            return false;
        }

        /// <summary>
        /// Migrate application settings
        /// </summary>
        /// <param name="applicationSettings">Application settings</param>
        /// <param name="configurationFile">Configuration file level</param>
        /// <returns>Success flag and error if failed</returns>
        public static Tuple<bool, string> MigrateApplicationSettings(ApplicationSettingsBase applicationSettings,
            ConfigurationUserLevel configurationFile)
        {
            try
            {
                // When the check deletes a corrupted file, nothing is upgraded and the result
                // still reports success. Upgrade runs once, while UpgradeRequired is set: run
                // again, it would copy the previous version's values over this version's.
                if (CheckApplicationSettings(configurationFile) && (bool)applicationSettings["UpgradeRequired"])
                {
                    // Upgrade copies values from the previous version's user settings and Save
                    // persists them. Errors from either land in the catch below.
                    applicationSettings.Upgrade();
                    applicationSettings["UpgradeRequired"] = false;
                    applicationSettings.Save();
                }
            }
            catch (ConfigurationErrorsException ex)
            {
                var settingsFilePath = GetConfigFileNameFromException(ex);
                EventLog.WriteEntry("Application", $"User settings [{settingsFilePath}] has been corrupted and will be deleted - {ex.Message}", EventLogEntryType.Warning);
                DeleteConfigFile(settingsFilePath);

                // Sometimes upgrade fails with an error - delete corrupted file and ask either to restart app or reinstall
                string userInfoAboutError;
                // Only an inner configuration error names the file, so only that message asks for
                // a manual delete.
                if (ex.InnerException is ConfigurationErrorsException innerException)
                {
                    userInfoAboutError = $"Failed to upgrade user settings please delete file {innerException.Filename} manually and run application again";
                }
                else
                {
                    userInfoAboutError = $"Failed to upgrade user settings {ex.Message}, please re-install the application";
                }

                return new Tuple<bool, string>(false, userInfoAboutError);
            }

            return new Tuple<bool, string>(true, string.Empty);
        }

        /// <summary>
        /// Get config file name from exception
        /// </summary>
        /// <param name="ex">Config exception</param>
        /// <returns>Config file</returns>
        private static string GetConfigFileNameFromException(ConfigurationException ex)
        {
            // Null gives an empty path rather than throwing.
            if (ex == null)
            {
                return string.Empty;
            }

            var settingsFilePath = ex.Filename;
            if (string.IsNullOrEmpty(settingsFilePath) && ex.InnerException is ConfigurationErrorsException innerException)
            {
                settingsFilePath = innerException.Filename;
            }

            // The result is never null, though it may be empty.
            return settingsFilePath ?? string.Empty;
        }

        /// <summary>
        /// Delete user config file
        /// </summary>
        /// <param name="filename">File to delete</param>
        private static void DeleteConfigFile(string filename)
        {
            try
            {
                // File.Delete ignores a missing file, but it throws on an empty path. That is
                // caught and logged below.
                File.Delete(filename);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("Application", $"Failed to delete corrupted configuration [{filename}] - [{ex}]", EventLogEntryType.Warning);
            }
        }
    }
}
