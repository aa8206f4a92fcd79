/*
 * Compresses byte arrays to GZip format and restores them, entirely in memory. Each method rejects
 * null input, streams the bytes through a GZipStream over a MemoryStream, and copies out exactly
 * the bytes written.
 */
namespace SeldaNix.MediaClient.Utilities
{
    using System;
    using System.IO;
    using System.IO.Compression;

    /// <summary>
    /// Methods for compressing and decompressing bytes
    /// </summary>
    public static class GZipUtilities
    {
        /// <summary>
        /// Compress the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>Compressed bytes</returns>
        /// <exception cref="System.ArgumentNullException">data;Data is required</exception>
        public static byte[] Compress(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data", "Data is required");
            }

            using (var inms = new MemoryStream())
            {
                // Passing true for leaveOpen keeps inms usable after gss is closed, so its length
                // and buffer can still be read.
                using (var gss = new GZipStream(inms, CompressionMode.Compress, true))
                {
                    gss.Write(data, 0, data.Length);
                    // Closing flushes the last compressed block and the GZip footer into inms;
                    // reading its length before this would miss them.
                    gss.Close();

                    var final = new byte[inms.Length];
                    // GetBuffer can return an array larger than the data, so only Length bytes are
                    // copied: 10 bytes held in a 256-byte buffer give a 10-byte result.
                    Array.Copy(inms.GetBuffer(), final, inms.Length);
                    return final;
                }
            }
        }

        /// <summary>
        /// Decompress the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>Uncompressed bytes</returns>
        /// <exception cref="System.ArgumentNullException">data;Data is required</exception>
        public static byte[] Decompress(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data", "Data is required");
            }

            using (var inms = new MemoryStream(data))
            {
                using (var outms = new MemoryStream())
                {
                    using (var gss = new GZipStream(inms, CompressionMode.Decompress, true))
                    {
                        // CopyTo reads the GZip stream to its end, so outms holds the whole
                        // decompressed payload.
                        gss.CopyTo(outms);
                        gss.Close();

                        var final = new byte[outms.Length];
                        Array.Copy(outms.GetBuffer(), final, outms.Length);
                        return final;
                    }
                }
            }
        }
    }
}
