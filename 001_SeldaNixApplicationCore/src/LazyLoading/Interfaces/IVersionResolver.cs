using System;

namespace SeldaNix.ApplicationCore.LazyLoading.Interfaces
{
    /// <summary>
    /// Defines an object that resolves the URI for the given version of the blob.
    /// </summary>
    public interface IVersionResolver
    {
        /// <summary>
        /// Gets the version of the package.
        /// </summary>
        Version Version { get; }

        /// <summary>
        /// Gets the URI for the specified blob and version.
        /// </summary>
        /// <returns>URI pointing at the specified version of the blob.</returns>
        Uri GetPackageUri();
    }
}
