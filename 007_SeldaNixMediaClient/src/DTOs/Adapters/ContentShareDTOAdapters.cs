/*
 * An extension method converts ContentShareSettings into a new ContentShareInfo, mapping each
 * field across. Strings are taken through string.Copy, with null turned into an empty string. Each
 * nested settings object is passed to a new instance of its own type, and a null one stays null.
 * ShareType, EnableAudioSharing (as AudioSharingEnabled) and UserData are assigned as they stand.
 */
namespace SeldaNix.MediaClient.DTOs.Adapters
{
    using System;

    /// <summary>
    /// Content Share DTO Adapters
    /// </summary>
    internal static class ContentShareDTOAdapters
    {
        /// <summary>
        /// Extension to convert content share settings to content share info
        /// </summary>
        /// <param name="settings">Content Share Setting</param>
        /// <returns>ContentShareInfo</returns>
        public static ContentShareInfo ToContentShareInfo(this ContentShareSettings settings)
        {
            // Validate arguments
            if (settings == null)
            {
                // A null source throws instead of yielding an empty ContentShareInfo, so callers
                // must pass real settings. The literal "settings" is the parameter name and must
                // be renamed along with it.
                throw new ArgumentNullException("settings", "Settings argument is required!");
            }

            // Create and initialize content share info
            var contentShareInfo = new ContentShareInfo
            {
                ShareType = settings.ShareType,
                MonitorId = settings.MonitorId != null ? string.Copy(settings.MonitorId) : string.Empty,
                MonitorName = settings.MonitorName != null ? string.Copy(settings.MonitorName) : string.Empty,
                MonitorSlot = settings.MonitorSlot != null ? string.Copy(settings.MonitorSlot) : string.Empty,
                AppSharing = settings.AppSharing != null ? new AppSharingParams(settings.AppSharing) : null,
                WinSharing = settings.WinSharing != null ? new WinSharingParams(settings.WinSharing) : null,
                DeviceSharing = settings.DeviceSharing != null ? new DeviceSharingParams(settings.DeviceSharing) : null,
                SharingBorderSettings = settings.SharingBorderSettings != null ? new SharingBorderSettings(settings.SharingBorderSettings) : null,
                AudioSharingEnabled = settings.EnableAudioSharing,
                AudioShareSettings = settings.AudioShareSettings != null ? new AudioContentShareSettings(settings.AudioShareSettings) : null,
                UserData = settings.UserData
            };

            // Return the content share info object
            return contentShareInfo;
        }
    }

}
