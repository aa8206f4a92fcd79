/*
 * Four lightweight descriptions of a video frame. UnmanagedFrameReference and Direct3DSurface hold
 * a native pointer with its dimensions. Their constructors delegate to a public Update, so a
 * single instance can be pointed at each new frame in turn. SolidColorFrameReference and
 * BitmapFrameReference are immutable once built. Each class has a short ToString summary for
 * logging.
 */
using System;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// A frame held in memory that the media engine owns: a pointer, its size and the frame's dimensions.
    /// </summary>
    public sealed class UnmanagedFrameReference
    {
        public int Width { get; private set; }

        public int Height { get; private set; }

        /// <summary>
        /// Only the pointer is stored. The class copies no frame data and has no code that frees
        /// the memory.
        /// </summary>
        public IntPtr Buffer { get; private set; }

        /// <summary>
        /// Stored as given and not checked against Width times Height.
        /// </summary>
        public int BufferSize { get; private set; }

        public UnmanagedFrameReference(int width, int height, IntPtr buffer, int bufferSize)
        {
            // Building through Update keeps the constructor and later refreshes setting the same
            // four values.
            Update(width, height, buffer, bufferSize);
        }

        public void Update(int width, int height, IntPtr buffer, int bufferSize)
        {
            Width = width;
            Height = height;
            Buffer = buffer;
            BufferSize = bufferSize;
        }

        public override string ToString() => $"Unmanaged[{Width}x{Height}, {BufferSize} bytes]";
    }

    /// <summary>
    /// A frame of one color.
    /// </summary>
    public sealed class SolidColorFrameReference
    {
        public byte A { get; }

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }

        public int Width { get; }

        public int Height { get; }

        public SolidColorFrameReference(byte a, byte r, byte g, byte b, int width, int height)
        {
            A = a;
            R = r;
            G = g;
            B = b;
            Width = width;
            Height = height;
        }

        /// <summary>
        /// The channels come from the HexColor; for example new HexColor("#336699") supplies A=255,
        /// R=0x33, G=0x66, B=0x99.
        /// </summary>
        public SolidColorFrameReference(int width, int height, HexColor color)
            : this(color.A, color.R, color.G, color.B, width, height)
        {
        }

        /// <summary>
        /// With those channels and 1280x720 this gives "SolidColor[#FF336699, 1280x720]".
        /// </summary>
        public override string ToString() => $"SolidColor[#{A:X2}{R:X2}{G:X2}{B:X2}, {Width}x{Height}]";
    }

    /// <summary>
    /// A frame held as managed pixel bytes.
    /// </summary>
    public sealed class BitmapFrameReference
    {
        public byte[] Pixels { get; }

        public int Width { get; }

        public int Height { get; }

        public BitmapFrameReference(byte[] pixels, int width, int height)
        {
            // A null array is rejected. Otherwise the caller's array itself is kept, so later
            // writes to it change this frame's pixels.
            Pixels = pixels ?? throw new ArgumentNullException(nameof(pixels));
            Width = width;
            Height = height;
        }

        public override string ToString() => $"Bitmap[{Width}x{Height}]";
    }

    /// <summary>
    /// A GPU surface that the media engine renders a frame into.
    /// </summary>
    public sealed class Direct3DSurface
    {
        public IntPtr Surface { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public Direct3DSurface(IntPtr surface, int width, int height)
        {
            Update(surface, width, height);
        }

        /// <summary>
        /// Replaces the pointer and the size together, so readers never see a new surface paired
        /// with old dimensions.
        /// </summary>
        public void Update(IntPtr surface, int width, int height)
        {
            Surface = surface;
            Width = width;
            Height = height;
        }

        public override string ToString() => $"Direct3DSurface[{Width}x{Height}]";
    }
}
