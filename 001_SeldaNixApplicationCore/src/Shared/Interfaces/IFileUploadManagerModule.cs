using SeldaNix.ApplicationCore.Interfaces;

namespace SeldaNix.ApplicationCore.Shared.Interfaces
{
    /// <summary>
    /// The React module over the file upload manager.
    /// </summary>
    public interface IFileUploadManagerModule
    {
        /// <summary>
        /// The file upload manager; it can be replaced only before the module is initialized.
        /// </summary>
        IFileUploadManager FileUploadManager { get; set; }
    }
}
