namespace SeldaNix.ApplicationCore.LazyLoading.Interfaces
{
    /// <summary>
    /// Where a downloaded package lives locally and the folder it installs under.
    /// </summary>
    public interface IInstallable
    {
        /// <summary>
        /// Gets the root folder.
        /// </summary>
        /// <value>
        /// The root folder.
        /// </value>
        string RootFolder { get; }

        /// <summary>
        /// Gets the package local file.
        /// </summary>
        /// <value>
        /// The package local file.
        /// </value>
        string PackageLocalFile { get; }
    }
}
