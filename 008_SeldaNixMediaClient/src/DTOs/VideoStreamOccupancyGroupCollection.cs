/*
 * Keeps video stream occupancy groups in a sorted set ordered by a
 * VideoStreamOccupancyGroupComparer, so that comparer decides both the order and which items count
 * as duplicates. Copying, binary serialization and value equality are built on top of the set. The
 * copy constructor deep-copies each group, the serialization constructor and GetObjectData hand
 * off to SortedSet, and Equals matches items pairwise in sorted order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Provides an ordered (sorted) set of video 
    /// stream occupancy group instances without duplicates.
    /// </summary>
    [Serializable]
    public sealed class VideoStreamOccupancyGroupCollection : SortedSet<VideoStreamOccupancyGroup>,
        ICopyable<VideoStreamOccupancyGroupCollection>,
        IEquatable<VideoStreamOccupancyGroupCollection>,
        ISerializable
    {
        #region Constructor

        /// <summary>
        /// Both public constructors install a new comparer instance, and every item added later is
        /// placed and deduplicated by it.
        /// </summary>
        public VideoStreamOccupancyGroupCollection()
            : base(new VideoStreamOccupancyGroupComparer())
        {
        }

        public VideoStreamOccupancyGroupCollection(VideoStreamOccupancyGroupCollection original)
            : base(new VideoStreamOccupancyGroupComparer())
        {
            if (ReferenceEquals(original, null))
                return;

            foreach (var item in original.Where(item => (item != null)))
            {
                // Add skips any copy that the comparer ranks equal to one already present, and
                // null source entries are filtered out before this point.
                Add(item.DeepCopy());
            }
        }

        /// <summary>
        /// The binary formatter uses this when deserializing; the base constructor rebuilds the set
        /// from the data written by GetObjectData below.
        /// </summary>
        private VideoStreamOccupancyGroupCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Re-implements the interface member only to forward to SortedSet, so the data written
        /// matches what the private constructor reads back.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        public VideoStreamOccupancyGroupCollection DeepCopy()
        {
            return new VideoStreamOccupancyGroupCollection(this);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as VideoStreamOccupancyGroupCollection);
        }

        public bool Equals(VideoStreamOccupancyGroupCollection other)
        {
            if (ReferenceEquals(other, null))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (Count != other.Count)
                return false;

            // Note: A strict ordering requirement has been applied to the collection.
            var leftList = this.ToList();
            var rightList = other.ToList();

            // Enumeration follows the comparer's order, so two sets holding equal groups compare
            // equal whatever order the groups were added in; each pair must still match by the
            // group's own Equals.
            for (var index = 0; index < Count; index++)
            {
                if (!leftList[index].Equals(rightList[index]))
                    return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            var hash = 30011;

            foreach (var item in this)
            {
                if (item != null)
                    hash = (hash * 397) ^ item.GetHashCode();
            }

            return hash;
        }

        public static bool operator ==(VideoStreamOccupancyGroupCollection left, VideoStreamOccupancyGroupCollection right)
        {
            if (ReferenceEquals(left, right))
                return true;

            return (!ReferenceEquals(left, null) && left.Equals(right));
        }

        public static bool operator !=(VideoStreamOccupancyGroupCollection left, VideoStreamOccupancyGroupCollection right)
        {
            return !(left == right);
        }

        #endregion
    }
}
