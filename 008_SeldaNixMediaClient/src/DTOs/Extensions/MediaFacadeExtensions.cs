/*
 * Copies the type, name and fallback state from a MediaFacadeSettings into a new MediaFacadeInfo,
 * rejecting a null settings object with ArgumentNullException instead of returning null.
 */
using System;

namespace SeldaNix.MediaClient.DTOs.Extensions
{
    public static class MediaFacadeExtensions
    {
        public static MediaFacadeInfo ToMediaFacadeInfo(this MediaFacadeSettings settings)
        {
            if (settings == null) { throw new ArgumentNullException(nameof(settings), "Settings argument is required!"); }

            return new MediaFacadeInfo
            {
                MediaFacadeType = settings.MediaFacadeType,
                MediaFacadeName = settings.MediaFacadeName,
                FallbackState = settings.FallbackState
            };
        }
    }
}
