using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.WPF.Extensions
{
    /// <summary>
    /// Reads images into a <see cref="BitmapFrameReference"/> (BGRA pixels, 4 bytes each).
    /// </summary>
    public static class BitmapFrameReferenceExtensions
    {
        /// <summary>
        /// Loads the image at <paramref name="uri"/>; null when it can't be read.
        /// </summary>
        public static BitmapFrameReference FromUri(Uri uri)
        {
            try
            {
                var image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.UriSource = uri;
                image.EndInit();
                return image.FromBitmapSource();
            }
            catch
            {
                return null;
            }
        }

        public static BitmapFrameReference FromBitmapSource(this BitmapSource source)
        {
            var converted = new FormatConvertedBitmap(source, PixelFormats.Bgra32, null, 0);
            var stride = converted.PixelWidth * 4;
            var pixels = new byte[stride * converted.PixelHeight];
            converted.CopyPixels(pixels, stride, 0);
            return new BitmapFrameReference(pixels, converted.PixelWidth, converted.PixelHeight);
        }
    }
}
