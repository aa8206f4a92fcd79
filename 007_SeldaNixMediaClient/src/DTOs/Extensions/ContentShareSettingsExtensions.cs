using System;

namespace SeldaNix.MediaClient.DTOs.Extensions
{
    /// <summary>
    /// Extension methods for the content share settings
    /// </summary>
    public static class ContentShareSettingsExtensions
    {
        /// <summary>
        /// Describes the content share that the given settings start
        /// </summary>
        /// <param name="settings">the content share settings</param>
        /// <returns>the content share info, holding copies of the settings' parts</returns>
        public static ContentShareInfo ToContentShareInfo(this ContentShareSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings), "Settings argument is required!");
            }

            return new ContentShareInfo
            {
                ShareType = settings.ShareType,
                MonitorDeviceName = settings.MonitorDeviceName ?? string.Empty,
                Context = settings.Context ?? string.Empty,
                AudioSharingEnabled = settings.EnableAudioSharing,
                AudioShareSettings = settings.AudioShareSettings?.DeepCopy(),
                AppSharing = settings.AppSharing?.DeepCopy(),
                WinSharing = settings.WinSharing?.DeepCopy(),
                DeviceSharing = settings.DeviceSharing?.DeepCopy(),
                SharingBorderSettings = settings.SharingBorderSettings,
                UserData = settings.UserData
            };
        }

        /// <summary>
        /// Gives back the settings that start the content share the given info describes
        /// </summary>
        /// <param name="info">the content share info; null gives null</param>
        /// <returns>the content share settings, holding copies of the info's parts</returns>
        public static ContentShareSettings ToContentShareSettings(this ContentShareInfo info)
        {
            if (info == null)
            {
                return null;
            }

            return new ContentShareSettings
            {
                ShareType = info.ShareType,
                MonitorDeviceName = info.MonitorDeviceName ?? string.Empty,
                Context = info.Context ?? string.Empty,
                EnableAudioSharing = info.AudioSharingEnabled,
                AudioShareSettings = info.AudioShareSettings?.DeepCopy(),
                AppSharing = info.AppSharing?.DeepCopy(),
                WinSharing = info.WinSharing?.DeepCopy(),
                DeviceSharing = info.DeviceSharing?.DeepCopy(),
                SharingBorderSettings = info.SharingBorderSettings,
                UserData = info.UserData
            };
        }

        /// <summary>
        /// Tells whether the settings name the monitor to share
        /// </summary>
        public static bool IsMonitorDeviceSpecified(this ContentShareSettings settings)
        {
            return !string.IsNullOrWhiteSpace(settings?.MonitorDeviceName);
        }
    }
}
