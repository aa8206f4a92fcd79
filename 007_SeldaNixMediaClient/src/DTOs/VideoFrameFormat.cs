/*
 * Holds a mutable width and height pair used as a frame format, with value equality, a
 * width-then-height ordering and the full set of comparison operators. Instances change only
 * through Empty and the internal Update methods, which report whether anything changed. IsEmpty
 * treats null as empty, and IsValid treats null as invalid.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// This member is not intended to be called outside of this namespace, and will be
    /// changing soon.
    /// </summary>
    /// <remarks>Video Frame Format.
    /// </remarks>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public sealed class VideoFrameFormat 
        : IEquatable<VideoFrameFormat>, IComparable<VideoFrameFormat>, IComparable
    {
        #region Members

        public int Width { get; private set; }
        public int Height { get; private set; }

        #endregion

        #region Constructors

        [JsonConstructor]
        public VideoFrameFormat(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// A null source leaves the new format at 0 x 0.
        /// </summary>
        public VideoFrameFormat(VideoFrameFormat original)
        {
            if (original == null) return;
            Width = original.Width;
            Height = original.Height;
        }
        #endregion

        #region Methods
        public static bool IsValid(VideoFrameFormat key)
        {
            if (key == null) return false;
            // Zero counts as valid, so a 0 x 0 format is both valid and empty; only a negative
            // side fails.
            return ((key.Width >= 0) && (key.Height >= 0));
        }

        public bool IsValid()
        {
            return IsValid(this);
        }

        public static VideoFrameFormat MakeEmpty()
        {
            return new VideoFrameFormat(0, 0);
        }

        public static bool IsEmpty(VideoFrameFormat obj)
        {
            if (obj == null) return true;
            return (obj.Width == 0) && (obj.Height == 0);
        }

        public bool IsEmpty()
        {
            return IsEmpty(this);
        }

        public void Empty()
        {
            Width = 0;
            Height = 0;
        }
         
        public VideoFrameFormat DeepCopy()
        {
            return new VideoFrameFormat(this);
        }

        /// <summary>
        /// Returns true only when the stored size changed. A null argument resets to 0 x 0; copying
        /// 640 x 480 onto a 640 x 480 format returns false, while 1280 x 720 returns true.
        /// </summary>
        internal bool Update(VideoFrameFormat newVideoFrameFormat)
        {
            if (newVideoFrameFormat == null)
            {
                if (Width == 0 && Height == 0) return false;
                Width = 0;
                Height = 0;
                return true;
            }

            if (Width == newVideoFrameFormat.Width && Height == newVideoFrameFormat.Height) return false;
            Width = newVideoFrameFormat.Width;
            Height = newVideoFrameFormat.Height;

            return true;
        }

        /// <summary>
        /// Follows the same change-reporting rule for raw numbers; there is no range check, so
        /// negatives are stored as given.
        /// </summary>
        internal bool Update(int width, int height)
        {
            if ((Width == width) && (Height == height)) return false;
            Width = width;
            Height = height;

            return true;
        }

        #endregion

        #region IComparable<T> Members

        public int CompareTo(object obj)
        {
            // Null sorts before any format; an object that is not a format throws
            // ArgumentException.
            if (obj == null) return 1;
            var other = obj as VideoFrameFormat;
            if (other != null) return CompareTo(other);
            throw new ArgumentException(@"Object is not a VideoFrameFormat", nameof(obj));
        }

        /// <summary>
        /// Orders by width, then height: 1280 x 720 precedes 1920 x 1080 on width alone, and 1280 x
        /// 720 precedes 1280 x 1024 on height.
        /// </summary>
        public int CompareTo(VideoFrameFormat other)
        {
            if (other == null) return 1;
            if (ReferenceEquals(this, other) || Equals(other)) return 0;

            int comparison = Width.CompareTo(other.Width);
            if (comparison != 0) return comparison;

            comparison = Height.CompareTo(other.Height);
            if (comparison == 0) return 0;

            return comparison;
        }

        /// <summary>
        /// Reference-equal arguments, including two nulls, give 0, and a null left gives 1;
        /// otherwise the result comes from CompareTo.
        /// </summary>
        public static int Compare(VideoFrameFormat left, VideoFrameFormat right)
        {
            if (ReferenceEquals(left, right)) return 0;
            if (ReferenceEquals(left, null)) return 1;

            return !left.Equals(right) ? left.CompareTo(right) : 0;
        }

        #endregion

        #region IEquatable<T> Members

        public bool Equals(VideoFrameFormat other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;

            return other.Width.Equals(Width) && other.Height.Equals(Height);
        }

        #endregion

        #region Object

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            var other = obj as VideoFrameFormat;
            return (other != null) && Equals(other);
        }

        #endregion
        #region Overrides

        public static bool operator ==(VideoFrameFormat left, VideoFrameFormat right)
        {
            if (ReferenceEquals(left, right)) return true;
            return ((object)left != null) && left.Equals(right);
        }

        public static bool operator !=(VideoFrameFormat left, VideoFrameFormat right)
        {
            return !(left == right);
        }

        public static bool operator <(VideoFrameFormat left, VideoFrameFormat right)
        {
            return Compare(left, right) < 0;
        }

        /// <summary>
        /// Adds an equality check to Compare so that equal formats satisfy &lt;=; two nulls give
        /// true through the reference test.
        /// </summary>
        public static bool operator <=(VideoFrameFormat left, VideoFrameFormat right)
        {
            if (ReferenceEquals(left, right)) return true;
            return (Compare(left, right) < 0) || ((left != null) && left.Equals(right));
        }

        public static bool operator >(VideoFrameFormat left, VideoFrameFormat right)
        {
            return Compare(left, right) > 0;
        }

        public static bool operator >=(VideoFrameFormat left, VideoFrameFormat right)
        {
            if (ReferenceEquals(left, right)) return true;
            return (Compare(left, right) > 0) || ((left != null) && left.Equals(right));
        }

        /// <summary>
        /// Mixes height, then width, into a fixed seed with multiplier 499, so it agrees with
        /// Equals on both sides; the value changes whenever Update or Empty changes the size.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = 82729;
                hashCode = (hashCode*499) ^ Height.GetHashCode();
                hashCode = (hashCode*499) ^ Width.GetHashCode();
                return hashCode;
            }
        }

        #endregion

        public override string ToString()
        {
            // Prints with spaces around the x, as in 1280 x 720, unlike VideoFrameSize.
            return $"{Width} x {Height}";
        }
    }
}
