using SeldaNix.VideoEffects.Managers;
using System;
using System.Threading.Tasks;

namespace SeldaNix.VideoEffects.Interfaces
{
    /// <summary>
    /// Defines the video effects manager interface.
    /// </summary>
    public interface IVideoEffectsManager : IVideoEffectsImageManager
    {
        /// <summary>
        /// Used to determine if a video effects library has been installed.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        /// <returns>True if the library is installed, False otherwise.</returns>
        bool IsInstalled(VideoEffectsLibrary library);

        /// <summary>
        /// Used to determine if a video effects library has been installed for the machine.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        /// <returns>True if the library is installed for the machine, False otherwise.</returns>
        bool IsInstalledPerMachine(VideoEffectsLibrary library);

        /// <summary>
        /// Used to get the version of a video effects library.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        /// <returns>The library's version.</returns>
        Version GetVersion(VideoEffectsLibrary library);

        /// <summary>
        /// Used to get the installation path of a video effects library.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        /// <returns>The location where the library is installed.</returns>
        string GetInstallPath(VideoEffectsLibrary library);

        /// <summary>
        /// Used to download a video effects library.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        /// <param name="uri">the library URI</param>
        /// <param name="filePath">the path to download the video effects library</param>
        Task DownloadAsync(VideoEffectsLibrary library, Uri uri, string filePath);

        /// <summary>
        /// Used to cancel an in-progress video effects library download.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        void CancelDownload(VideoEffectsLibrary library);

        /// <summary>
        /// Used to install a video effects library.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        /// <param name="uri">the location of the library</param>
        /// <param name="version">the version of the library</param>
        Task InstallAsync(VideoEffectsLibrary library, Uri uri, Version version);

        /// <summary>
        /// Used to install a video effects library.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        /// <param name="zipFile">the path to the video effects library</param>
        /// <param name="version">the version of the library</param>
        void Install(VideoEffectsLibrary library, string zipFile, Version version);

        /// <summary>
        /// Used to install a video effects library.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        /// <param name="zipFile">the path to the video effects library</param>
        /// <param name="version">the version of the library</param>
        Task InstallAsync(VideoEffectsLibrary library, string zipFile, Version version);

        /// <summary>
        /// Used to cancel an in-progress video effects library install.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        void CancelInstallation(VideoEffectsLibrary library);

        /// <summary>
        /// Used to uninstall a video effects library.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        void Uninstall(VideoEffectsLibrary library);

        /// <summary>
        /// Used to uninstall a video effects library.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        Task UninstallAsync(VideoEffectsLibrary library);
    }
}
