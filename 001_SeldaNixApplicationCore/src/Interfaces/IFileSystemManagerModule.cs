namespace SeldaNix.ApplicationCore.Interfaces
{
    /// <summary>
    /// The React module over the file system manager.
    /// </summary>
    public interface IFileSystemManagerModule
    {
        /// <summary>
        /// The file system manager; it can be replaced only before the module is initialized.
        /// </summary>
        IFileSystemManager FileSystemManager { get; set; }
    }
}
