namespace SeldaNix.MediaClient.DTOs.Extensions
{
    /// <summary>
    /// A common collection of video stream occupancy group extensions
    /// </summary>
    public static class VideoStreamOccupancyGroupExtensions
    {
        #region Conversion Routines

        /// <summary>
        /// Convert the video stream occupancy group to video stream constraints collection (speaker)
        /// </summary>
        /// <param name="value">the value to convert</param>
        /// <returns>the converted value</returns>
        public static VideoStreamConstraintsCollection ToVideoStreamConstraintsCollection(this VideoStreamOccupancyGroup value)
        {
            // The occupancy group's own id and member range are not used; only its speaker groups
            // are expanded.
            return value != null ? value.SpeakerGroups.ToVideoStreamConstraintsCollection() : new VideoStreamConstraintsCollection();
        }

        #endregion
    }
}
