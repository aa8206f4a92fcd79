using System.Threading.Tasks;

namespace SeldaNix.ApplicationCore.Interfaces
{
    /// <summary>
    /// The FileUploadManager interface.
    /// </summary>
    public interface IFileUploadManager
    {
        /// <summary>
        /// The upload file.
        /// </summary>
        /// <param name="uri">
        /// The target uri.
        /// </param>
        /// <param name="path">
        /// The file path to upload.
        /// </param>
        /// <param name="sizeLimitInBytes">
        /// The size limit in bytes.
        /// </param>
        /// <returns>
        /// True if file upload was successful; otherwise false.
        /// </returns>
        Task<bool> UploadFileAsync(System.Uri uri, string path, long sizeLimitInBytes);
    }
}
