/*
 * Keeps image records in a sorted set ordered by source type: user images first, then per-user
 * defaults, per-machine defaults and built-in defaults. Within each type the newest comes first,
 * and paths break ties. The constructors clone each non-null input through DeepCopy, optionally
 * keeping only items that pass an ImageFilterOptions check, so the set never shares objects with
 * its source. Binary serialization is forwarded to SortedSet's own support.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace SeldaNix.VideoEffects.DTOs
{
    [Serializable]
    public class ImageCollection : SortedSet<ImageData>, ISerializable
    {
        public ImageCollection() : base(new CompareByDateTime())
        {
        }

        public ImageCollection(IEnumerable<ImageData> original) : base(new CompareByDateTime())
        {
            if (original == null)
            {
                return;
            }

            foreach (ImageData item in original.Where(item => item != null))
            {
                // Add returns false without storing when the comparer yields zero, so of two
                // records with the same type, creation time and a path that differs only in case,
                // just the first is kept.
                Add(item.DeepCopy());
            }
        }

        public ImageCollection(IEnumerable<ImageData> original, ImageFilterOptions imageFilterOptions) : base(new CompareByDateTime())
        {
            if (original == null)
            {
                return;
            }

            foreach (ImageData item in original.Where(item => item != null && item.Match(imageFilterOptions)))
            {
                Add(item.DeepCopy());
            }
        }

        private ImageCollection(SerializationInfo info, StreamingContext context)
            : base(info, context) {}

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GetObjectData(info, context);
        }

        private class CompareByDateTime : IComparer<ImageData>
        {
            public int Compare(ImageData x, ImageData y)
            {
                if (x == null && y == null)
                {
                    return 0;
                }

                if (x == null || y == null)
                {
                    if (x != null)
                    {
                        return -1;
                    }
                    return 1;
                }

                if (x.ImageSourceType != y.ImageSourceType)
                {
                    if (x.ImageSourceType < y.ImageSourceType)
                    {
                        return -1;
                    }
                    return 1;
                }

                // Negating the date comparison puts the later CreationTime first; nulls sort after
                // every non-null item.
                int result = DateTime.Compare(x.CreationTime, y.CreationTime);
                if (result != 0)
                {
                    return -result;
                }

                return string.Compare(x.Path, y.Path, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
