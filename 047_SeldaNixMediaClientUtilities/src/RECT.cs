namespace SeldaNix.MediaClient.Utilities
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Win32 RECT structure: a rectangle given by its edges, right and bottom exclusive.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT : IEquatable<RECT>
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public RECT(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        /// <summary>
        /// Edges in device units; fractions are rounded to the nearest pixel.
        /// </summary>
        public RECT(double left, double top, double right, double bottom)
            : this((int)Math.Round(left), (int)Math.Round(top), (int)Math.Round(right), (int)Math.Round(bottom))
        {
        }

        public RECT(POINT topLeft, POINT bottomRight)
            : this(topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y)
        {
        }

        public int GetWidth()
        {
            return Right - Left;
        }

        public int GetHeight()
        {
            return Bottom - Top;
        }

        /// <summary>
        /// A rectangle with no area (right not past left, or bottom not past top) is empty.
        /// </summary>
        public bool IsEmpty()
        {
            return Right <= Left || Bottom <= Top;
        }

        /// <summary>
        /// Gives the overlap of two rectangles; false, with an all-zero result, when they do not overlap.
        /// </summary>
        public static bool Intersect(out RECT result, RECT first, RECT second)
        {
            result = new RECT(Math.Max(first.Left, second.Left), Math.Max(first.Top, second.Top),
                              Math.Min(first.Right, second.Right), Math.Min(first.Bottom, second.Bottom));
            if (result.IsEmpty())
            {
                result = default(RECT);
                return false;
            }

            return true;
        }

        public bool Equals(RECT other)
        {
            return Left == other.Left && Top == other.Top && Right == other.Right && Bottom == other.Bottom;
        }

        public override bool Equals(object obj)
        {
            return obj is RECT other && Equals(other);
        }

        public override int GetHashCode()
        {
            return ((Left * 397 ^ Top) * 397 ^ Right) * 397 ^ Bottom;
        }

        public static bool operator ==(RECT first, RECT second)
        {
            return first.Equals(second);
        }

        public static bool operator !=(RECT first, RECT second)
        {
            return !first.Equals(second);
        }

        public override string ToString()
        {
            return $"({Left}, {Top}, {Right}, {Bottom})";
        }
    }
}
