using System;

namespace SeldaNix.MediaClient.DTOs.Extensions
{
    /// <summary>
    /// Extensions methods for MediaPlatformType.
    /// </summary>
    public static class MediaClientPlatformTypeExtensions
    {
        /// <summary>
        /// Method to check wether the provided value is valid supported platform type or not.
        /// </summary>
        /// <param name="value">Value to be checked.</param>
        /// <returns>True if value is valid platform type otherwise false.</returns>
        public static bool IsValid(this MediaPlatformType value)
        {
            // Enum.IsDefined only matches values declared in MediaPlatformType, so a value cast
            // from an unlisted integer returns false. If the enum is a flags type, a combination
            // of declared flags also returns false.
            return Enum.IsDefined(typeof(MediaPlatformType), value);
        }
    }
}
