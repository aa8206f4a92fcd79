/*
 * Width-and-height value type that is printed as "WIDTHxHEIGHT" and parsed from that form, for
 * example "1920x1080", with the separator matched in either case. Equality and hashing use both
 * dimensions, and Empty is 0x0, which TryParse returns on failure. As a struct it is copied on
 * assignment, so DeepCopy gives the same result as a plain copy.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Newtonsoft.Json;


namespace SeldaNix.MediaClient.DTOs
{

    public struct VideoFrameSize: IEquatable<VideoFrameSize>, ICopyable<VideoFrameSize>
    {
        public static readonly VideoFrameSize Empty = new VideoFrameSize(0, 0);


        public int Width { get; set; }

        public int Height { get; set; }


        [JsonConstructor]
        public VideoFrameSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public VideoFrameSize(VideoFrameSize original)
        {
            Width = original.Width;
            Height = original.Height;
        }

        /// <summary>
        /// Both dimensions must be zero, so 0x5 is not empty.
        /// </summary>
        public bool IsEmpty()
        {
            return Width == 0 && Height == 0;
        }

        [SuppressMessage("ReSharper", "RedundantIfElseBlock")]
        public static VideoFrameSize Parse(string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value), "String argument is required!");
            }
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new ArgumentException("Value cannot be null, empty, or whitespace.", nameof(value));
            }

            // Upper-casing lets both "1280x720" and "1280X720" split on 'X'.
            string valueUpper = value.ToUpperInvariant();
            string[] split = valueUpper.Split('X');
            if (split.Length != 2)
            {
                throw new ArgumentException("Value cannot have an invalid format.", nameof(value));
            }
            
            // NumberStyles.Number allows invariant thousands separators, signs and zero fractions,
            // so "1,920x1,080" parses to 1920 by 1080 and "-5x10" gives a negative width.
            if (!int.TryParse(split[0], NumberStyles.Number, CultureInfo.InvariantCulture.NumberFormat, out int width))
            {
                throw new ArgumentException("Value cannot have an invalid format.", nameof(value));
            }
            
            if (!int.TryParse(split[1], NumberStyles.Number, CultureInfo.InvariantCulture.NumberFormat, out int height))
            {
                throw new ArgumentException("Value cannot have an invalid format.", nameof(value));
            }
            return new VideoFrameSize(width, height);
        }

        public static bool TryParse(string value, out VideoFrameSize result)
        {
            try
            {
                result = Parse(value);
                return true;
            }
            catch
            {
                // Any parse exception yields Empty.
                result = Empty;
            }
            return false;
        }


        public VideoFrameSize DeepCopy()
        {
            return new VideoFrameSize(this);
        }

        public bool Equals(VideoFrameSize other)
        {
            return other.Width == Width && other.Height == Height;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            // Only a boxed VideoFrameSize can be equal; null and other types give false.
            return obj is VideoFrameSize && Equals((VideoFrameSize)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Example: a 2x3 size hashes to (2*397) ^ 3 = 794 ^ 3 = 793.
                return (Width*397) ^ Height;
            }
        }

        public static bool operator ==(VideoFrameSize left, VideoFrameSize right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(VideoFrameSize left, VideoFrameSize right)
        {
            return !left.Equals(right);
        }

        public override string ToString()
        {
            // Lowercase 'x' output parses back to the same size through Parse.
            return $"{Width}x{Height}";
        }
    }

}
