/*
 * Stores a width and height as an 8-byte sequential struct with value equality, and converts it to
 * and from text of the form 1280x720. Parse is strict and throws on bad input; TryParse wraps it
 * and returns false with a 0x0 size on any failure.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The layout is sequential and sized to exactly the two 32-bit ints, Width then Height.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 0, Size = 8)]
    public struct VideoFrameSize : IEquatable<VideoFrameSize>, ICopyable<VideoFrameSize>
    {
        #region Members
        public int Width { get; set; }
        public int Height { get; set; }
        #endregion

        #region Constructors

        [JsonConstructor]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public VideoFrameSize(int width, int height)
            : this()
        {
            Width = width;
            Height = height;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public VideoFrameSize(VideoFrameSize original)
            : this()
        {
            Width = original.Width;
            Height = original.Height;
        }
        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool IsEmpty()
        {
            return (Width == 0) && (Height == 0);
        }

        public static VideoFrameSize Parse(string value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value), @"String argument is required!");
            if (String.IsNullOrWhiteSpace(value)) throw new ArgumentException(@"Value cannot be null, empty, or whitespace.", nameof(value));

            // Upper-casing lets either a lower- or upper-case x separate the parts. The split must
            // give exactly two parts, so 1280x720x1 is rejected.
            string upper = value.ToUpperInvariant();
            string[] parts = upper.Split('X');
            if (parts.Length != 2) throw new ArgumentException(@"Value cannot have an invalid format.", nameof(value));

            int width;
            // NumberStyles.Number allows surrounding whitespace, a sign and thousands separators,
            // so " 1,280 X 720 " parses to 1280 by 720; negative values are not rejected.
            if (!Int32.TryParse(parts[0], NumberStyles.Number, CultureInfo.InvariantCulture.NumberFormat, out width))
            {
                throw new ArgumentException(@"Value cannot have an invalid format.", nameof(value));
            }

            int height;
            if (!Int32.TryParse(parts[1], NumberStyles.Number, CultureInfo.InvariantCulture.NumberFormat, out height))
            {
                throw new ArgumentException(@"Value cannot have an invalid format.", nameof(value));
            }

            return new VideoFrameSize(width, height);
        }

        /// <summary>
        /// Any exception from Parse, including one for a null argument, is swallowed and reported
        /// as false.
        /// </summary>
        public static bool TryParse(string value, out VideoFrameSize result)
        {
            try
            {
                result = Parse(value);
                return true;
            }
            catch
            {
                // ignored
            }

            // The out value on failure is the default, which equals Empty, 0x0.
            result = new VideoFrameSize();
            return false;
        }

        public static readonly VideoFrameSize Empty = new VideoFrameSize(0, 0);

        public VideoFrameSize DeepCopy()
        {
            return new VideoFrameSize(this);
        }

        #endregion

        #region IEquatable<VideoFrameSize>

        public bool Equals(VideoFrameSize other)
        {
            // Compares both sides directly; a struct has no null case.
            return ((other.Width == Width) && (other.Height == Height));
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            return obj is VideoFrameSize && Equals((VideoFrameSize) obj);
        }

        #endregion

        #region Operators

        public override int GetHashCode()
        {
            // For example, 2 x 3 gives 794 XOR 3 = 793.
            return (Width*397) ^ Height;
        }

        public static bool operator ==(VideoFrameSize left, VideoFrameSize right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(VideoFrameSize left, VideoFrameSize right)
        {
            return !left.Equals(right);
        }

        #endregion

        #region Object

        public override string ToString()
        {
            // Has no spaces, so Parse accepts the output and 1280x720 round-trips.
            return $@"{Width}x{Height}";
        }

        #endregion
    }
}
