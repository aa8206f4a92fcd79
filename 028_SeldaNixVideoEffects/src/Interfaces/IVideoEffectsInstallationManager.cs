using System;
using System.Threading.Tasks;

namespace SeldaNix.VideoEffects.Interfaces
{
    /// <summary>
    /// VEM - Video Effects Module install/uninstall manager
    /// </summary>
    public interface IVideoEffectsInstallationManager
    {
        /// <summary>
        /// Returns if video effects is installed for the current user
        /// </summary>
        bool IsInstalled { get; }

        /// <summary>
        /// Returns if video effects is installed for all users
        /// </summary>
        bool IsInstalledPerMachine { get; }

        /// <summary>
        /// Returns the installed version of video effects
        /// </summary>
        Version Version { get; }

        /// <summary>
        /// Returns the installation path of video effects binaries if installed or null otherwise
        /// </summary>
        string InstallPath { get; }

        /// <summary>
        /// Downloads the video effects module from a uri to a destination file.
        /// </summary>
        /// <param name="uri">The download source</param>
        /// <param name="filePath">The destination file path on the client machine.</param>
        Task DownloadAsync(Uri uri, string filePath);

        /// <summary>
        /// Cancels if a download is in-progress.
        /// </summary>
        void CancelDownload();

        /// <summary>
        /// Installs video effects module from a uri.
        /// </summary>
        /// <param name="uri">The URI to download the module from.</param>
        /// <param name="version">Required version to install</param>
        Task InstallAsync(Uri uri, Version version);

        /// <summary>
        /// Installs the video effects from a zip file.
        /// </summary>
        /// <param name="zipFile">The zipped module</param>
        /// <param name="version">Required version to install</param>
        void Install(string zipFile, Version version);

        /// <summary>
        /// Installs the video effects from a zip file asynchronously.
        /// </summary>
        /// <param name="zipFile">The zipped module</param>
        /// <param name="version">Required version to install</param>
        Task InstallAsync(string zipFile, Version version);

        /// <summary>
        /// Cancels the installation if was in progress
        /// </summary>
        void CancelInstallation();
        
        /// <summary>
        /// Uninstalls the video effects module
        /// </summary>
        void Uninstall();

        /// <summary>
        /// Uninstalls the video effects module asynchronously
        /// </summary>
        Task UninstallAsync();
    }
}
