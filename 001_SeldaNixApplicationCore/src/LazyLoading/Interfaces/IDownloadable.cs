using System;

namespace SeldaNix.ApplicationCore.LazyLoading.Interfaces
{
    /// <summary>
    /// Defines the properties required to download a file.
    /// </summary>
    public interface IDownloadable
    {
        /// <summary>
        /// Gets the package local file.
        /// </summary>
        /// <value>
        /// The package local file.
        /// </value>
        string PackageDownloadFileName { get; }

        /// <summary>
        /// Gets the Uri to the file being or to be downloaded.
        /// </summary>
        /// <value>
        /// The URI.
        /// </value>
        Uri Uri { get; }
    }
}
