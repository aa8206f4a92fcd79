using System;
using System.IO;
using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.ReactExtensions.Abstract;
using SeldaNix.ReactExtensions.ReactMethods;
using SeldaNix.VideoEffects.DTOs;
using SeldaNix.VideoEffects.Interfaces;
using SeldaNix.VideoEffects.Managers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;

namespace SeldaNix.VideoEffects.React
{
    /// <summary>
    /// Video effects module
    /// </summary>
    public sealed class VideoEffectsModule : ReactNativeModuleEx, IVideoEffectsModule
    {
        #region Private Variables

        /// <summary>
        /// Guards replacing and clearing videoEffectsManager together with shouldDisposeDependency.
        /// The bridge methods below read the field without taking this lock.
        /// </summary>
        private readonly object objectLocker = new object();
        private readonly ILogger logger = new LazyLogger<VideoEffectsModule>();
        private IVideoEffectsManager videoEffectsManager;
        /// <summary>
        /// True only when this module built the manager itself. An injected manager belongs to
        /// whoever supplied it and is not disposed here.
        /// </summary>
        private bool shouldDisposeDependency;

        #endregion

        #region Init

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoEffectsModule"/> class.
        /// </summary>
        /// <param name="reactContext">The react context</param>
        /// <param name="configuration">The video effects configuration</param>
        /// <exception cref="InvalidOperationException">if the react context is null</exception>
        public VideoEffectsModule(ReactContext reactContext, VideoEffectsConfiguration configuration) : base(reactContext)
        {
            // The module creates this manager, so it owns it and disposes it in DestroyModule.
            videoEffectsManager     = new VideoEffectsManager(configuration);
            shouldDisposeDependency = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoEffectsModule"/> class.
        /// </summary>
        /// <param name="reactContext">The react context</param>
        /// <param name="dependency">A IVideoEffectsManager that can handle the native calls (for testing)</param>
        /// <exception cref="InvalidOperationException">if the react context is null</exception>
        public VideoEffectsModule(ReactContext reactContext, IVideoEffectsManager dependency) : base(reactContext)
        {
            // shouldDisposeDependency keeps its default of false, so the caller stays responsible
            // for disposing this manager.
            this.videoEffectsManager = dependency ?? throw new ArgumentNullException(nameof(dependency), "The IVideoEffectsManager argument is required!");
        }

        #endregion

        #region MEMBERS: Lifecycle methods

        /// <summary>
        /// Gets the module name
        /// </summary>
        /// <returns>The module name</returns>
        public override string Name
        {
            // JavaScript looks the module up by this exact string. Renaming it breaks every
            // script-side call.
            get { return "VideoEffectsNativeComponent"; }
        }

        /// <summary>
        /// Called when the react context is resumed
        /// </summary>
        public override void OnResume()
        {
            logger.Trace("Resuming module...");
            base.OnResume();
        }

        /// <summary>
        /// Called when the react context is paused or destroyed
        /// </summary>
        public override void OnSuspend()
        {
            logger.Trace("Suspending module...");
            base.OnSuspend();
        }

        /// <summary>
        /// Called when the native module is destroyed
        /// </summary>
        protected override void DestroyModule()
        {
            logger.Info("Destroying module...");
            // Taken so that clearing the field cannot interleave with SetVideoEffectsManager.
            lock (objectLocker)
            {
                // Disposal goes through the concrete VideoEffectsManager type. An owned manager of
                // any other type is not disposed here.
                if (shouldDisposeDependency && videoEffectsManager != null)
                {
                    (videoEffectsManager as VideoEffectsManager)?.Dispose();
                }
                // Cleared even when the manager is not owned, so the module drops its reference to
                // an injected manager as well.
                videoEffectsManager = null;
            }
            base.DestroyModule();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the <see cref="IVideoEffectsManager"/> instance used to query for installed copies of video effects or components
        /// </summary>
        public IVideoEffectsManager VideoEffectsManager
        {
            get
            {
                return videoEffectsManager;
            }
            set
            {
                SetVideoEffectsManager(value);
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Sets the video effects manager instance
        /// </summary>
        /// <param name="dependency">The <see cref="IVideoEffectsManager"/> instance</param>
        private void SetVideoEffectsManager(IVideoEffectsManager dependency)
        {
            // Checks run in the order null, destroyed, initialized, and all of them run before the
            // lock is taken.
            if (dependency == null)
            {
                throw new ArgumentNullException(nameof(dependency), "Failed to set IVideoEffectsManager dependency");
            }

            if (IsDestroyed)
            {
                throw new InvalidOperationException("Dependency cannot be set after the module has been destroyed");
            }

            // The manager can only be swapped before the module is initialized, not while it
            // serves calls.
            if (IsInitialized)
            {
                throw new InvalidOperationException("Dependency cannot be set once the module is initialized");
            }

            lock (objectLocker)
            {
                videoEffectsManager     = dependency;
                // A manager supplied this way belongs to the caller, so DestroyModule will not
                // dispose it.
                shouldDisposeDependency = false;
            }
        }

        #endregion

        #region IVideoEffectsManager implementation

        /// <summary>
        /// Determines if Personify is currently installed on this machine
        /// </summary>
        /// <param name="promise">True if installed, otherwise false</param>
        [ReactMethod]
        public void isPersonifyInstalled(IPromise promise)
        {
            // These bridge methods only choose the library. Validation and the promise handling
            // live in the private helpers below.
            IsInstalled(VideoEffectsLibrary.Personify, promise);
        }

        /// <summary>
        /// Determines if Dalradex Video Effects is currently installed on this machine
        /// </summary>
        /// <param name="promise">True if installed, otherwise false</param>
        [ReactMethod]
        public void isDalradexInstalled(IPromise promise)
        {
            IsInstalled(VideoEffectsLibrary.Verizon, promise);
        }

        /// <summary>
        /// Determines if Personify is currently installed per machine on this machine
        /// </summary>
        /// <param name="promise">True if installed, otherwise false</param>
        [ReactMethod]
        public void isPersonifyInstalledPerMachine(IPromise promise)
        {
            IsInstalledPerMachine(VideoEffectsLibrary.Personify, promise);
        }

        /// <summary>
        /// Determines if Dalradex Video Effects is currently installed per machine on this machine
        /// </summary>
        /// <param name="promise">True if installed, otherwise false</param>
        [ReactMethod]
        public void isDalradexInstalledPerMachine(IPromise promise)
        {
            IsInstalledPerMachine(VideoEffectsLibrary.Verizon, promise);
        }

        /// <summary>
        /// Gets the currently installed Personify version
        /// </summary>
        /// <param name="promise">The version</param>
        [ReactMethod]
        public void getPersonifyVersion(IPromise promise)
        {
            GetVersion(VideoEffectsLibrary.Personify, promise);
        }

        /// <summary>
        /// Gets the currently installed Dalradex version
        /// </summary>
        /// <param name="promise">The version</param>
        [ReactMethod]
        public void getDalradexVersion(IPromise promise)
        {
            GetVersion(VideoEffectsLibrary.Verizon, promise);
        }

        /// <summary>
        /// Gets the path where Personify is installed on this machine
        /// </summary>
        /// <param name="promise">The installation path if already installed</param>
        [ReactMethod]
        public void getPersonifyInstallPath(IPromise promise)
        {
            GetInstallPath(VideoEffectsLibrary.Personify, promise);
        }

        /// <summary>
        /// Gets the path where Dalradex Video effects is installed on this machine
        /// </summary>
        /// <param name="promise">The installation path if already installed</param>
        [ReactMethod]
        public void getDalradexInstallPath(IPromise promise)
        {
            GetInstallPath(VideoEffectsLibrary.Verizon, promise);
        }

        /// <summary>
        /// Starts downloading the Personify component
        /// </summary>
        /// <param name="uri">The download uri</param>
        /// <param name="filePath">The file path where the downloaded contents should be saved</param>
        /// <param name="promise">The progress</param>
        [ReactMethod]
        public async void downloadPersonify(string uri, string filePath, IPromise promise)
        {
            // The bridge methods here are async void. A result or failure can reach JavaScript
            // only through the promise, so the helper catches everything inside its try and
            // rejects.
            await Download(VideoEffectsLibrary.Personify, uri, filePath, promise);
        }

        /// <summary>
        /// Starts downloading the Dalradex Video effects component
        /// </summary>
        /// <param name="uri">The download uri</param>
        /// <param name="filePath">The file path where the downloaded contents should be saved</param>
        /// <param name="promise">The progress</param>
        [ReactMethod]
        public async void downloadDalradex(string uri, string filePath, IPromise promise)
        {
            await Download(VideoEffectsLibrary.Verizon, uri, filePath, promise);
        }

        /// <summary>
        /// Starts installing Personify
        /// </summary>
        /// <param name="uri">The download uri</param>
        /// <param name="version">The version to be installed</param>
        /// <param name="promise">The install path</param>
        [ReactMethod]
        public async void installPersonify(string uri, JObject version, IPromise promise)
        {
            await Install(VideoEffectsLibrary.Personify, uri, version, promise);
        }

        /// <summary>
        /// Starts installing Dalradex Video Effects
        /// </summary>
        /// <param name="uri">The download uri</param>
        /// <param name="version">The version to be installed</param>
        /// <param name="promise">The install path</param>
        [ReactMethod]
        public async void installDalradex(string uri, JObject version, IPromise promise)
        {
            await Install(VideoEffectsLibrary.Verizon, uri, version, promise);
        }

        /// <summary>
        /// Starts installing Personify from a zip file
        /// </summary>
        /// <param name="zipFile">The local zip file</param>
        /// <param name="version">The version to be installed</param>
        /// <param name="promise">The install path</param>
        [ReactMethod]
        public async void installPersonifyFromZipFile(string zipFile, JObject version, IPromise promise)
        {
            await InstallFromZipFile(VideoEffectsLibrary.Personify, zipFile, version, promise);
        }

        /// <summary>
        /// Starts installing Dalradex Video Effects from a zip file
        /// </summary>
        /// <param name="zipFile">The local zip file</param>
        /// <param name="version">The version to be installed</param>
        /// <param name="promise">The install path</param>
        [ReactMethod]
        public async void installDalradexFromZipFile(string zipFile, JObject version, IPromise promise)
        {
            await InstallFromZipFile(VideoEffectsLibrary.Verizon, zipFile, version, promise);
        }

        /// <summary>
        /// Starts uninstalling Personify
        /// </summary>
        /// <param name="promise">True if successful, otherwise false</param>
        [ReactMethod]
        public async void uninstallPersonify(IPromise promise)
        {
            await Uninstall(VideoEffectsLibrary.Personify, promise);
        }

        /// <summary>
        /// Starts uninstalling Dalradex Video Effects
        /// </summary>
        /// <param name="promise">True if successful, otherwise false</param>
        [ReactMethod]
        public async void uninstallDalradex(IPromise promise)
        {
            await Uninstall(VideoEffectsLibrary.Verizon, promise);
        }

        /// <summary>
        /// Cancels installing Personify
        /// </summary>
        /// <param name="promise">True if successful, otherwise false</param>
        [ReactMethod]
        public void cancelPersonifyInstallation(IPromise promise)
        {
            CancelInstallation(VideoEffectsLibrary.Personify, promise);
        }

        /// <summary>
        /// Cancels installing Dalradex Video Effects
        /// </summary>
        /// <param name="promise">True if successful, otherwise false</param>
        [ReactMethod]
        public void cancelDalradexInstallation(IPromise promise)
        {
            CancelInstallation(VideoEffectsLibrary.Verizon, promise);
        }

        #endregion

        #region IVideoEffectsImageManager implementation

        /// <summary>
        /// Sets the <see cref="ThumbnailParameters"/>
        /// </summary>
        /// <param name="parameters">The new parameters</param>
        /// <param name="promise">True if successfully set, otherwise false</param>
        [ReactMethod]
        public void configureImageManager(ThumbnailParameters parameters, IPromise promise)
        {
            // Checked outside the try because with no promise there is nothing to reject. In an
            // async void method, exceptions escape to the synchronization context rather than to
            // the caller.
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // parameters is passed to the manager as is, including null.
                videoEffectsManager.ThumbnailParameters = parameters;
                promise.Resolve(true);
            }
            catch (Exception error)
            {
                logger.Error($"Failed conigure image manager - {error}");
                promise.Reject(error);
            }
        }

        /// <summary>
        /// Gets the number of image files in the collection by filter
        /// </summary>
        /// <param name="imageFilterOptions">An object to specify a <see cref="Predicate{String}"/> which determines which files to collect and how to descend the data specified by path recursively</param>
        /// <param name="promise">Returns the image count</param>
        [ReactMethod]
        public async void getImageCount(ImageFilterOptions imageFilterOptions, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // imageFilterOptions is not checked here; null is forwarded to the manager.
                var result = await videoEffectsManager.GetImageCount(imageFilterOptions);
                promise.Resolve(result);
            }
            catch (Exception error)
            {
                logger.Error($"Failed to get number of images - {error}");
                promise.Reject(error);
            }
        }

        /// <summary>
        /// Gets the <see cref="ImageCollection"/>
        /// </summary>
        /// <param name="parameters">The collection parameters</param>
        /// <param name="promise">The image collection</param>
        [ReactMethod]
        public async void getImageCollection(ImageCollectionParameters parameters, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // Argument checks sit inside the try so they reach JavaScript as rejections
                // instead of being thrown.
                if (parameters == null)
                {
                    throw new ArgumentNullException(nameof(parameters));
                }

                var result = await videoEffectsManager.GetImageCollection(parameters);
                promise.Resolve(result);
            }
            catch (Exception error)
            {
                logger.Error($"Failed to get image collection - {error}");
                promise.Reject(error);
            }
        }

        /// <summary>
        /// Gets a JSON encoded JPEG <see cref="ThumbnailData"/> from an image path
        /// </summary>
        /// <param name="path">The file path to gather the <see cref="ThumbnailData"/></param>
        /// <param name="promise">The <see cref="ThumbnailData"/></param>
        [ReactMethod]
        public async void getImageThumbnail(string path, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                if (path == null)
                {
                    throw new ArgumentNullException(nameof(path));
                }

                var result = await videoEffectsManager.GetImageThumbnail(path);
                // The result is turned into a JSON object for the bridge. A null result makes
                // FromObject throw, and that is reported as a rejection.
                promise.Resolve(JObject.FromObject(result));
            }
            catch (Exception error)
            {
                logger.Error($"Failed to get image thumbnail - {error}");
                promise.Reject(error);
            }
        }

