using System;

namespace SeldaNix.MediaClient.DTOs.Extensions
{
    /// <summary>
    /// A common set of extension methods for the video stream layout settings
    /// </summary>
    public static class VideoStreamLayoutSettingsExtensions
    {
        /// <summary>
        /// Convert the video stream layout settings to video stream occupancy collection
        /// </summary>
        /// <param name="value">the value to convert</param>
        /// <returns>the converted value</returns>
        public static VideoStreamOccupancyCollection ToVideoStreamOccupancyCollection(this VideoStreamLayoutSettings value)
        {
            if (value == null)
            {
                // A null input gives an empty collection rather than null.
                return new VideoStreamOccupancyCollection();
            }

            VideoStreamOccupancyCollection occupancies = new VideoStreamOccupancyCollection();
            // Each occupancy group produces one constraints collection, in the same order as the
            // groups.
            foreach (VideoStreamOccupancyGroup group in value.OccupancyGroups)
            {
                VideoStreamConstraintsCollection constraints = group.ToVideoStreamConstraintsCollection();
                occupancies.Add(constraints);
            }

            return occupancies;
        }

        /// <summary>
        /// Convert the video stream layout settings to video stream layout constraints
        /// </summary>
        /// <param name="value">the value to convert</param>
        /// <returns>the converted value</returns>
        public static VideoStreamLayoutConstraints ToVideoStreamLayoutConstraints(this VideoStreamLayoutSettings value)
        {
            // Streams is dereferenced without a null check here, unlike the constraints
            // conversion, which falls back to an empty collection.
            return value != null ? new VideoStreamLayoutConstraints(value.Streams.DeepCopy(), value.ToVideoStreamOccupancyCollection()) : new VideoStreamLayoutConstraints();
        }

        /// <summary>
        /// Convert the video stream layout settings to a video layout profile
        /// </summary>
        /// <param name="value">the value to convert</param>
        /// <returns>the video layout profile</returns>
        public static VideoLayoutProfile ToVideoLayoutProfile(this VideoStreamLayoutSettings value)
        {
            if (value == null)
            {
                return VideoLayoutProfile.None;
            }

            VideoLayoutProfile result;
            // Any name that does not parse to a profile, including a null name, is reported as
            // Custom.
            if (!Enum.TryParse(value.Name, out result))
            {
                result = VideoLayoutProfile.Custom;
            }

            return result;
        }

        /// <summary>
        /// Convert the video stream layout settings to a video quality index
        /// </summary>
        /// <param name="value">the value to convert</param>
        /// <returns>the video quality index</returns>
        public static VideoQualityIndex ToVideoQualityIndex(this VideoStreamLayoutSettings value)
        {
            // A null input gives None rather than throwing.
            return value != null ? value.VideoQualityIndex : VideoQualityIndex.None;
        }
    }
}
