using System;

namespace SeldaNix.MediaClient.DTOs.Extensions
{
    /// <summary>
    /// A common set of extension methods for the media device DTO
    /// </summary>
    public static class MediaDeviceExtensions
    {
        /// <summary>
        /// Check if the specified media device type is valid
        /// </summary>
        /// <param name="value">the value to check</param>
        /// <returns>true on success, false otherwise</returns>
        public static bool IsValid(this MediaDeviceType value)
        {
            //-- Check if the media device type is known
            if (!Enum.IsDefined(typeof(MediaDeviceType), value))
            {
                // Enum.IsDefined is needed because any integer can be cast to the enum, so an
                // undefined numeric value would otherwise pass.
                return false;
            }

            // None is a defined member but it means no device, so it is still reported as invalid.
            return value != MediaDeviceType.None;
        }

        /// <summary>
        /// Convert the media device to a media device key
        /// </summary>
        /// <param name="value">the value to convert</param>
        /// <returns>the media device key</returns>
        public static MediaDeviceKey ToMediaDeviceKey(this MediaDevice value)
        {
            // A null device maps to a default key rather than throwing, so callers always receive
            // a key.
            return value != null ? new MediaDeviceKey(value.DeviceType, value.DeviceId, value.DeviceName) : new MediaDeviceKey();
        }
    }
}
