/*
 * Writes or deletes files under a root directory from received data chunks, one file per chunk
 * name. Write checks the directory and builds a name from the caller's prefix, or else the
 * configured prefix. It strips characters that are invalid in file names, then either deletes the
 * file or writes the chunk's bytes at its position, gunzipping them first when the MIME type is
 * gzip. All file access goes through one static lock, so writes and deletes from every instance in
 * the process run one at a time.
 */
using SeldaNix.MediaClient.DTOs;
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace SeldaNix.MediaClient.Protocol.Session
{
    public class DataWriter : IDataWriter
    {
        /// <summary>
        /// Static rather than per instance, so two DataWriter objects that target the same file
        /// cannot interleave a write with a delete.
        /// </summary>
        private static readonly object Locker = new object();

        public DataWriter(string rootDirectory, string filePrefix)
        {
            this.RootDirectory = rootDirectory;
            this.FilePrefix = filePrefix;
        }

        public string RootDirectory { get; }

        public string FilePrefix { get; }

        /// <summary>
        /// namePrefix takes precedence over FilePrefix, and the chosen prefix is joined to the
        /// chunk name with a hyphen. For chunk Name "log.txt": namePrefix "hostA" gives
        /// "hostA-log.txt"; a blank namePrefix with FilePrefix "app" gives "app-log.txt"; both
        /// blank give "log.txt".
        /// </summary>
        public void Write(DataChunk dataChunk, string namePrefix)
        {
            if (dataChunk == null)
            {
                throw new ArgumentNullException(nameof(dataChunk), "DataChunk argument is required!");
            }

            this.AssertRootDirectory();

            // Normalization runs on the joined name, so invalid characters in the prefix are
            // dropped too. A separator inside the chunk name is removed rather than turning into a
            // subdirectory.
            string filename = NormalizeFilename((!string.IsNullOrWhiteSpace(namePrefix) ? namePrefix + "-"
                : (!string.IsNullOrWhiteSpace(this.FilePrefix) ? this.FilePrefix + "-" : string.Empty)) + dataChunk.Name);
            filename = Path.Combine(this.RootDirectory, filename);

            // A deleted chunk only removes the file; its data and position are not read.
            if (dataChunk.Deleted)
            {
                DeleteFile(filename);
            }
            else
            {
                byte[] data = dataChunk.Data.ToArray();
                // Only the exact MIME string "application/gzip" triggers decompression; any other
                // type is written byte for byte.
                WriteToFile(filename, dataChunk.Position,
                    dataChunk.MimeType == "application/gzip" ? Decompress(data) : data);
            }
        }

        /// <summary>
        /// A position inside the existing file overwrites from there; a position at or past the end
        /// appends at the current end, so no gap is left. Example: for a 100-byte file, 30 bytes at
        /// position 40 fill bytes 40..69 and the file becomes 70 bytes long, while position 150
        /// appends at 100 and the file becomes 130 bytes.
        /// </summary>
        private static void WriteToFile(string filename, ulong position, byte[] data)
        {
            lock (Locker)
            {
                try
                {
                    FileInfo file = new FileInfo(filename);
                    long fileLength = file.Exists ? file.Length : 0;

                    using (FileStream fs = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read | FileShare.Write | FileShare.Delete))
                    {
                        if ((long)position < fileLength)
                        {
                            // Contiguous content - seek to position, reference position 0 is beginning of the file
                            fs.Seek((long)position, SeekOrigin.Begin);
                        }
                        else
                        {
                            fs.Seek(0, SeekOrigin.End);
                        }

                        fs.Write(data, 0, data.Length);
                        // Truncation makes the end of this chunk the end of the file, so a shorter
                        // rewrite does not leave stale bytes from an earlier, longer one.
                        fs.SetLength(fs.Position); // truncate the file starting from the current position if the file is larger
                        fs.Flush();
                    }
                }
                catch (Exception ex)
                {
                    // The wrapper keeps the original exception as inner and adds the byte count,
                    // path and position; leaving the lock block releases the lock even on this
                    // path.
                    throw new Exception(string.Format("Failed to write [{0}] bytes to [{1}] file (position={2})", data?.Length, filename, position), ex);
                }
            }
        }

        private static void DeleteFile(string filename)
        {
            lock (Locker)
            {
                // A missing file is not an error, so deleting twice is harmless.
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
            }
        }

        /// <summary>
        /// The directory is never created here, and the check runs on every Write, so a directory
        /// removed after construction is reported on the next chunk.
        /// </summary>
        private void AssertRootDirectory()
        {
            if (string.IsNullOrEmpty(RootDirectory))
            {
                throw new InvalidOperationException("The root directory is null or empty!");
            }

            if (!Directory.Exists(RootDirectory))
            {
                throw new InvalidOperationException("The directory " + RootDirectory + " does not exist!");
            }
        }

        /// <summary>
        /// Invalid characters are removed, not replaced. On Windows, "a:b?.log" becomes "ab.log".
        /// </summary>
        private static string NormalizeFilename(string filename)
        {
            if (string.IsNullOrEmpty(filename))
            {
                return filename;
            }

            string cleanedFilename = new string(Path.GetInvalidFileNameChars());
            foreach (char character in cleanedFilename)
            {
                filename = filename.Replace(character.ToString(CultureInfo.InvariantCulture), string.Empty);
            }

            return filename;
        }

        /// <summary>
        /// Decompresses byte array
        /// </summary>
        /// <param name="data">Data to decompress</param>
        /// <returns>Decompressed data</returns>
        private static byte[] Decompress(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data), "Data is required");
            }

            using (MemoryStream ms = new MemoryStream(data))
            using (GZipStream gs = new GZipStream(ms, CompressionMode.Decompress, true))
            using (MemoryStream rs = new MemoryStream())
            {
                gs.CopyTo(rs);
                gs.Close();
                byte[] output = new byte[rs.Length]; // re-size byte array to be exact to the contents of the array
                // GetBuffer returns the stream's backing array, whose length is its capacity, so
                // only the first rs.Length bytes are content.
                Array.Copy(rs.GetBuffer(), output, rs.Length);
                return output;
            }
        }
    }
}
