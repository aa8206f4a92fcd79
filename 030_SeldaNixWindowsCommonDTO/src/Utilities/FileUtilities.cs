using System;
using System.IO;

namespace SeldaNix.Windows.Common.Utilities
{
    /// <summary>
    /// File system checks shared by the Windows parts.
    /// </summary>
    public static class FileUtilities
    {
        /// <summary>
        /// True when the directory exists; a blank or malformed path gives false.
        /// </summary>
        public static bool CheckDirectoryExists(string directory)
        {
            return MediaClient.Utilities.FileUtilities.CheckDirectoryExists(directory);
        }

        /// <summary>
        /// True when the directory exists, or when it was missing and <paramref name="create"/>
        /// made it; a blank or malformed path gives false.
        /// </summary>
        public static bool CheckDirectoryExists(string directory, bool create)
        {
            return MediaClient.Utilities.FileUtilities.CheckDirectoryExists(directory, create);
        }

        /// <summary>
        /// Copies the files of a directory into another, made when missing, and with
        /// <paramref name="copySubDirs"/> its subdirectories too. Files already there are overwritten.
        /// </summary>
        public static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            var source = new DirectoryInfo(sourceDirName);
            if (!source.Exists)
            {
                throw new DirectoryNotFoundException($"Source directory does not exist or could not be found: {sourceDirName}");
            }

            Directory.CreateDirectory(destDirName);
            foreach (var file in source.GetFiles())
            {
                file.CopyTo(Path.Combine(destDirName, file.Name), true);
            }

            if (copySubDirs)
            {
                foreach (var subDirectory in source.GetDirectories())
                {
                    DirectoryCopy(subDirectory.FullName, Path.Combine(destDirName, subDirectory.Name), true);
                }
            }
        }
    }
}
