using System;

namespace SeldaNix.MediaClient.DTOs.Extensions
{
    /// <summary>
    /// A common set of extension methods of the video layout profiles
    /// </summary>
    public static class VideoLayoutProfileExtensions
    {
        /// <summary>
        /// Convert the video layout profile to the video stream layout settings
        /// </summary>
        /// <param name="value">the value to convert</param>
        /// <param name="videoQualityIndex">the video quality index</param>
        /// <returns>the video stream layout settings</returns>
        public static VideoStreamLayoutSettings ToVideoStreamLayoutSettings(
            this VideoLayoutProfile value, VideoQualityIndex videoQualityIndex)
        {
            // A stream count of 0 asks the factory to generate the streams itself.
            return value.ToVideoStreamLayoutSettings(videoQualityIndex, 0);
        }

        /// <summary>
        /// Convert the video layout profile to the video stream layout settings
        /// </summary>
        /// <param name="value">the video layout profile to convert</param>
        /// <param name="videoQualityIndex">the video quality index</param>
        /// <param name="streamCount">The stream count to create (0 means, auto-generate streams)</param>
        /// <returns>the video stream layout settings</returns>
        public static VideoStreamLayoutSettings ToVideoStreamLayoutSettings(this VideoLayoutProfile value, VideoQualityIndex videoQualityIndex, uint streamCount)
        {
            //-- Validate the video layout profile
            if (!Enum.IsDefined(typeof(VideoLayoutProfile), value))
            {
                throw new ArgumentException("An invalid VideoLayoutProfile was specified!", nameof(value));
            }

            //-- Create the settings
            return VideoStreamLayoutSettingsFactory.CreateVideoStreamLayoutSettings(value, videoQualityIndex, streamCount);
        }

        /// <summary>
        /// Convert the video stream layout settings to layout settings
        /// </summary>
        /// <param name="settings">the settings to convert</param>
        /// <returns>the converted value</returns>
        public static VideoStreamLayoutSettings ToVideoStreamLayoutSettings(this VideoLayoutProfileSettings settings)
        {
            // Unlike the constraints conversion, a null input here returns null rather than empty
            // settings.
            if (settings == null)
            {
                return null;
            }

            return VideoStreamLayoutSettingsFactory.CreateVideoStreamLayoutSettings(settings);
        }
    }
}
