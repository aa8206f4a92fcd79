using System;
using SeldaNix.MediaClient.DTOs.Factories;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Provides a continuously growing collection of factory methods 
    /// that create specific VideoStreamLayoutSettings object instances.
    /// </summary>
    public static class VideoStreamLayoutSettingsFactory
    { 
        /// <summary>
        /// Creates a fully populated VideoStreamLayoutSettings instance for 
        /// the specified VideoLayoutProfileSettings, if possible.
        /// </summary>
        /// <param name="settings">Specifies the profile settings that indicate
        /// layout and stream count of the settings to create.</param>
        /// <returns>Returns a fully populated VideoStreamLayoutSettings 
        /// instance for the specified profile settings, or an empty 
        /// settings instance should the specified parameters not be valid.</returns>
        public static VideoStreamLayoutSettings CreateVideoStreamLayoutSettings(
            VideoLayoutProfileSettings settings)
        {
            // A null profile is rejected here instead of falling through to the enum checks, which
            // cannot detect a missing object.
            if (settings == null)
            {
                throw new ArgumentNullException(
                    "settings", 
                    "The video layout profile settings argument is required!");
            }

            // Any stream count from the profile is forwarded; only the continuous presence,
            // constant presence and filmstrip branches use it.
            return CreateVideoStreamLayoutSettings(
                settings.Layout, 
                settings.Quality, 
                settings.StreamCount);
        }

        /// <summary>
        /// Creates a fully populated VideoStreamLayoutSettings instance for 
        /// the specified VideoLayoutProfile and VideoQualityIndex.
        /// </summary>
        /// <param name="videoLayoutProfile">Specifies the video layout profile to create.</param>
        /// <param name="videoQualityIndex">Specifies the video quality index to create.</param>
        /// <returns>Returns a fully populated VideoStreamLayoutSettings 
        /// instance for the specified profile and quality, or an empty 
        /// settings instance should the specified parameters not be valid.</returns>
        public static VideoStreamLayoutSettings CreateVideoStreamLayoutSettings(
            VideoLayoutProfile videoLayoutProfile, VideoQualityIndex videoQualityIndex)
        {
            // Zero is passed as the stream count, and active speaker ignores the count entirely.
            return CreateVideoStreamLayoutSettings(videoLayoutProfile, videoQualityIndex, 0);
        }

        /// <summary>
        /// Creates a fully populated VideoStreamLayoutSettings instance for 
        /// the specified VideoLayoutProfile, VideoQualityIndex and stream count.
        /// </summary>
        /// <param name="videoLayoutProfile">Specifies the video layout profile to create.</param>
        /// <param name="videoQualityIndex">Specifies the video quality index to create.</param>
        /// <param name="streamCount">Specifies the maximum number of streams to subscribe to (only valid for certain video profiles).</param>
        /// <returns>Returns a fully populated VideoStreamLayoutSettings 
        /// instance for the specified profile and quality, or an empty 
        /// settings instance should the specified parameters not be valid.</returns>
        public static VideoStreamLayoutSettings CreateVideoStreamLayoutSettings(
            VideoLayoutProfile videoLayoutProfile, VideoQualityIndex videoQualityIndex, uint streamCount)
        {
            // Enum.IsDefined catches casts such as (VideoLayoutProfile)99, which would otherwise
            // reach the default branch and quietly return empty settings.
            if (videoLayoutProfile == VideoLayoutProfile.None
                || !Enum.IsDefined(typeof(VideoLayoutProfile), videoLayoutProfile))
            {
                throw new ArgumentException(
                    "An invalid or unsupported VideoLayoutProfile was specified",
                    "videoLayoutProfile");
            }

            // Unknown counts as invalid even though it is a defined member, so a caller can never
            // build a layout with an unset quality.
            if (videoQualityIndex == VideoQualityIndex.None
                || !Enum.IsDefined(typeof(VideoQualityIndex), videoQualityIndex))
            {
                throw new ArgumentException(
                    "An invalid or unsupported VideoQualityIndex was specified",
                    "videoQualityIndex");
            }

            // Custom and any other defined profile without its own branch yield empty settings
            // rather than an exception, unlike the invalid inputs above.
            switch (videoLayoutProfile)
            {
                case VideoLayoutProfile.ActiveSpeaker:
                    return ActiveSpeakerVideoStreamLayoutFactory
                        .CreateVideoStreamLayoutSettings(videoQualityIndex);
                case VideoLayoutProfile.ContinuousPresence:
                    return ContinuousPresenceVideoStreamLayoutFactory
                        .CreateVideoStreamLayoutSettings(videoQualityIndex, streamCount);
                case VideoLayoutProfile.ConstantPresence:
                    return ConstantPresenceVideoStreamLayoutFactory
                        .CreateVideoStreamLayoutSettings(videoQualityIndex, streamCount);
                case VideoLayoutProfile.Filmstrip:
                    return FilmstripVideoStreamLayoutFactory
                        .CreateVideoStreamLayoutSettings(videoQualityIndex, streamCount);
                case VideoLayoutProfile.Custom:
                default:
                    return CreateEmptyVideoStreamLayoutSettings();
            }
        }

        /// <summary>
        /// Creates an empty video stream layout settings instance.
        /// </summary>
        /// <returns>Returns an empty layout settings instance.</returns>
        public static VideoStreamLayoutSettings CreateEmptyVideoStreamLayoutSettings()
        {
            // Name is empty, Tag is empty and the quality index keeps the enum's default, so every
            // empty instance compares equal to every other.
            return new VideoStreamLayoutSettings(
                string.Empty,
                new VideoStreamParametersCollection(),
                new VideoStreamOccupancyGroupCollection());
        }
    }
}
