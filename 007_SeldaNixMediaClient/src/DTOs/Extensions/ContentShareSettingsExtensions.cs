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
    }
}
