using System;
using System.Threading.Tasks;

using SeldaNix.ApplicationCore.DTOs;

namespace SeldaNix.ApplicationCore.Interfaces
{
    /// <summary>
    /// The FileSystemManager interface.
    /// </summary>
    public interface IFileSystemManager
    {
        /// <summary>
        /// Folder locations plus file pickers and write helpers. The result types of the async
        /// pickers match the sync ones.
        /// </summary>
        string CurrentDirectory { get; }

        string SystemDirectory { get; }

        string DesktopDirectory { get; }

        string MyDocumentsDirectory { get; }

        string LocalAppDataDirectory { get; }

        string RoamingAppDataDirectory { get; }

        string GetKnownFolderPath(Environment.SpecialFolder folder);

        OpenFileDialogResult OpenOpenFileDialog(FilePickerParameters parameters);

        Task<OpenFileDialogResult> OpenOpenFileDialogAsync(FilePickerParameters parameters);

        SaveFileDialogResult OpenSaveFileDialog(FilePickerParameters parameters);

        Task<SaveFileDialogResult> OpenSaveFileDialogAsync(FilePickerParameters parameters);

        bool Exists(string filePath);

        /// <summary>
        /// Null stands for a state that could not be determined, such as a missing file, as opposed
        /// to false.
        /// </summary>
        bool? IsFileReadOnly(string filePath);

        /// <summary>
        /// Writes a binary file.
        /// </summary>
        /// <param name="filePath">
        /// The path.
        /// </param>
        /// <param name="contents">
        /// The contents.
        /// </param>
        Task WriteFileAsync(string filePath, byte[] contents);

        /// <summary>
        /// Writes a binary file.
        /// </summary>
        /// <param name="filePath">
        /// The path.
        /// </param>
        /// <param name="contents">
        /// The contents.
        /// </param>
        /// <param name="options">
        /// The FileWriteOption.
        /// </param>
        Task WriteFileAsync(string filePath, byte[] contents, FileWriteOptions options);

        /// <summary>
        /// The string overloads take base64 content, not text; use WriteTextFileAsync for text.
        /// </summary>
        Task WriteFileAsync(string filePath, string base64Content);

        Task WriteFileAsync(string filePath, string base64Content, FileWriteOptions options);

        Task WriteTextFileAsync(string filePath, string contents);

        Task WriteTextFileAsync(string filePath, string contents, FileWriteOptions options);

        void CreateDirectory(string path);

        void DeleteDirectory(string path, bool recursive);

        /// <summary>
        /// Deletes the files under the path and is separate from DeleteDirectory, which removes the
        /// directory itself.
        /// </summary>
        void DeleteDirectoryFiles(string path, bool recursive);
    }
}
