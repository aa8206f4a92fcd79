using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.VideoEffects.DTOs;
using SeldaNix.VideoEffects.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SeldaNix.VideoEffects.Managers
{
    /// <summary>
    /// VideoManagerService responsible for VideoEffects operations.
    /// </summary>
    public class VideoEffectsManager : IVideoEffectsManager, IVideoEffectsImageManager, IDisposable
    {
        // Member variables..
        private readonly ILogger logger;
        private readonly IVideoEffectsInstallationManager personifyInstallationManager;
        private readonly IVideoEffectsInstallationManager verizonInstallationManager;
        private readonly VideoEffectsImageManager imageManager;

        /// <summary>
        /// Constructor - initializes the VideoEffectsManager.
        /// </summary>
        /// <param name="configuration">a VideoEffectsConfiguration</param>
        public VideoEffectsManager(VideoEffectsConfiguration configuration) :
            this(configuration, null)
        {
        }

        /// <summary>
        /// Constructor - initializes the VideoEffectsManager.
        /// </summary>
        /// <param name="configuration">a VideoEffectsConfiguration</param>
        /// <param name="loggerFacade">the logger facade</param>
        public VideoEffectsManager(VideoEffectsConfiguration configuration, ILoggerFacade loggerFacade)
        {
            // Checked here because every installation manager and the image manager below are
            // built from this configuration.
            if (null == configuration)
            {
                throw new ArgumentNullException(nameof(configuration));
            }

            // Create the logger
            if (null == loggerFacade)
            {
                // Without a facade the logger is created on its own; the null facade is still
                // passed to each manager created below.
                logger = new LazyLogger<VideoEffectsManager>();
            }
            else
            {
                logger = new LazyLogger<VideoEffectsManager>(loggerFacade);
            }

            // create the Personify installation manager.
            // We will want the Admin manager if it was installed, it will take precedence.
            personifyInstallationManager = new VideoEffectsAdminInstallationManager(configuration, VideoEffectsLibrary.Personify, loggerFacade);

            // The admin manager is kept only when it already finds the library installed;
            // otherwise the per-user manager handles this library. The choice is made once, here,
            // so a later install or uninstall never switches between the two managers.
            if (!personifyInstallationManager.IsInstalled)
            {
                personifyInstallationManager = new VideoEffectsUserInstallationManager(configuration, VideoEffectsLibrary.Personify, loggerFacade);
            }

            // do the same for Verizon
            verizonInstallationManager = new VideoEffectsAdminInstallationManager(configuration, VideoEffectsLibrary.Verizon, loggerFacade);

            // Same rule as for Personify: the admin manager is used only if it already reports an
            // install.
            if (!verizonInstallationManager.IsInstalled)
            {
                verizonInstallationManager = new VideoEffectsUserInstallationManager(configuration, VideoEffectsLibrary.Verizon, loggerFacade);
            }

            // The image manager does not depend on which installation managers were picked above.
            imageManager = new VideoEffectsImageManager(configuration, loggerFacade);
        }

        #region IDisposable Support

        /// <summary>
        /// Set once and never cleared, so repeated Dispose calls, or the finalizer after Dispose,
        /// do nothing.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Shared by Dispose() and the finalizer. disposing is false on the finalizer path, where
        /// other managed objects must not be touched.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            // Cleanup belongs inside this try so that disposed is still set even if cleanup fails.
            try
            {
                // MUST ABSOLUTELY NOT THROW AN EXCEPTION !!!!
            }
            finally
            {
                disposed = true;
            }
        }

        /// <summary>
        /// Runs only if Dispose() was never called, since Dispose suppresses finalization.
        /// </summary>
        ~VideoEffectsManager()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(false);
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            // After an explicit Dispose the finalizer is skipped, so Dispose(bool) runs once on
            // this path.
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Support

        /// <summary>
        /// Used to determine if a video effects library has been installed.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        /// <returns>True if the library is installed, False otherwise.</returns>
        public bool IsInstalled(VideoEffectsLibrary library)
        {
            // Throws ArgumentException for any value other than Personify or Verizon, as do all
            // the per-library members below.
            return GetInstallationManager(library).IsInstalled;
        }

        /// <summary>
        /// Used to determine if a video effects library has been installed for the machine.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        /// <returns>True if the library is installed for the machine, False otherwise.</returns>
        public bool IsInstalledPerMachine(VideoEffectsLibrary library)
        {
            // Comes from the manager chosen in the constructor; the per-user manager always
            // returns false.
            return GetInstallationManager(library).IsInstalledPerMachine;
        }

        /// <summary>
        /// Used to get the version of a video effects library.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        /// <returns>The library's version.</returns>
        public Version GetVersion(VideoEffectsLibrary library)
        {
            // May be null when the library is not installed, because the per-user manager clears
            // Version when the version file is missing or unreadable.
            return GetInstallationManager(library).Version;
        }

        /// <summary>
        /// Used to get the installation path of a video effects library.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        /// <returns>The location where the library is installed.</returns>
        public string GetInstallPath(VideoEffectsLibrary library)
        {
            return GetInstallationManager(library).InstallPath;
        }

        /// <summary>
        /// Used to download a video effects library.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        /// <param name="uri">the library URI</param>
        /// <param name="filePath">the path to download the video effects library</param>
        public async Task DownloadAsync(VideoEffectsLibrary library, Uri uri, string filePath)
        {
            // Cancel through CancelDownload with the same library value.
            await GetInstallationManager(library).DownloadAsync(uri, filePath);
        }

        /// <summary>
        /// Used to cancel an in-progress video effects library download.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        public void CancelDownload(VideoEffectsLibrary library)
        {
            GetInstallationManager(library).CancelDownload();
        }

        /// <summary>
        /// Used to install a video effects library.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        /// <param name="uri">the location of the library</param>
        /// <param name="version">the version of the library</param>
        public async Task InstallAsync(VideoEffectsLibrary library, Uri uri, Version version)
        {
            await GetInstallationManager(library).InstallAsync(uri, version);
        }

        /// <summary>
        /// Used to install a video effects library.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        /// <param name="zipFile">the path to the video effects library</param>
        /// <param name="version">the version of the library</param>
        public void Install(VideoEffectsLibrary library, string zipFile, Version version)
        {
            GetInstallationManager(library).Install(zipFile, version);
        }

        /// <summary>
        /// Used to install a video effects library.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        /// <param name="zipFile">the path to the video effects library</param>
        /// <param name="version">the version of the library</param>
        public async Task InstallAsync(VideoEffectsLibrary library, string zipFile, Version version)
        {
            await GetInstallationManager(library).InstallAsync(zipFile, version);
        }

        /// <summary>
        /// Used to cancel an in-progress video effects library install.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        public void CancelInstallation(VideoEffectsLibrary library)
        {
            GetInstallationManager(library).CancelInstallation();
        }

        /// <summary>
        /// Used to uninstall a video effects library.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        public void Uninstall(VideoEffectsLibrary library)
        {
            GetInstallationManager(library).Uninstall();
        }

        /// <summary>
        /// Used to uninstall a video effects library.
        /// </summary>
        /// <param name="library">indicates the library - Personify or Verizon</param>
        public async Task UninstallAsync(VideoEffectsLibrary library)
        {
            await GetInstallationManager(library).UninstallAsync();
        }

        /// <summary>
        /// Gets/sets the thumbnail parameters.
        /// </summary>
        public ThumbnailParameters ThumbnailParameters
        {
            // The image manager owns the thumbnail parameters; this property only passes them
            // through.
            get => imageManager.ThumbnailParameters;
            set => imageManager.ThumbnailParameters = value;
        }

        /// <summary>
        /// Gets the count of images matching the filter.
        /// </summary>
        /// <param name="imageFilterOptions">a filter for the images to match against</param>
        /// <returns>the count</returns>
        public async Task<int> GetImageCount(ImageFilterOptions imageFilterOptions)
        {
            return await imageManager.GetImageCount(imageFilterOptions);
        }

        /// <summary>
        /// Gets the collection of images.
        /// </summary>
        /// <param name="imageCollectionParameters">Defines the images that should be returned.</param>
        /// <returns>the matching images.</returns>
        public async Task<ImageCollection> GetImageCollection(ImageCollectionParameters imageCollectionParameters)
        {
            return await imageManager.GetImageCollection(imageCollectionParameters);
        }

        /// <summary>
        /// Gets the image thumbnail data.
        /// </summary>
        /// <param name="path">Gets the path to the image to get a thumbnail.</param>
        /// <returns>The thumbnail data.</returns>
        public async Task<ThumbnailData> GetImageThumbnail(string path)
        {
            return await imageManager.GetImageThumbnail(path);
        }

        /// <summary>
        /// Adds an image to the collection of user images.
        /// </summary>
        /// <param name="path">Defines the path to a new image to add to the user images - the file will be copied to the directory where user images are stored.</param>
        /// <returns>The Image Data.</returns>
        public async Task<AddImageResult> AddImage(string path)
        {
            return await imageManager.AddImage(path);
        }

        /// <summary>
        /// Removes an image from the collection of user images.
        /// </summary>
        /// <param name="path">Defines the path to an image that should be removed from the collection of user images - the file will also be deleted.</param>
        /// <returns>true if the image is removed from the collection of user images.</returns>
        /// <remarks>Image must be located in the directory where user images are stored.</remarks>
        public async Task<bool> RemoveImage(string path)
        {
            return await imageManager.RemoveImage(path);
        }

        /// <summary>
        /// Saves the specified images into their respective locations.
        /// </summary>
        /// <param name="imageParameters">Defines the images that should be saved.</param>
        public async Task SaveImages(AdminImageParameters imageParameters)
        {
            await imageManager.SaveImages(imageParameters);
        }

        /// <summary>
        /// Removes the specified images and their corresponding images from their respective locations.
        /// </summary>
        /// <param name="imageParameters">Defines the images that should be deleted.</param>
        /// <returns>The paths to the download location for the un-locally saved images.</returns>
        public async Task<List<AddAdminImageResults>> DeleteImages(AdminImageParameters imageParameters)
        {
            return await imageManager.DeleteImages(imageParameters);
        }

        /// <summary>
        /// Downloads an image from a Url to a subdirectory of the user's Downloads fofder.
        /// </summary>
        /// <param name="url">Defines a url to an image that should be downloaded.</param>
        /// <param name="filename">Defines the filename and extension for the image.</param>
        /// <returns>true if the image was downloaded otherwise false.</returns>
        public async Task<bool> DownloadImage(string url, string filename)
        {
            return await imageManager.DownloadImage(url, filename);
        }

        /// <summary>
        /// Opens the subdirectory of the user's Downloads folder the file was downloaded to in the current user's default file browser and selects it.
        /// </summary>
        /// <param name="filename">Defines a filename to open the corresponding downloads subdirectory for.</param>
        /// <returns>true if successful otherwise false.</returns>
        public async Task<bool> OpenDownloadsFolder(string filename)
        {
            return await imageManager.OpenDownloadsFolder(filename);
        }

        /// <summary>
        /// Maps the library to the manager picked in the constructor.
        /// </summary>
        private IVideoEffectsInstallationManager GetInstallationManager(VideoEffectsLibrary library)
        {
            switch (library)
            {
                case VideoEffectsLibrary.Personify:
                    return personifyInstallationManager;

                case VideoEffectsLibrary.Verizon:
                    return verizonInstallationManager;
            }

            // Any other value ends here, including an integer cast to VideoEffectsLibrary that
            // matches no member.
            throw new ArgumentException("Incorrect library.", "library");
        }
    }
}
