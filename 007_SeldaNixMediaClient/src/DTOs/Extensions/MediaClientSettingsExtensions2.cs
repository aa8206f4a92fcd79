/*
 * Writes the user agent, app version, config path, config file name and log path of a
 * MediaClientSettings to a logger at info level, one line each.
 */
using SeldaNix.Logging.Interfaces;


namespace SeldaNix.MediaClient.DTOs.Extensions
{
    public static class MediaClientSettingsExtensions2
    {
        public static void PrintToLog( this MediaClientSettings obj, ILogger logger )
        {
            // Null settings or a null logger logs nothing.
            if( obj == null || logger == null ) return;

            logger.Info( "UserAgent: [" + obj.MediaPlatformSettings.UserAgent + "]" );
            logger.Info( "AppVersion: [" + obj.MediaPlatformSettings.AppVersion + "]" );
            logger.Info( "ConfigPath: " + obj.MediaConfigFileSettings.ConfigPath );
            logger.Info( "ConfigFileName: " + obj.MediaConfigFileSettings.ConfigFileName );
            logger.Info( "LogPath: " + obj.MediaLogSettings.LogPath );
        }
    }
}
