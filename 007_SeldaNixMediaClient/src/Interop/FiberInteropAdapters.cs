/*
 * Converts the client's settings objects into the interop structures handed to the native engine,
 * as extension methods. The client-settings overload flattens the nested platform, config-file and
 * log settings into one object. It also builds the crash-handler part, where any missing piece
 * becomes false or an empty string.
 */
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Interop
{
    internal static class FiberInteropAdapters
    {
        /// <summary>
        /// Carries over only the local audio playback flag. The result is the struct that
        /// StartAudioContentShare in FiberNativeAPI takes.
        /// </summary>
        public static FiberInteropTypes.AudioContentShareSettingsInterop ToInteropType(this AudioContentShareSettings obj)
        {
            var iObj = new FiberInteropTypes.AudioContentShareSettingsInterop
            {
                EnableLocalAudioPlayback = obj.EnableLocalAudioPlayback
            };
            return iObj;
        }

        /// <summary>
        /// The engine's creation settings from the client settings.
        /// </summary>
        public static FiberInteropTypes.MediaClientSettingsInterop ToInteropType(this MediaClientSettings obj)
        {
            // CrashHandlerSettings and its two child objects may each be null. For example, a null
            // CrashReporterSettings yields EnableCrashReporter false and CrashReporterAppPath
            // empty.
            var crash = obj.CrashHandlerSettings;
            // MediaPlatformSettings, MediaConfigFileSettings and MediaLogSettings are read without
            // null checks, so each must be set. The platform type enum is cast to int for the
            // native side.
            return new FiberInteropTypes.MediaClientSettingsInterop
            {
                ClientPlatformType = (int)obj.MediaPlatformSettings.MediaPlatformType,
                UserAgent = obj.MediaPlatformSettings.UserAgent,
                AppVersion = obj.MediaPlatformSettings.AppVersion,
                ConfigPath = obj.MediaConfigFileSettings.ConfigPath,
                ConfigFileName = obj.MediaConfigFileSettings.ConfigFileName,
                LogPath = obj.MediaLogSettings.LogPath,
                LogPrefix = obj.MediaLogSettings.LogPrefix,
                CrashHandlerSettings = new FiberInteropTypes.MediaClientCrashHandlerSettingsInterop
                {
                    EnableCrashDumpOutput = crash?.CrashDumpSettings?.EnableCrashDumpGeneration ?? false,
                    EnableCrashReporter = crash?.CrashReporterSettings?.EnableCrashReporting ?? false,
                    EnableExceptionHandling = crash?.EnableExceptionHandling ?? false,
                    CrashReporterAppPath = crash?.CrashReporterSettings?.CrashReporterAppPath ?? string.Empty,
                    CrashDumpLocation = crash?.CrashDumpSettings?.CrashDumpOutputPath ?? string.Empty
                }
            };
        }
    }
}
