using System;
using SeldaNix.MediaClient.Exceptions;

namespace SeldaNix.MediaClient.DTOs.Extensions
{
    /// <summary>
    /// A generic set of DTO type validation routines
    /// </summary>
    public static class DTOValidateExtensions
    {
        /// <summary>
        /// Validate the specified media client settings object
        /// </summary>
        /// <param name="obj">the media client settings object to validate</param>
        public static void Validate(this MediaClientSettings obj)
        {
            // A null settings object is rejected at once, so the platform type check below can
            // rely on the object being present.
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj), "Object argument is required");
            }

            //-- Validate the platform type
            if (!obj.MediaPlatformSettings.MediaPlatformType.IsValid())
            {
                throw new MediaClientSettingsException($"An invalid media client platform type was specified - {obj.MediaPlatformSettings.MediaPlatformType}");
            }
        }
    }
}