        /// <summary>
        /// Adds an image to the image collection and optimizes the local cache
        /// </summary>
        /// <param name="path">The image path to add</param>
        /// <param name="promise">True if successfully added, otherwise false</param>
        [ReactMethod]
        public async void addImage(string path, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                if (path == null)
                {
                    throw new ArgumentNullException(nameof(path));
                }

                var result = await videoEffectsManager.AddImage(path);
                promise.Resolve(JObject.FromObject(result));
            }
            catch (Exception error)
            {
                logger.Error($"Failed to add image - {error}");
                promise.Reject(error);
            }
        }

        /// <summary>
        /// Removes an image from the image list and optimizes the local cache
        /// </summary>
        /// <param name="path">The image path to remove</param>
        /// <param name="promise">True if successfully removed, otherwise false</param>
        [ReactMethod]
        public async void removeImage(string path, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                if (path == null)
                {
                    throw new ArgumentNullException(nameof(path));
                }

                var result = await videoEffectsManager.RemoveImage(path);
                promise.Resolve(result);
            }
            catch (Exception error)
            {
                logger.Error($"Failed to remove image - {error}");
                promise.Reject(error);
            }
        }

        /// <summary>
        /// Saves an array of data urls as images
        /// </summary>
        /// <param name="imageParameters">The image parameters which include an <see cref="Array"/> of data urls, the directory on disk to save, and basename</param>
        /// <param name="promise">True if saved successfully, otherwise false</param>
        [ReactMethod]
        public async void saveImages(AdminImageParameters imageParameters, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                if (imageParameters == null)
                {
                    throw new ArgumentNullException(nameof(imageParameters));
                }

                await videoEffectsManager.SaveImages(imageParameters);
                // Resolves with null rather than a value. Failure arrives only as a rejection.
                promise.Resolve(null);
            }
            catch (Exception error)
            {
                logger.Error($"Failed to save images - {error}");
                promise.Reject(error);
            }
        }

        /// <summary>
        /// Deletes images from disk
        /// </summary>
        /// <param name="imageParameters">An array of basenames to delete</param>
        /// <param name="promise">The results of the delete operation</param>
        [ReactMethod]
        public async void deleteImages(AdminImageParameters imageParameters, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                if (imageParameters == null)
                {
                    throw new ArgumentNullException(nameof(imageParameters));
                }

                var result = await videoEffectsManager.DeleteImages(imageParameters);
                promise.Resolve(result);
            }
            catch (Exception error)
            {
                logger.Error($"Failed to delete images - {error}");
                promise.Reject(error);
            }
        }

        /// <summary>
        /// Downloads an image from a url
        /// </summary>
        /// <param name="url">The image url</param>
        /// <param name="filename">The filename to save the image as</param>
        /// <param name="promise">True if the file was downloaded and saved successfully, otherwise false</param>
        [ReactMethod]
        public async void downloadImage(string url, string filename, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // Only url is required. filename goes to the manager unchecked, null included.
                if (url == null)
                {
                    throw new ArgumentNullException(nameof(url));
                }

                var result = await videoEffectsManager.DownloadImage(url, filename);
                promise.Resolve(result);
            }
            catch (Exception error)
            {
                logger.Error($"Failed to download an image - {error}");
                promise.Reject(error);
            }
        }

        /// <summary>
        /// Opens the downloads folder
        /// </summary>
        /// <param name="filename">The file name</param>
        /// <param name="promise">True if successful, otherwise false</param>
        [ReactMethod]
        public async void openDownloadsFolder(string filename, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // filename is not checked and may be null when it reaches the manager.
                var result = await videoEffectsManager.OpenDownloadsFolder(filename);
                promise.Resolve(result);
            }
            catch (Exception error)
            {
                logger.Error($"Failed to open downloads folder - {error}");
                promise.Reject(error);
            }
        }

        #endregion

        #region Private Video Effects Manager Methods

        /// <summary>
        /// Determines if the current video effect is installed
        /// </summary>
        /// <param name="library">The <see cref="VideoEffectsLibrary"/> to target</param>
        /// <param name="promise">True if currently installed, otherwise false</param>
        private void IsInstalled(VideoEffectsLibrary library, IPromise promise)
        {
            // There is no try in this helper or the three that follow. An exception from the
            // manager propagates to the bridge caller instead of rejecting the promise.
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }
            promise.Resolve(VideoEffectsManager.IsInstalled(library));
        }

        /// <summary>
        /// Determines if the current video effect is installed per machine
        /// </summary>
        /// <param name="library">The <see cref="VideoEffectsLibrary"/> to target</param>
        /// <param name="promise">True if currently installed per machine, otherwise false</param>
        private void IsInstalledPerMachine(VideoEffectsLibrary library, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }
            promise.Resolve(VideoEffectsManager.IsInstalledPerMachine(library));
        }

        /// <summary>
        /// Gets the currently installed video effects version
        /// </summary>
        /// <param name="library">The <see cref="VideoEffectsLibrary"/> to target</param>
        /// <param name="promise">The version if installed, otherwise null</param>
        private void GetVersion(VideoEffectsLibrary library, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // The installed check comes first, so GetVersion is only asked about an installed
            // library.
            if (!VideoEffectsManager.IsInstalled(library))
            {
                logger.Error("Failed to get installed version - video effects is not installed");
                // The first argument is the rejection code and the second the message.
                promise.Reject("Video effects is not installed", "Failed to get installed version");
                return;
            }

            var version = VideoEffectsManager.GetVersion(library);
            // A library can be installed yet have no readable version. That case is rejected
            // separately so the script can tell the two apart.
            if (version == null)
            {
                promise.Reject("Unable to get installed version", "Failed to get installed version");
                return;
            }

            // The version is serialized into a JSON object. Install and InstallFromZipFile take
            // the same kind of object back.
            promise.Resolve(JObject.FromObject(version));
        }

        /// <summary>
        /// Gets the currently installed video effects installation path
        /// </summary>
        /// <param name="library">The <see cref="VideoEffectsLibrary"/> to target</param>
        /// <param name="promise">The install path if installed, otherwise null</param>
        private void GetInstallPath(VideoEffectsLibrary library, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            if (!VideoEffectsManager.IsInstalled(library))
            {
                logger.Info("Failed to get installation path - video effects is not installed");
                promise.Reject("Video effects is not installed", "Failed to get installation path");
                return;
            }

            // Same order as GetVersion: the installed check runs before the path lookup, and a
            // null path is rejected rather than resolved.
            var path = VideoEffectsManager.GetInstallPath(library);
            if (path == null)
            {
                promise.Reject("Installation path is null", "Failed to get installation path");
                return;
            }

            promise.Resolve(path);
        }

        /// <summary>
        /// Starts downloading
        /// </summary>
        /// <param name="library">The <see cref="VideoEffectsLibrary"/> to target</param>
        /// <param name="uri">The download uri</param>
        /// <param name="filePath">The file path where the downloaded contents should be saved</param>
        /// <param name="promise">The progress</param>
        private async Task Download(VideoEffectsLibrary library, string uri, string filePath, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // uri is only null-checked. A relative or malformed value makes the Uri
                // constructor below throw UriFormatException, which is reported as a rejection.
                if (uri == null)
                {
                    throw new ArgumentNullException(nameof(uri));
                }

                // Empty or whitespace-only paths are rejected, not just null.
                if (string.IsNullOrWhiteSpace(filePath))
                {
                    throw new ArgumentException("File path is required", nameof(filePath));
                }

                // Because of ConfigureAwait(false), the Resolve below may run on a thread-pool
                // thread rather than the calling context.
                await VideoEffectsManager.DownloadAsync(library, new Uri(uri), filePath).ConfigureAwait(false);
                // Resolves with the caller's own filePath once the download task completes.
                promise.Resolve(filePath);
            }
            catch (Exception error)
            {
                logger.Error($"Failed to download video effects - {error}");
                promise.Reject(error);
            }
        }

        /// <summary>
        /// Starts installing
        /// </summary>
        /// <param name="library">The <see cref="VideoEffectsLibrary"/> to target</param>
        /// <param name="uri">The download uri</param>
        /// <param name="version">The version to be installed</param>
        /// <param name="promise">The install path</param>
        private async Task Install(VideoEffectsLibrary library, string uri, JObject version, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                if (uri == null)
                {
                    throw new ArgumentNullException(nameof(uri));
                }

                // version arrives as a JSON object. It is rendered to text and deserialized into
                // Version, so a JSON shape that cannot be read as Version becomes a rejection.
                if (version == null)
                {
                    throw new ArgumentNullException(nameof(version));
                }

                await VideoEffectsManager.InstallAsync(library, new Uri(uri), JsonConvert.DeserializeObject<Version>(version.ToString()));
                // The path is read after the install completes. Unlike GetInstallPath, a null path
                // is resolved here as is, not rejected.
                promise.Resolve(VideoEffectsManager.GetInstallPath(library));
            }
            catch (Exception error)
            {
                logger.Error($"Failed to install video effects - {error}");
                promise.Reject(error);
            }
        }

        /// <summary>
        /// Start installing using a local zip file
        /// </summary>
        /// <param name="library">The <see cref="VideoEffectsLibrary"/> to target</param>
        /// <param name="zipFile">The local zip file</param>
        /// <param name="version">The version be installed</param>
        /// <param name="promise">The install path</param>
        private async Task InstallFromZipFile(VideoEffectsLibrary library, string zipFile, JObject version, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // Unlike the uri in Install, the zip path must be non-blank; a whitespace-only
                // path is rejected.
                if (string.IsNullOrWhiteSpace(zipFile))
                {
                    throw new ArgumentException("The zip file path was not specified", nameof(zipFile));
                }

                if (version == null)
                {
                    throw new ArgumentNullException(nameof(version));
                }

                await VideoEffectsManager.InstallAsync(library, zipFile, Newtonsoft.Json.JsonConvert.DeserializeObject<Version>(version.ToString()));
                promise.Resolve(VideoEffectsManager.GetInstallPath(library));
            }
            catch (Exception error)
            {
                logger.Error($"Failed to install video effects with zip file - {error}");
                promise.Reject(error);
            }
        }

        /// <summary>
        /// Starts uninstalling
        /// </summary>
        /// <param name="library">The <see cref="VideoEffectsLibrary"/> to target</param>
        /// <param name="promise">True if successful, otherwise false</param>
        private async Task Uninstall(VideoEffectsLibrary library, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                await VideoEffectsManager.UninstallAsync(library);
                // Resolves true on success. Failure is reported only as a rejection, never as
                // false.
                promise.Resolve(true);
            }
            catch (Exception error)
            {
                logger.Error($"Failed to uninstall video effects - {error}");
                promise.Reject(error);
            }
        }

        /// <summary>
        /// Cancels installing
        /// </summary>
        /// <param name="library">The <see cref="VideoEffectsLibrary"/> to target</param>
        /// <param name="promise">True if successful, otherwise false</param>
        private void CancelInstallation(VideoEffectsLibrary library, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // Runs synchronously. The promise resolves true as soon as this call returns
                // without throwing.
                VideoEffectsManager.CancelInstallation(library);
                promise.Resolve(true);
            }
            catch (Exception error)
            {
                logger.Error($"Failed to cancel video effects installation - {error}");
                promise.Reject(error);
            }
        }

        #endregion
    }
}
