/*
 * Turns a SoftwareBitmap into a 96 DPI Bgra32 WriteableBitmap, using the first representation
 * present: a solid ColorFrame expanded to a filled pixel array, a managed BitmapFrame pixel array
 * copied as is, or else the UnmanagedFrame buffer. ToBitmap returns the same result typed as a
 * BitmapSource.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.WPF.Extensions
{
    /// <summary>
    /// Turns a <see cref="SoftwareBitmap"/> (a solid color, a BGRA pixel array or an engine-owned
    /// BGRA buffer) into a WPF bitmap.
    /// </summary>
    public static class SoftwareBitmapExtensions
    {
        public static WriteableBitmap ToWriteableBitmap(this SoftwareBitmap bitmap)
        {
            if (bitmap == null)
            {
                throw new ArgumentNullException(nameof(bitmap));
            }

            // The color frame is checked first, so it wins even when BitmapFrame or UnmanagedFrame
            // are also set.
            if (bitmap.ColorFrame != null)
            {
                var color = bitmap.ColorFrame;
                // Four bytes per pixel in B, G, R, A order to match Bgra32; a 2x3 color gives 24
                // bytes, every quad the same color.
                var pixels = new byte[color.Width * color.Height * 4];
                for (var i = 0; i < pixels.Length; i += 4)
                {
                    pixels[i] = color.B;
                    pixels[i + 1] = color.G;
                    pixels[i + 2] = color.R;
                    pixels[i + 3] = color.A;
                }

                return Create(color.Width, color.Height, pixels);
            }

            if (bitmap.BitmapFrame != null)
            {
                return Create(bitmap.BitmapFrame.Width, bitmap.BitmapFrame.Height, bitmap.BitmapFrame.Pixels);
            }

            var frame = bitmap.UnmanagedFrame;
            var result = new WriteableBitmap(frame.Width, frame.Height, 96, 96, PixelFormats.Bgra32, null);
            // The stride comes from the buffer, e.g. 1920x1080 with 8294400 bytes gives 7680 bytes
            // per row, so padded rows work as long as the buffer holds exactly Height rows.
            result.WritePixels(new System.Windows.Int32Rect(0, 0, frame.Width, frame.Height), frame.Buffer, frame.BufferSize, frame.BufferSize / frame.Height);
            return result;
        }

        public static BitmapSource ToBitmap(this SoftwareBitmap bitmap)
        {
            return bitmap.ToWriteableBitmap();
        }

        private static WriteableBitmap Create(int width, int height, byte[] pixels)
        {
            var result = new WriteableBitmap(width, height, 96, 96, PixelFormats.Bgra32, null);
            // Stride width*4 means the array must hold unpadded rows.
            result.WritePixels(new System.Windows.Int32Rect(0, 0, width, height), pixels, width * 4, 0);
            return result;
        }
    }
}
