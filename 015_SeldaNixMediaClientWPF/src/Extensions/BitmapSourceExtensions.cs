using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace SeldaNix.MediaClient.WPF.Extensions
{
    /// <summary>
    /// Saves a WPF bitmap as PNG, to a base64 string or a file.
    /// </summary>
    public static class BitmapSourceExtensions
    {
        public static string ToBase64(this BitmapSource source)
        {
            using (var stream = new MemoryStream())
            {
                Encode(source, stream);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        /// <summary>
        /// Writes the bitmap to <paramref name="file"/>; false when the file can't be written.
        /// </summary>
        public static bool ToFile(this BitmapSource source, FileSystemInfo file)
        {
            try
            {
                using (var stream = File.Create(file.FullName))
                {
                    Encode(source, stream);
                }

                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        private static void Encode(BitmapSource source, Stream stream)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(source));
            encoder.Save(stream);
        }
    }
}
