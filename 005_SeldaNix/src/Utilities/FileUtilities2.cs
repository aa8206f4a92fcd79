using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace SeldaNix.Common.App.Utilities
{
    /// <summary>
    /// File helpers for the crash and hang history and the problem report: path checks, deleting
    /// files and zipping one file with progress.
    /// </summary>
    public static class FileUtilities2
    {
        /// <summary>
        /// A path is valid when it is not blank, has no invalid characters and resolves to a full
        /// path.
        /// </summary>
        public static bool IsValidPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return false;
            }

            try
            {
                return !string.IsNullOrEmpty(Path.GetFullPath(path));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes the top-level files of a folder last written before now less the given days.
        /// </summary>
        public static void DeleteFilesOlderThan(string folderPath, int days)
        {
            var limit = DateTime.Now.AddDays(-days);
            var files = new List<FileInfo>();
            foreach (var file in new DirectoryInfo(folderPath).GetFiles())
            {
                if (file.LastWriteTime < limit)
                {
                    files.Add(file);
                }
            }

            DeleteFiles(files);
        }

        /// <summary>
        /// Deletes each file; a file that can't be deleted is skipped.
        /// </summary>
        public static void DeleteFiles(IEnumerable<FileInfo> files)
        {
            foreach (var file in files ?? new FileInfo[0])
            {
                try
                {
                    file.Delete();
                }
                catch (Exception)
                {
                    // Fail, continue with the next.
                }
            }
        }

        /// <summary>
        /// Writes one file into a new zip archive, reporting progress from 0 to 100.
        /// </summary>
        /// <param name="sourceFilePath">The file to compress.</param>
        /// <param name="zipFilePath">The archive to create.</param>
        /// <param name="overwrite">Replace an archive that already exists; otherwise an existing one is an error.</param>
        /// <param name="compressionLevel">The compression level.</param>
        /// <param name="progressChanged">Receives the percentage of the source read so far; may be null.</param>
        public static void ZipFile(string sourceFilePath, string zipFilePath, bool overwrite, CompressionLevel compressionLevel, Action<double> progressChanged)
        {
            using (var source = File.OpenRead(sourceFilePath))
            using (var zipStream = new FileStream(zipFilePath, overwrite ? FileMode.Create : FileMode.CreateNew))
            using (var archive = new ZipArchive(zipStream, ZipArchiveMode.Create))
            using (var entry = archive.CreateEntry(Path.GetFileName(sourceFilePath), compressionLevel).Open())
            {
                var buffer = new byte[81920];
                long total = source.Length;
                long done = 0;
                int read;
                progressChanged?.Invoke(0.0);
                while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                {
                    entry.Write(buffer, 0, read);
                    done += read;
                    progressChanged?.Invoke(total > 0 ? 100.0 * done / total : 100.0);
                }

                if (total == 0)
                {
                    progressChanged?.Invoke(100.0);
                }
            }
        }
    }
}
