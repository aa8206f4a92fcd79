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
            if (string.IsNullOrWhiteSpace(directory))
            {
                return false;
            }

            try
            {
                return Directory.Exists(directory);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
