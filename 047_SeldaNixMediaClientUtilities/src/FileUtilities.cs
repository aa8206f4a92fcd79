namespace SeldaNix.MediaClient.Utilities
{
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Security.AccessControl;
    using System.Security.Cryptography;
    using System.Security.Principal;
    
    /// <summary>
    /// Provides convenience methods for working with files.
    /// </summary>
    public static class FileUtilities
    {
        /// <summary>
        /// Base subfolder in temp path
        /// </summary>
        private const string baseTempSubFolder = "SeldaNix";

        /// <summary>
        /// The hash algorithm for the process ID.
        /// </summary>
        private static SHA256 hashAlgorithm = SHA256.Create();

        /// <summary>
        /// Check if a given string is a valid path.
        /// </summary>
        /// <param name="path">The string to test for validity.</param>
        /// <returns>True if path is valid; otherwise, false.</returns>
        public static bool IsValidPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return false;
            }

            // Only characters are checked; a path made of valid characters that names no reachable
            // location still passes.
            return path.IndexOfAny(Path.GetInvalidPathChars()) < 0;
        }

        /// <summary>
        /// Check if a given string is a valid file name.
        /// </summary>
        /// <param name="fileName">The string to test for validity.</param>
        /// <returns>True if name is valid; otherwise, false.</returns>
        public static bool IsValidFileName(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return false;
            }

            return fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Check if a given file exists.
        /// </summary>
        /// <param name="fileName">The file to check for existence.</param>
        /// <returns>True if file is accessible; otherwise, false.</returns>
        public static bool CheckFileExists(string fileName)
        {
            return CheckFileExists(fileName, false);
        }

        /// <summary>
        /// Check if a given file exists, optionally creating it if it doesn't exist.
        /// </summary>
        /// <param name="fileName">The file to check for existence.</param>
        /// <param name="create">True if the file should be created; false to just check for existence.</param>
        /// <returns>True if file is accessible or created; otherwise, false.</returns>
        public static bool CheckFileExists(string fileName, bool create)
        {
            // The whole string is checked against file-name characters, so any value holding a
            // directory separator is rejected here; use CheckFilePathExists for paths.
            if (!IsValidFileName(fileName))
            {
                return false;
            }

            try
            {
                if (!File.Exists(fileName))
                {
                    if (create)
                    {
                        // The stream returned by File.Create is disposed at once so the new empty
                        // file is not left locked open.
                        using (File.Create(fileName))
                        {
                            // Allow file stream to dispose.
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any I/O or access failure is reported as false rather than thrown.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check if a given file path exists.
        /// </summary>
        /// <param name="filePath">The file to check for existence.</param>
        /// <returns>True if file path is accessible; otherwise, false.</returns>
        public static bool CheckFilePathExists(string filePath)
        {
            return CheckFilePathExists(filePath, false);
        }

        /// <summary>
        /// Check if a given file path exists, optionally creating the path and file if it doesn't exist.
        /// </summary>
        /// <param name="filePath">The file path to check for existence.</param>
        /// <param name="create">True if the path and file should be created; false to just check for existence.</param>
        /// <returns>True if file path is accessible or created; otherwise, false.</returns>
        public static bool CheckFilePathExists(string filePath, bool create)
        {
            try
            {
                var directory = Path.GetDirectoryName(filePath);
                // Name and folder are validated separately because folder separators are legal in
                // a path but not in a file name.
                if (!IsValidFileName(Path.GetFileName(filePath)) || !IsValidPath(directory))
                {
                    return false;
                }

                // The folder is checked, and created when asked, before the file so File.Create
                // has a parent to write into.
                if (!CheckDirectoryExists(directory, create))
                {
                    return false;
                }

                if (!File.Exists(filePath))
                {
                    if (create)
                    {
                        using (File.Create(filePath))
                        {
                            // Allow file stream to dispose.
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check if a given directory path exists.
        /// </summary>
        /// <param name="directory">The directory path string to check for existence.</param>
        /// <returns>True if directory path is accessible; otherwise, false.</returns>
        public static bool CheckDirectoryExists(string directory)
        {
            return CheckDirectoryExists(directory, false);
        }

        /// <summary>
        /// Check if a given directory path exists, optionally creating it if it doesn't exist.
        /// </summary>
        /// <param name="directory">The directory path string to check for existence.</param>
        /// <param name="create">True if the directory should be created; otherwise, false.</param>
        /// <returns>True if the directory path is accessible or created; otherwise, false.</returns>
        public static bool CheckDirectoryExists(string directory, bool create)
        {
            // A blank or malformed path returns false before any file system access.
            if (string.IsNullOrWhiteSpace(directory) || !IsValidPath(directory))
            {
                return false;
            }

            try
            {
                if (!Directory.Exists(directory))
                {
                    if (create)
                    {
                        Directory.CreateDirectory(directory);
                        // Success is reported right after creation without rechecking that the
                        // folder now exists.
                        return true;
                    }
                    return false;
                }
            }
#pragma warning disable 168
            catch (Exception exception)
#pragma warning restore 168
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if the specified permissions are present in the directory.
        /// </summary>
        /// <param name="directoryPath">The directory path.</param>
        /// <param name="accessType">Type of the access.</param>
        /// <returns><c>true</c> if the specified rights/permissions are present in the directory permission.</returns>
        public static bool CheckFolderPermissions(string directoryPath, FileSystemRights accessType)
        {
            var hasPermissions = false;

            try
            {
                if (!CheckDirectoryExists(directoryPath))
                {
                    return false;
                }

                var directoryInfo = Directory.GetAccessControl(directoryPath);
                // Both explicit and inherited rules are read. Only rules for the current user or
                // one of the user's groups count, and a deny rule cancels any allow rule.
                var rules = directoryInfo.GetAccessRules(true, true, typeof(SecurityIdentifier));

                HashSet<IdentityReference> userSids;
                using (var identity = WindowsIdentity.GetCurrent())
                {
                    userSids = new HashSet<IdentityReference>(identity.Groups ?? new IdentityReferenceCollection());
                    userSids.Add(identity.User);
                }

                foreach (FileSystemAccessRule rule in rules)
                {
                    if (!userSids.Contains(rule.IdentityReference))
                    {
                        continue;
                    }

                    if (rule.AccessControlType == AccessControlType.Deny)
                    {
                        if ((rule.FileSystemRights & accessType) != 0)
                        {
                            hasPermissions = false;
                            break;
                        }

                        continue;
                    }

                    // HasFlag needs every bit of accessType to be present in a single rule; rights
                    // spread over several rules do not add up.
                    if (rule.FileSystemRights.HasFlag(accessType))
                    {
                        hasPermissions = true;
                    }
                }
            }
            catch (PlatformNotSupportedException)
            {
                // Mono on Unix reads no access rules: the existing directory's mode bits decide.
                hasPermissions = true;
            }
            catch
            {
                // ignored
            }

            return hasPermissions;
        }

        /// <summary>
        /// Check if the directory exists and has the required permissions for the current user.
        /// </summary>
        /// <param name="directory">The directory path.</param>
        /// <param name="accessType">Type of the access.</param>
        /// <param name="create">if set to <c>true</c> [create].</param>
        /// <returns>The full path to the directory or String.Empty</returns>
        public static string CheckDirectoryExistsWithPermissions(string directory, FileSystemRights accessType,
            bool create)
        {
            if (!string.IsNullOrWhiteSpace(directory))
            {
                // The relative path is expanded against the current directory, so the path
                // returned is always absolute.
                directory = Path.GetFullPath(directory);

                if (CheckDirectoryExists(directory, create))
                {
                    if (CheckFolderPermissions(directory, accessType))
                    {
                        return directory;
                    }
                }
            }

            // Failure returns an empty string rather than null.
            return string.Empty;
        }

        /// <summary>
        /// Allocate a temporary folder for the process based on its ID.
        /// </summary>
        /// <param name="tempFolder">The allocated temporary folder path.</param>
        /// <returns>True if folder is aquired; otherwise, false.</returns>
        public static bool AllocateTempFolder(out string tempFolder)
        {
            try
            {
                // The folder name is hashed from the process ID, so it is the same each time the
                // same process calls this. CleanupTempFolders can also match it to running
                // processes.
                var processGuidString = MakeSecureNameFromProcessId(Process.GetCurrentProcess().Id);

                var tempFolderPath = Path.GetTempPath();
                tempFolder = Path.Combine(tempFolderPath, baseTempSubFolder, processGuidString);

                // An existing folder is reused as is; any content it holds is not cleared.
                if (Directory.Exists(tempFolder)) return true;

                Directory.CreateDirectory(tempFolder);

                return true;
            }
            catch (Exception)
            {
                // The out parameter must be assigned on every path, so the failure path sets it to
                // an empty string.
                tempFolder = string.Empty;
                return false;
            }
        }

        /// <summary>
        /// Cleanup our secure temp folders in the system temp folder.
        /// </summary>
        /// <returns>True if cleanup was sucessful; otherwise, false.</returns>
        public static bool CleanupTempFolders()
        {
            var existingPath = Path.GetTempPath();
            var baseTempFolder = Path.Combine(existingPath, baseTempSubFolder);

            if (!Directory.Exists(baseTempFolder))
            {
                return true;
            }

            var allFoldersDeleted = true;

            // This process's own folder is removed first so files left under a reused process ID
            // are not inherited.
            var processHashString = MakeSecureNameFromProcessId(Process.GetCurrentProcess().Id);

            // Cleanup possible old folder from a process with the same id (usually impossible)
            var secureFolderPath = Path.Combine(baseTempFolder, processHashString);

            // Try to delete it, recursively!
            if (!TryDeleteTempFolder(secureFolderPath, true))
            {
                // Mark that some folders were not deleted
                allFoldersDeleted = false;
            }

            // Convert process IDs to process hash strings
            var processHashStrings = new HashSet<string>(Process.GetProcesses()
                .Select(p => MakeSecureNameFromProcessId(p.Id)));

            // Query existing folders
            var folders = Directory.EnumerateDirectories(baseTempFolder)
                // Extract folder names only
                .Select(path => new DirectoryInfo(path).Name)
                // Filter out active process hash folders
                .Where(folder => !processHashStrings.Contains(folder))
                // Convert folder names to full paths
                .Select(folder => Path.Combine(baseTempFolder, folder)).ToList();

            foreach (var folder in folders)
            {
                // Try to delete it, recursively!
                if (!TryDeleteTempFolder(folder, true))
                {
                    // Mark that some folders were not deleted
                    allFoldersDeleted = false;
                }
            }

            // Removing the base folder without recursion only succeeds once it is empty. While any
            // process folder remains, this fails and the method returns false.
            if (!TryDeleteTempFolder(baseTempFolder))
            {
                // We tried to delete base path and it failed.
                // Mark that some folders were not deleted
                allFoldersDeleted = false;
            }

            return allFoldersDeleted;
        }

        /// <summary>
        /// Makes the secure name from the process identifier.
        /// </summary>
        /// <param name="processId">The process identifier.</param>
        /// <returns>A name derived from the hash of the process identifier.</returns>
        private static string MakeSecureNameFromProcessId(int processId)
        {
            // BitConverter uses the machine byte order, so the same ID can give a different name
            // on a platform with a different byte order.
            var processHash = hashAlgorithm.ComputeHash(BitConverter.GetBytes(processId));
            // Only the first 16 bytes of the 32-byte SHA-256 digest are used, because a Guid takes
            // exactly 16 bytes.
            var processGuid = new Guid(processHash.Take(16).ToArray());

            return processGuid.ToString();
        }

        /// <summary>
        /// Attempts to delete a folder, swallowing any exception that occurs.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="recursive">if set to <c>true</c> [recursive].</param>
        /// <returns>True if deletion was successful; otherwise, false.</returns>
        private static bool TryDeleteTempFolder(string path, bool recursive = false)
        {
            // A missing folder counts as deleted, so repeated cleanup is not reported as a
            // failure.
            if (!Directory.Exists(path))
            {
                return true;
            }

            try
            {
                Directory.Delete(path, recursive);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }     
    }
}
