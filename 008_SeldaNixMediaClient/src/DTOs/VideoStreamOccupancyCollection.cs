/*
 * Holds an ordered list of constraint collections that supports deep copying and value equality.
 * The copy constructor, which DeepCopy calls, rebuilds the list from copies of each item. Equals,
 * GetHashCode and the operators compare contents rather than references and walk the items by
 * position, so the same members in a different order are unequal.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SeldaNix.MediaClient.DTOs
{
    [Serializable]
    public sealed class VideoStreamOccupancyCollection : List<VideoStreamConstraintsCollection>,
        ICopyable<VideoStreamOccupancyCollection>,
        IEquatable<VideoStreamOccupancyCollection>
    {
        #region Constructor

        public VideoStreamOccupancyCollection()
        {
        }

        public VideoStreamOccupancyCollection(VideoStreamOccupancyCollection original)
        {
            if (ReferenceEquals(original, null))
                return;

            // Null entries in the source are dropped, so a copy can have a lower Count than its
            // original and then compare unequal to it.
            foreach (var item in original.Where(item => (item != null)))
            {
                Add(item.DeepCopy());
            }
        }
        #endregion

        #region Methods

        public VideoStreamOccupancyCollection DeepCopy()
        {
            return new VideoStreamOccupancyCollection(this);
        }

        /// <summary>
        /// Any object that is not this type, including null, reaches the typed overload's null
        /// check and yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as VideoStreamOccupancyCollection);
        }

        public bool Equals(VideoStreamOccupancyCollection other)
        {
            if (ReferenceEquals(other, null))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (Count != other.Count)
                return false;

            // Note: A strict ordering requirement has been
            // applied to the collection.
            var leftList = this.ToList();
            var rightList = other.ToList();
            
            for (var index = 0; index < Count; index++)
            {
                if (!leftList[index].Equals(rightList[index]))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Starts at 30011 and folds in each item as hash*397 XOR item hash in list order, so
        /// reordering items usually changes the result; null items are skipped rather than hashed.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = 30011;

            foreach (var item in this)
            {
                if (item != null)
                    hash = (hash*397) ^ item.GetHashCode();
            }

            return hash;
        }

        /// <summary>
        /// Two nulls are equal through the reference check; a null left with a non-null right gives
        /// false without calling Equals.
        /// </summary>
        public static bool operator ==(VideoStreamOccupancyCollection left, VideoStreamOccupancyCollection right)
        {
            if (ReferenceEquals(left, right))
                return true;

            return (!ReferenceEquals(left, null) && left.Equals(right));
        }

        public static bool operator !=(VideoStreamOccupancyCollection left, VideoStreamOccupancyCollection right)
        {
            return !(left == right);
        }

        #endregion
    }
}
