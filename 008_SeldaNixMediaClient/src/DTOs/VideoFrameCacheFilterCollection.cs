/*
 * Keeps a set of MediaStreamType values, created empty, from a comma- or space-separated text
 * list, or as a copy of another set. As a HashSet it ignores duplicates and order. Equality,
 * hashing and ToString depend only on the members, and ToString writes a list that
 * FromCommaSeparatedList can read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace SeldaNix.MediaClient.DTOs
{
    [Serializable]
    public sealed class VideoFrameCacheFilterCollection : HashSet<MediaStreamType>, IEquatable<VideoFrameCacheFilterCollection>, ICopyable<VideoFrameCacheFilterCollection>, ISerializable
    {
        public static VideoFrameCacheFilterCollection FromCommaSeparatedList(string streamTypeList)
        {
            var collection = new VideoFrameCacheFilterCollection();
            if (string.IsNullOrWhiteSpace(streamTypeList))
            {
                // That's fine. We'll filter nothing.
                return collection;
            }

            var separators = new[] { ",", " " };
            // Commas and spaces both split, and RemoveEmptyEntries drops the gaps, so "a, b" and
            // "a,,b" give the same two tokens. A string of only commas leaves none.
            var rawStreamTypes = streamTypeList.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            if (rawStreamTypes.Length == 0)
            {
                // That's fine. We'll filter nothing.
                return collection;
            }

            foreach (var rawStreamType in rawStreamTypes)
            {
                MediaStreamType mediaStreamType;
                // Matching ignores case. A token that is neither a name nor a number is skipped
                // silently, and a numeric token is accepted even if no member has that value. Trim
                // strips whitespace such as tabs, which are not separators.
                if (Enum.TryParse(rawStreamType.Trim(), true, out mediaStreamType))
                {
                    // Adding a type that is already in the set does nothing, so listing one type
                    // twice yields one entry.
                    collection.Add(mediaStreamType);
                }
            }
            
            return collection;
        }
        
        public VideoFrameCacheFilterCollection()
        {
        }

        public VideoFrameCacheFilterCollection(VideoFrameCacheFilterCollection original)
        {
            if (original == null)
            {
                // A null original gives an empty set.
                return;
            }

            foreach (var mediaStreamType in original)
            {
                Add(mediaStreamType);
            }
        }

        private VideoFrameCacheFilterCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Hands off to the base HashSet's serialization, which the private constructor above
            // reads back.
            GetObjectData(info, context);
        }
        
        public VideoFrameCacheFilterCollection DeepCopy()
        {
            return new VideoFrameCacheFilterCollection(this);
        }
        
        public bool Equals(VideoFrameCacheFilterCollection other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Equals(object) given a plain HashSet returns false because of the as cast.
            return SetEquals(other);
        }
        
        public override bool Equals(object obj)
        {
            return Equals(obj as VideoFrameCacheFilterCollection);
        }

        public override int GetHashCode()
        {
            // The fold does not depend on enumeration order, so two equal sets filled in different
            // orders hash alike.
            return this.Aggregate(793, (current, mediaStreamType) => current ^ mediaStreamType.GetHashCode());
        }

        public static bool operator ==(VideoFrameCacheFilterCollection left, VideoFrameCacheFilterCollection right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            return !ReferenceEquals(left, null) && left.Equals(right);
        }

        public static bool operator !=(VideoFrameCacheFilterCollection left, VideoFrameCacheFilterCollection right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            // Members are joined in enumeration order with no spaces.
            return string.Join(",", this);
        }
    }
}
