/*
 * Encodes a WPF bitmap as PNG into a byte array, a Base64 string or a file. Each helper swallows
 * any failure and reports it as null or false instead of throwing. The Base64 form builds on the
 * byte-array form.
 */
namespace SeldaNix.MediaClient.WPF.Utilities
{
    using System;
    using System.IO;
    using System.Windows.Media.Imaging;

    public static class BitmapUtilities
    {
        public static Byte[] BitmapToBytes(BitmapSource bitmapSource)
        {
            try
            {
                if (bitmapSource != null)
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        PngBitmapEncoder encoder = new PngBitmapEncoder();
                        encoder.Frames.Add(BitmapFrame.Create(bitmapSource));
                        encoder.Save(ms);
                        return ms.ToArray();
                    }
                }
            }
            catch
            {
            }
            // Reached on null input or on any encoding error, so callers cannot tell the two
            // apart.
            return null;
        }

        public static String BitmapToBase64(BitmapSource bitmapSource)
        {
            try
            {
                Byte[] raw = BitmapToBytes(bitmapSource);
                if (raw != null)
                {
                    return Convert.ToBase64String(raw);
                }
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// Only FullName is used from the FileSystemInfo, so a directory path fails to open and
        /// ends in false.
        /// </summary>
        public static Boolean BitmapToFile(BitmapSource bitmapSource, FileSystemInfo outputFile)
        {
            if (bitmapSource == null || outputFile == null)
            {
                return false;
            }
            try
            {
                // FileMode.Create replaces any existing file of that name with the new PNG.
                using (Stream stream = new FileStream(outputFile.FullName, FileMode.Create))
                {
                    BitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(bitmapSource));
                    encoder.Save(stream);
                }
                return true;
            }
            catch
            {
            }
            return false;
        }
    }
}
