namespace SeldaNix.MediaClient.DTOs.Extensions
{
    /// <summary>
    /// A common set of extension methods for the video stream layout constraints
    /// </summary>
    public static class VideoStreamLayoutConstraintsExtensions
    {
        /// <summary>
        /// Convert the video stream layout constraints to video stream layout settings
        /// </summary>
        /// <param name="value">the value to convert</param>
        /// <returns>the video stream layout settings</returns>
        public static VideoStreamLayoutSettings ToVideoStreamLayoutSettings(this VideoStreamLayoutConstraints value)
        {
            if (value == null)
            {
                // Null constraints give empty settings instead of null.
                return VideoStreamLayoutSettingsFactory.CreateEmptyVideoStreamLayoutSettings();
            }

            VideoStreamLayoutSettings result = new VideoStreamLayoutSettings
            {
                Streams = value.Streams?.DeepCopy() ?? new VideoStreamParametersCollection(),
                OccupancyGroups = new VideoStreamOccupancyGroupCollection(),
            };

            VideoStreamOccupancyCollection occupancies = value.Constraints;
            // Group ids start at 1 and follow the order of the occupancies, for example three
            // occupancies give ids 1, 2 and 3.
            uint groupId = 1;
            foreach (VideoStreamConstraintsCollection item in occupancies)
            {
                VideoStreamSpeakerGroupCollection speakerGroups = item.ToSpeakerGroups();
                // The member range runs from 1 to the number of constraints in the occupancy, so
                // an occupancy with 4 entries gives the range 1 to 4.
                VideoStreamRange memberRange = new VideoStreamRange(1, (uint)item.Count);
                VideoStreamOccupancyGroup group = new VideoStreamOccupancyGroup(groupId, groupId.ToString(), memberRange, speakerGroups);
                result.OccupancyGroups.Add(group);

                groupId++;
            }

            return result;
        }
    }
}
