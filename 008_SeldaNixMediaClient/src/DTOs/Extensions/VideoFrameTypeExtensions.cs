using System;

namespace SeldaNix.MediaClient.DTOs.Extensions
{
    /// <summary>
    /// A common set of video frame type extension methods
    /// </summary>
    public static class VideoFrameTypeExtensions
    {
        /// <summary>
        /// Convert the integer value to a video frame type enum
        /// </summary>
        /// <param name="videoType">the value to convert</param>
        /// <param name="videoFrameType">the converted video frame type, none on failure</param>
        /// <returns>true on success, false otherwise</returns>
        public static bool TryConvertToVideoFrameType(this Int32 videoType, out VideoFrameType videoFrameType)
        {
            // Any integer casts to the enum without error, so the IsDefined check below is what
            // actually rejects unknown values.
            VideoFrameType castedValue = (VideoFrameType)videoType;
            if (!Enum.IsDefined(typeof(VideoFrameType), castedValue))
            {
                // The out value is set to None on failure because every path must assign an out
                // parameter before it returns.
                videoFrameType = VideoFrameType.None;
                return false;
            }

            videoFrameType = castedValue;
            return true;
        }
    }
}
