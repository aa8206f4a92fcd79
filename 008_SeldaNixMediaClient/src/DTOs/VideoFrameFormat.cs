using System;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Value type for a video frame size. Equality, ordering and hashing use only Width and Height,
    /// so two instances with the same numbers are interchangeable as keys.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public sealed class VideoFrameFormat : IEquatable<VideoFrameFormat>, IComparable<VideoFrameFormat>, IComparable
    {
        public int Width { get; private set; }

        public int Height { get; private set; }

        /// <summary>
        /// Json.NET uses this constructor on deserialization, matching the camelCase "width" and
        /// "height" fields to the parameters.
        /// </summary>
        [JsonConstructor]
        public VideoFrameFormat(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// A null original yields a 0 x 0 instance rather than throwing, so copying null gives the
        /// empty format.
        /// </summary>
        public VideoFrameFormat(VideoFrameFormat original)
        {
            if (original == null) return;
            Width = original.Width;
            Height = original.Height;
        }

        #region utility methods

        /// <summary>
        /// Determine if the provided object is a correct  VideoFrameFormat
        /// </summary>
        /// <param name="key"> key for determination. </param>
        /// <returns> true if it is a correct VideoFrameFormat, otherwise false. </returns>
        public static bool IsValid(VideoFrameFormat key)
        {
            // Null counts as invalid. A 0 x 0 size is still valid because only negative dimensions
            // fail.
            if (key == null)
            {
                return false;
            }

            return key.Width >= 0 && key.Height >= 0;
        }

        /// <summary>
        /// Determine if the provided object is a correct VideoFrameFormat
        /// </summary>
        /// <returns> true if it is a correct VideoFrameFormat, otherwise false. </returns>
        public bool IsValid()
        {
            return IsValid(this);
        }


        /// <summary>
        /// Make empty VideoFrameFormat
        /// </summary>
        /// <returns> empty VideoFrameFormat </returns>

        public static VideoFrameFormat MakeEmpty()
        {
            return new VideoFrameFormat(0, 0);
        }

        /// <summary>
        /// Determine if the provided object is empty.
        /// </summary>
        /// <param name="obj"> object for determination. </param>
        /// <returns> true if it is empty, otherwise false. </returns>
        public static bool IsEmpty(VideoFrameFormat obj)
        {
            // Null counts as empty, so IsEmpty(null) is true while IsValid(null) is false.
            if (obj == null)
            {
                return true;
            }

            return obj.Width == 0 && obj.Height == 0;
        }

        /// <summary>
        /// Determine if this object is empty.
        /// </summary>
        /// <returns> true if empty otherwise false. </returns>
        public bool IsEmpty()
        {
            return IsEmpty(this);
        }

        /// <summary>
        /// Make current object empty
        /// </summary>
        public void Empty()
        {
            Width = 0;
            Height = 0;
        }

        /// <summary>
        /// Deep copy
        /// </summary>
        /// <returns> deep copied object </returns>
        public VideoFrameFormat DeepCopy()
        {
            return new VideoFrameFormat(this);
        }

        #endregion

        #region Update

        /// <summary>
        /// Returns true only when a dimension actually changed, so callers can skip change
        /// notification on a no-op. A null argument resets to 0 x 0.
        /// </summary>
        internal bool Update(VideoFrameFormat newVideoFrameFormat)
        {
            if (newVideoFrameFormat == null)
            {
                if (Width == 0 && Height == 0)
                {
                    return false;
                }

                Width = 0;
                Height = 0;
                return true;
            }

            if (Width == newVideoFrameFormat.Width && Height == newVideoFrameFormat.Height)
            {
                return false;
            }

            Width = newVideoFrameFormat.Width;
            Height = newVideoFrameFormat.Height;
            return true;
        }

        /// <summary>
        /// Same change-detection contract as the object overload: false when both values already
        /// match.
        /// </summary>
        internal bool Update(int width, int height)
        {
            if (Width == width && Height == height)
                return false;
            Width = width;
            Height = height;
            return true;
        }

        #endregion

        #region operators

        /// <summary>
        /// Null sorts before any instance (returns 1). A non-VideoFrameFormat argument throws
        /// instead of returning an order.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }

            var key = obj as VideoFrameFormat;

            if (key == null)
            {
                throw new ArgumentException("Object is not a VideoFrameFormat", "obj");
            }

            return CompareTo(key);
        }

        /// <summary>
        /// Compare two VideoFrameFormat
        /// </summary>
        /// <param name="other"> left VideoFrameFormat </param>
        /// <returns> 0 if they are the same, -1 if left object is less than the right one, 1 if the
        /// left object is greater than the right one. </returns>
        public int CompareTo(VideoFrameFormat other)
        {
            // Ordering is width first, then height. For example, 640 x 480 sorts before 1280 x
            // 720, and 1280 x 720 sorts before 1280 x 1080.
            if (ReferenceEquals(other, null))
            {
                return 1;
            }

            if (ReferenceEquals(this, other) || Equals(other))
            {
                return 0;
            }

            int comparison;
            comparison = Width.CompareTo(other.Width);
            if (comparison != 0)
            {
                return comparison;
            }

            comparison = Height.CompareTo(other.Height);

            if (comparison == 0)
            {
                return 0;
            }

            return comparison;
        }

        /// <summary>
        /// Compare two VideoFrameFormat
        /// </summary>
        /// <param name="left"> left object. </param>
        /// <param name="right"> right object. </param>
        /// <returns> 0 if they are the same, -1 if left object is less than the right one, 1 if the
        /// left object is greater than the right one. </returns>
        public static int Compare(VideoFrameFormat left, VideoFrameFormat right)
        {
            // Unlike CompareTo, a null left operand returns 1, so null compares greater than an
            // instance here. Compare(null, x) and x.CompareTo(null) therefore both return 1.
            if (ReferenceEquals(left, right))
            {
                return 0;
            }

            if (ReferenceEquals(left, null))
            {
                return 1;
            }

            if (left.Equals(right))
            {
                return 0;
            }

            return left.CompareTo(right);
        }

        /// <summary>
        /// Check the equality of VideoFrameFormat
        /// </summary>
        /// <param name="other"> This VideoFrameFormat. </param>
        /// <returns> True if they are equal otherwise false. </returns>
        public bool Equals(VideoFrameFormat other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return other.Width == Width &&
                other.Height == Height;
        }

        /// <summary>
        /// Check the equality of VideoFrameFormat
        /// </summary>
        /// <param name="obj"> object reference </param>
        /// <returns> True if they are equal otherwise false. </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var key = obj as VideoFrameFormat;

            return key != null && Equals(key);
        }

        /// <summary>
        /// Determines whether two specified object have the same value.
        /// </summary>
        /// <param name="left"> This VideoFrameFormat. </param>
        /// <param name="right"> Another VideoFrameFormat to compare to. </param>
        /// <returns> true if the value of left is the same as the value of right; otherwise, false. </returns>
        public static bool operator ==(VideoFrameFormat left, VideoFrameFormat right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            if (ReferenceEquals(left, null))
            {
                return false;
            }

            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether two specified object have different values.
        /// </summary>
        /// <param name="left"> This VideoFrameFormat. </param>
        /// <param name="right"> Another VideoFrameFormat to compare to. </param>
        /// <returns> true if the value of left is different than the value of right; otherwise, false. </returns>
        public static bool operator !=(VideoFrameFormat left, VideoFrameFormat right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Compare two VideoFrameFormat and determine right
        /// </summary>
        /// <param name="left"> This VideoFrameFormat. </param>
        /// <param name="right"> Another VideoFrameFormat to compare to. </param>
        /// <returns> true if the value of left is less than the value of right; otherwise, false. </returns>
        public static bool operator <(VideoFrameFormat left, VideoFrameFormat right)
        {
            return Compare(left, right) < 0;
        }

        /// <summary>
        /// Compare two VideoFrameFormat and determine right
        /// </summary>
        /// <param name="left"> This VideoFrameFormat. </param>
        /// <param name="right"> Another VideoFrameFormat to compare to. </param>
        /// <returns> true if the value of left is less than or equal to the value of right;
        /// otherwise, false. </returns>
        public static bool operator <=(VideoFrameFormat left, VideoFrameFormat right)
        {
            // Two nulls, or the same instance, count as less-or-equal before Compare is reached.
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            return Compare(left, right) < 0 || left != null && left.Equals(right);
        }

        /// <summary>
        /// Compare two VideoFrameFormat and determine right
        /// </summary>
        /// <param name="left"> This VideoFrameFormat. </param>
        /// <param name="right"> Another VideoFrameFormat to compare to. </param>
        /// <returns> true if the value of left is greater than the value of right; otherwise,
        /// false. </returns>
        public static bool operator >(VideoFrameFormat left, VideoFrameFormat right)
        {
            return Compare(left, right) > 0;
        }

        /// <summary>
        /// Compare two VideoFrameFormat and determine right
        /// </summary>
        /// <param name="left"> This VideoFrameFormat. </param>
        /// <param name="right"> Another VideoFrameFormat to compare to. </param>
        /// <returns> true if the value of left is greater than or equal to the value of right;
        /// otherwise, false. </returns>
        public static bool operator >=(VideoFrameFormat left, VideoFrameFormat right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            // The Equals check is guarded by the null test so a null left operand with a non-null
            // right does not throw.
            return Compare(left, right) > 0 || left != null && left.Equals(right);
        }

        /// <summary>
        /// Generates hash code of VideoFrameFormat object
        /// </summary>
        /// <returns> Hashcode of VideoFrameFormat object </returns>
        public override int GetHashCode()
        {
            // Overflow is allowed to wrap. Height is mixed in before Width, so swapped dimensions
            // such as 640 x 480 and 480 x 640 hash differently.
            unchecked
            {
                var hashCode = 82729;
                hashCode = (hashCode * 499) ^ Height.GetHashCode();
                hashCode = (hashCode * 499) ^ Width.GetHashCode();
                return hashCode;
            }
        }

        #endregion

        /// <summary>
        /// Returns string representation of VideoFrameFormat
        /// </summary>
        public override string ToString()
        {
            // Produces text such as "1280 x 720".
            return $"{Width} x {Height}";
        }
    }
}
