/*
 * Writes platform, config-file and log settings, in that order, to a logger as one Info line each;
 * a null settings object or logger means nothing is written.
 */
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Extensions
{
    public static class MediaClientSettingsExtensions
    {
        public static void PrintToLog(this MediaClientSettings obj, ILogger logger)
        {
            if (obj == null || logger == null)
                return;

            // Print Platform Settings
            logger.Info("UserAgent: [" + obj.MediaPlatformSettings.UserAgent + "]");
            // The platform values are bracketed, so an empty or space-padded user agent or app
            // version still shows up in the log.
            logger.Info("AppVersion: [" + obj.MediaPlatformSettings.AppVersion + "]");

            // Print Config Settings
            logger.Info("ConfigPath: " + obj.MediaConfigFileSettings.ConfigPath);
            logger.Info("ConfigFileName: " + obj.MediaConfigFileSettings.ConfigFileName);

            // Print Log Settings
            logger.Info("LogPath: " + obj.MediaLogSettings.LogPath);
        }
    }
}
