using System;
using System.Threading.Tasks;

namespace SeldaNix.VideoEffects.Interfaces
{
    /// <summary>
    /// Defines a video effects service interface.
    /// </summary>
    public interface IVideoEffectsInstallationManager
    {
        /// <summary>
        /// Indicates if the library has been installed.
        /// </summary>
        bool IsInstalled { get; }

        /// <summary>
        /// Indicates if the library has been installed for the machine.
        /// </summary>
        bool IsInstalledPerMachine { get; }

        /// <summary>
        /// Defines the version of the library.
        /// </summary>
        Version Version { get; }

        /// <summary>
        /// Specifies the path to where the library has been installed.
        /// </summary>
        string InstallPath { get; }

        /// <summary>
        /// Downloads a new copy of a library package.
        /// </summary>
        /// <param name="uri">Defines the uri to where the package resides.</param>
        /// <param name="filePath">Specifies the path to save the downloaded package.</param>
        /// <returns>a task to return control to the caller while downloading.</returns>
        Task DownloadAsync(Uri uri, string filePath);

        /// <summary>
        /// Cancels a currently in-progress download.
        /// </summary>
        void CancelDownload();

        /// <summary>
        /// Replaces the currently installed library with a new library.
        /// </summary>
        /// <param name="uri">Specifies the uri to where the package resides.</param>
        /// <param name="version">Specifies the version of the package.</param>
        Task InstallAsync(Uri uri, Version version);

        /// <summary>
        /// Replaces the currently installed library with a new library.
        /// </summary>
        /// <param name="zipFile">Specifies the path to the new library.</param>
        /// <param name="version">Specifies the version of the package.</param>
        void Install(string zipFile, Version version);

        /// <summary>
        /// Replaces the currently installed library with a new library.
        /// </summary>
        /// <param name="zipFile">Specifies the path to the new library.</param>
        /// <param name="version">Specifies the version of the package.</param>
        Task InstallAsync(string zipFile, Version version);

        /// <summary>
        /// Cancels an in-progress install.
        /// </summary>
        void CancelInstallation();

        /// <summary>
        /// Uninstalls the original version of the library.
        /// </summary>
        void Uninstall();

        /// <summary>
        /// Uninstalls the original version of the library.
        /// </summary>
        Task UninstallAsync();
    }
}
