using System.Collections.Generic;

namespace SeldaNix.MediaClient.DTOs.Extensions
{
    /// <summary>
    /// A common collection of video stream speaker group extensions
    /// </summary>
    public static class VideoStreamSpeakerGroupExtensions
    {
        /// <summary>
        /// Convert the video stream speaker group to video stream constraints collection
        /// </summary>
        /// <param name="value">the value to convert</param>
        /// <returns>the converted group</returns>
        public static VideoStreamConstraintsCollection ToVideoStreamConstraintsCollection(this VideoStreamSpeakerGroup value)
        {
            // An invalid membership range yields an empty collection instead of an error.
            if (value == null || !value.MembershipRange.IsValid())
            {
                return new VideoStreamConstraintsCollection();
            }

            VideoStreamConstraintsCollection result = new VideoStreamConstraintsCollection();
            // One deep copy is made per member, so, for example, a membership count of 3 gives
            // three independent copies of the same constraints.
            int count = value.GetMembershipCount();
            for (int i = 0; i < count; ++i)
            {
                result.Add(value.Constraints.DeepCopy());
            }
            return result;
        }

        /// <summary>
        /// Convert the video stream speaker group collection to video stream constraints collection
        /// </summary>
        /// <param name="value">the value to convert</param>
        /// <returns>the constraints collection</returns>
        public static VideoStreamConstraintsCollection ToVideoStreamConstraintsCollection(this VideoStreamSpeakerGroupCollection value)
        {
            if (value == null || value.Count == 0)
            {
                return new VideoStreamConstraintsCollection();
            }

            VideoStreamConstraintsCollection result = new VideoStreamConstraintsCollection();
            // The speaker groups are flattened in order, so each occupancy becomes a single list
            // holding one entry per speaker slot.
            foreach (VideoStreamSpeakerGroup group in value)
            {
                VideoStreamConstraintsCollection constraints = group.ToVideoStreamConstraintsCollection();
                result.AddRange(constraints);
            }

            return result;
        }
    }
}
