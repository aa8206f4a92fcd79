using System;
using System.IO;
using System.Threading.Tasks;
using SeldaNix.Logging.Interfaces;
using SeldaNix.VideoEffects.DTOs;
using SeldaNix.VideoEffects.Interfaces;

namespace SeldaNix.VideoEffects.Managers
{
    /// <summary>
    /// Single entry point that passes installation calls to the chosen installer and image calls to
    /// the image manager.
    /// </summary>
    public class VideoEffectsManager : IVideoEffectsManager, IVideoEffectsInstallationManager, IVideoEffectsImageManager, IDisposable
    {
        private readonly IVideoEffectsInstallationManager installationManager;
        private readonly VideoEffectsImageManager imageManager;

        private readonly ILogger logger;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configuration"></param>
        public VideoEffectsManager(VideoEffectsConfiguration configuration) : this(configuration, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configuration"></param>
        public VideoEffectsManager(VideoEffectsConfiguration configuration, ILoggerFacade loggerFacade)
        {
            // Validations
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }
            
            logger = new Logging.LazyLogger<VideoEffectsManager>(loggerFacade);

            // Installation
            installationManager = new VideoEffectsAdminInstallationManager(configuration, loggerFacade);

            // The per-machine installer is used when the package is installed for the machine;
            // otherwise the per-user installer handles every installation call.
            if (!installationManager.IsInstalled)
            {
                installationManager = new VideoEffectsUserInstallationManager(configuration, loggerFacade);
            }

            // Images
            imageManager = new VideoEffectsImageManager(configuration, loggerFacade);
        }
        #region IDisposable Support
        /// <summary>
        /// Set on the first Dispose call, so later calls do nothing.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                try
                {
                }
                finally
                {
                    disposed = true;
                }
            }
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~VideoEffectsManager()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(false);
        }

        /// <summary>
        /// This code added to correctly implement the disposable pattern.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            // After an explicit Dispose the finalizer is not run again.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region IVideoEffectsInstallationManager
        /// <summary>
        /// Is installed
        /// </summary>
        public bool IsInstalled => installationManager.IsInstalled;

        public bool IsInstalledPerMachine => installationManager.IsInstalledPerMachine;

        /// <summary>
        /// Gets the version
        /// </summary>
        public Version Version => installationManager.Version;

        /// <summary>
        /// Output directory path where the package is installed
        /// </summary>
        public string InstallPath => installationManager.InstallPath;

        /// <summary>
        /// Download file specified by the URI
        /// </summary>
        /// <param name="uri">Download URI</param>
        /// <param name="filePath">Path to save the file to</param>
        public async Task DownloadAsync(Uri uri, string filePath)
        {
            await installationManager.DownloadAsync(uri, filePath);
        }

        /// <summary>
        /// Cancel download
        /// </summary>
        public void CancelDownload()
        {
            installationManager.CancelDownload();
        }

        /// <summary>
        /// Install the Context using the update uri
        /// </summary>
        /// <param name="uri">Uri</param>
        /// <param name="version">Package version</param>
        public async Task InstallAsync(Uri uri, Version version)
        {
            await installationManager.InstallAsync(uri, version);
        }

        /// <summary>
        /// Install the Context using the zip file specified
        /// </summary>
        /// <param name="zipFile"></param>
        public void Install(string zipFile, Version version)
        {
            installationManager.Install(zipFile, version);
        }

        /// <summary>
        /// Install the Context using the zip file specified
        /// </summary>
        /// <param name="zipFile"></param>
        public async Task InstallAsync(string zipFile, Version version)
        {
            await installationManager.InstallAsync(zipFile, version);
        }

        /// <summary>
        /// Cancel copy installation
        /// </summary>
        public void CancelInstallation()
        {
            installationManager.CancelInstallation();
        }

        /// <summary>
        /// Uninstall the Video Effects Context
        /// </summary>
        public void Uninstall()
        {
            installationManager.Uninstall();
        }

        /// <summary>
        /// Uninstall the Video Effects Context asynchronously.
        /// </summary>
        /// <returns></returns>
        public async Task UninstallAsync()
        {
            await installationManager.UninstallAsync();
        }
        #endregion

        #region IVideoEffectsImageManager
        public ThumbnailParameters ThumbnailParameters
        {
            get { return imageManager.ThumbnailParameters; }
            // Setting a different value makes the image manager rebuild its list on the next call.
            set { imageManager.ThumbnailParameters = value; }
        }

        public async Task<int> GetImageCount(ImageFilterOptions imageFilterOptions)
        {
            return await imageManager.GetImageCount(imageFilterOptions);
        }

        public async Task<ImageCollection> GetImageCollection(ImageCollectionParameters imageCollectionParameters)
        {
            return await imageManager.GetImageCollection(imageCollectionParameters);
        }

        public async Task<ThumbnailData> GetImageThumbnail(string path)
        {
            return await imageManager.GetImageThumbnail(path);
        }

        public async Task<AddImageResult> AddImage(string path)
        {
            return await imageManager.AddImage(path);
        }

        public async Task<bool> RemoveImage(string path)
        {
            return await imageManager.RemoveImage(path);
        }
        #endregion
    }
}
