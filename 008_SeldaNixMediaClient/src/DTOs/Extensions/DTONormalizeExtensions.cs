
/*
 * Fills in blank settings values in place: platform identity strings fall back to
 * MediaClientDefaults, while config-file and log strings that are null or whitespace become empty.
 * The MediaClientSettings overload passes each sub-settings object to its own overload, and since
 * every overload returns early on null, a missing sub-object is skipped rather than throwing.
 */
namespace SeldaNix.MediaClient.DTOs.Extensions
{
    public static class DTONormalizeExtensions
    {
        #region User Agent
        public static void Normalize(this MediaPlatformSettings obj)
        {
            if (obj == null) { return; }

            // Only blank values are replaced; any non-whitespace value supplied by the caller is
            // kept unchanged.
            if (string.IsNullOrWhiteSpace(obj.UserAgent)) { obj.UserAgent = MediaClientDefaults.UserAgent; }
            if (string.IsNullOrWhiteSpace(obj.AppVersion)) { obj.AppVersion = MediaClientDefaults.AppVersion; }
        }
        #endregion

        #region Config FIle
        public static void Normalize(this MediaConfigFileSettings obj)
        {
            if (obj == null) { return; }

            // Whitespace-only values are also replaced, so "  " ends up as an empty string, the
            // same as null.
            if (string.IsNullOrWhiteSpace(obj.ConfigPath)) { obj.ConfigPath = string.Empty; }
            if (string.IsNullOrWhiteSpace(obj.ConfigFileName)) { obj.ConfigFileName = string.Empty; }
        }
        #endregion

        #region Log
        public static void Normalize(this MediaLogSettings obj)
        {
            if (obj == null) { return; }

            if (string.IsNullOrWhiteSpace(obj.LogPath)) { obj.LogPath = string.Empty; }
            if (string.IsNullOrWhiteSpace(obj.LogPrefix)) { obj.LogPrefix = string.Empty; }
        }
        #endregion

        #region MediaClientSettings
        public static void Normalize(this MediaClientSettings obj)
        {
            if (obj == null) { return; }

            NormalizeUserAgent(obj);
            NormalizeMediaConfigFileSettings(obj);
            NormalizeMediaLogSettings(obj);
        }

        private static void NormalizeUserAgent(MediaClientSettings obj)
        {
            if (obj == null) { return; }
            // Calling the extension on a possibly null property works because the
            // MediaPlatformSettings overload itself returns on null.
            obj.MediaPlatformSettings.Normalize();
        }

        private static void NormalizeMediaConfigFileSettings(MediaClientSettings obj)
        {
            if (obj == null) { return; }
            obj.MediaConfigFileSettings.Normalize();
        }

        private static void NormalizeMediaLogSettings(MediaClientSettings obj)
        {
            if (obj == null) { return; }
            obj.MediaLogSettings.Normalize();
        }
        #endregion
    }
}
