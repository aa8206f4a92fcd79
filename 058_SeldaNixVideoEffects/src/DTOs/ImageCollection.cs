using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace SeldaNix.VideoEffects.DTOs
{
    /// <summary>
    /// Defines a self sorted collection of image data.
    /// </summary>
    [System.Serializable]
    public class ImageCollection : SortedSet<ImageData>, ISerializable
    {
        /// <summary>
        /// Constructor : Creates a new collection of image data.
        /// </summary>
        public ImageCollection() : base(new CompareByDateTime())
        {
        }

        /// <summary>
        /// Copy Constructor : Copies the specified collection of image data to the new collection.
        /// </summary>
        /// <param name="original">Defines a collection to be copied to the new collection.</param>
        public ImageCollection(IEnumerable<ImageData> original) : base(new CompareByDateTime())
        {
            // A null source gives an empty collection.
            if (null == original)
            {
                return;
            }

            // Null entries are skipped and each item is deep copied, so the new set shares no
            // ImageData with the source.
            foreach (ImageData element in original.Where(item => item != null))
            {
                // An item that compares equal to one already added is dropped by the SortedSet,
                // e.g. a second image with the same type and time whose path differs only in case.
                Add(element.DeepCopy());
            }
        }

        /// <summary>
        /// Copy Constructor : Copies the specified collection of image data, matching an optional filter to the new collection.
        /// </summary>
        /// <param name="original">Defines a collection to be copied to the new collection.</param>
        /// <param name="imageFilterOptions">Defines an optional filter to be applied to the newly created collection.</param>
        public ImageCollection(IEnumerable<ImageData> original, ImageFilterOptions imageFilterOptions) : base(new CompareByDateTime())
        {
            if (null == original)
            {
                return;
            }

            // The filter is applied before copying; a null filter keeps every non-null item.
            foreach (ImageData element in original.Where(item => item != null && item.Match(imageFilterOptions)))
            {
                Add(element.DeepCopy());
            }
        }

        /// <summary>
        /// Deserializes a serialized collection of image data.
        /// </summary>
        /// <param name="info">Defines the serialized object info.</param>
        /// <param name="context">Defines the serialization stream context.</param>
        private ImageCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Defines the self sorting comparison between two instances of image data.
        /// </summary>
        private class CompareByDateTime : IComparer<ImageData>
        {
            /// <summary>
            /// The comparison function.
            /// </summary>
            /// <param name="x">Defines an image data instance.</param>
            /// <param name="y">Defines another image data instance.</param>
            /// <returns>number less than, equal to or greater than 0 if less, equal to or greater than relation satisfied.</returns>
            public int Compare(ImageData x, ImageData y)
            {
                // Sort order: source type ascending (user images first, default images last), then
                // newest creation time first, then path ignoring case.
                if (x == null && y == null)
                {
                    return 0;
                }

                if (x == null || y == null)
                {
                    // Nulls sort after every image.
                    return x == null ? 1 : -1;
                }

                if (x.ImageSourceType < y.ImageSourceType)
                {
                    return -1;
                }

                if(x.ImageSourceType > y.ImageSourceType)
                {
                    return 1;
                }

                // Reverse sort by DateTime
                int rc = x.CreationTime.CompareTo(y.CreationTime);

                if (rc != 0)
                {
                    // Negated so that later times come first, e.g. a 10:00 image comes before a
                    // 09:00 image of the same type.
                    return -rc;
                }

                // Ties on type and time fall back to the path; equal paths make two items
                // duplicates.
                return string.Compare(x.Path, y.Path, System.StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Defines a function to serialize the information within the object instance.
        /// </summary>
        /// <param name="info">Defines the serialized object info</param>
        /// <param name="context">Defines the serialization stream context</param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Hands off to SortedSet's own serialization.
            base.GetObjectData(info, context);
        }
    }
}
