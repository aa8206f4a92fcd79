using System;
using System.Collections.Generic;
using SeldaNix.MediaClient.DTOs;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SeldaNix.MediaFacade.Utilities
{
    /// <summary>
    /// Factory class to create the <see cref="SoftwareBitmap"/> based on the <see cref="Uri"/> resource of image and <see cref="Color"/>.
    /// </summary>
    public static class SoftwareBitmapFactory
    {
        #region Public Static methods
        /// <summary>
        /// Creates the <see cref="SoftwareBitmap"/> instance from the specified <see cref="Uri"/>
        /// </summary>
        /// <param name="uri">The <see cref="Uri"/> from which the image is to be loaded.</param>
        /// <returns>The <see cref="SoftwareBitmap"/> created from the given URI.</returns>
        /// <exception cref="ArgumentNullException">If the uri provided is null.</exception>
        public static SoftwareBitmap CreateSoftwareBitmap(Uri uri)
        {
            if(uri == null)
            {
                throw new ArgumentNullException("uri", "Uri argument is required!");
            }

            var bitmapImage = new BitmapImage(uri);
            
            // Let's calculate the stride of the image from the number of bits per pixel, which determines the format of the image
            // plus the pixel height of the image to create a byte buffer to use to move the pixels from the image to the Software bitmap.
            var stride = (bitmapImage.PixelWidth * bitmapImage.Format.BitsPerPixel + 7) / 8;
            // The buffer covers whole rows of stride bytes; for 10 pixels at 24 bits per pixel the
            // stride is (10 * 24 + 7) / 8 = 30 bytes.
            byte[] pixels = new byte[stride * bitmapImage.PixelHeight];
            bitmapImage.CopyPixels(pixels, stride, 0);

            // The palette is passed through so indexed formats keep their colours; it is null for
            // non-indexed images.
            var rv = new SoftwareBitmap(bitmapImage.Format, bitmapImage.PixelWidth, bitmapImage.PixelHeight, bitmapImage.Palette);
            rv.CopyFromBuffer(pixels);

            return rv;
        }

        /// <summary>
        /// Creates bitmap source of indexed image format with one color pallete. This does not hold good for images with pixel format of indexed 1 bit
        /// as the colors need to be inverted.
        /// </summary>
        public static SoftwareBitmap CreateBitmapSourceFromColor(Color color, int width, int height)
        {
            if (width < 0) throw new ArgumentException("Width argument must be greater than or equal to zero", "width");
            if (height < 0) throw new ArgumentException("Height argument must be greater than or equal to zero", "height");

            // One bit per pixel, rounded up to whole bytes per row; a width of 10 gives (10 + 7) /
            // 8 = 2 bytes.
            int stride = (width + 7) / 8;
            byte[] imageData = new byte[height * stride];
            try
            {
                List<Color> palette = new List<Color> { color };
                var bitmapPalette = new BitmapPalette(palette);
                // The palette holds only the given colour and every byte of imageData is zero, so
                // each Indexed1 pixel selects entry 0 and the whole image is that colour.
                var bitmap = BitmapSource.Create(width, height, 96, 96, PixelFormats.Indexed1, bitmapPalette, imageData, stride);

                // Recomputed from the created bitmap rather than reused, using the same rounding
                // as the URI overload; for Indexed1 it yields the same value as above.
                stride = (bitmap.PixelWidth * bitmap.Format.BitsPerPixel + 7) / 8;
                byte[] pixels = new byte[stride * bitmap.PixelHeight];
                bitmap.CopyPixels(pixels, stride, 0);

                var rv = new SoftwareBitmap(bitmap.Format, bitmap.PixelWidth, bitmap.PixelHeight, bitmap.Palette);
                rv.CopyFromBuffer(pixels);

                return rv;
            }
            catch (ArgumentException e)
            {
                // stride here is the last value assigned, so it reflects whichever of the two
                // computations ran before the failure.
                string errorMessage = string.Format("Wrong arguments: {0}x{1}, stride={2}, Color={3}", width, height, stride, color);
                throw new ArgumentException(errorMessage, e);
            }

        }
        #endregion
    }
}
