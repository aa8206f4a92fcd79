using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using SeldaNix.Logging;
using SeldaNix.VideoEffects.DTOs;
using SeldaNix.VideoEffects.Managers;
using SeldaNix.VideoEffects.Interfaces;
using SeldaNix.ReactExtensions.Abstract;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.VideoEffects.React
{
    /// <summary>
    /// VideoEffectsModule is a class that implements the IVideoEffectsModule interface
    /// </summary>
    public sealed class VideoEffectsModule : ReactNativeModuleEx, IVideoEffectsModule
    {
        #region Variables

        private IVideoEffectsManager videoEffectsManager;
        /// <summary>
        /// True only when this module built the manager from a configuration and so owns it. A
        /// manager passed in by the caller stays the caller's, and DestroyModule never disposes it.
        /// </summary>
        private bool shouldDisposeDependency;
        private readonly object objectLocker = new object();
        private readonly ILogger logger = new LazyLogger<VideoEffectsModule>();

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a new instance of the VideoEffectsModule class 
        /// </summary>
        /// <param name="reactContext">The react context</param>
        /// <param name="configuration">the configuration to apply to the video effects manager if necessary</param>
        public VideoEffectsModule(ReactContext reactContext, VideoEffectsConfiguration configuration) : base(reactContext)
        {
            // Initialize
            videoEffectsManager = new VideoEffectsManager(configuration);
            // The module created this manager, so it owns it and DestroyModule will dispose it.
            shouldDisposeDependency = true;
        }

        /// <summary>
        /// Initializes a new instance of the VideoEffectsModule class 
        /// </summary>
        /// <param name="reactContext">The react context</param>
        /// <param name="dependency">the video effects manager dependency</param>
        public VideoEffectsModule(ReactContext reactContext, IVideoEffectsManager dependency) : base(reactContext)
        {
            // Initialize
            videoEffectsManager = dependency ?? throw new ArgumentNullException(nameof(dependency), "The IVideoEffectsManager argument is required!");
        }

        #endregion

        #region IReactModule Implementation

        /// <summary>
        /// Implements IReactModule.Name
        /// </summary>
        public override string Name { get { return "VideoEffectsNativeComponent"; } }

        /// <summary>
        /// Implements ReactNativeModuleEx.OnResume
        /// </summary>
        public override void OnResume()
        {
            logger.Trace("Resuming module...");
            base.OnResume();
        }

        /// <summary>
        /// Implements ReactNativeModuleEx.OnSuspend
        /// </summary>
        public override void OnSuspend()
        {
            logger.Trace("Suspending module...");
            base.OnSuspend();
        }

        #endregion

        #region ReactModuleEx Overrides

        /// <summary>
        /// Implements ReactNativeModuleEx.DestroyModule
        /// </summary>
        protected override void DestroyModule()
        {
            logger.Info("Destroying module...");

            // Shares objectLocker with SetVideoEffectsManager, so the reference and the ownership
            // flag change together. Only a concrete VideoEffectsManager is disposed; any other
            // owned implementation is just dropped.
            lock (objectLocker)
            {
                // Determine if the dependency should be disposed
                if (shouldDisposeDependency && videoEffectsManager != null)
                {
                    // Dispose the dependency
                    (videoEffectsManager as VideoEffectsManager)?.Dispose();
                }

                // Clear the reference
                videoEffectsManager = null;
            }

            // Call the base method
            base.DestroyModule();
        }

        #endregion

        #region VideoEffectsModule Implementation

        /// <summary>
        /// Gets or sets an instance of IVideoEffectsManager
        /// </summary>
        public IVideoEffectsManager VideoEffectsManager
        {
            get
            {
                // Returns null once DestroyModule has run.
                return videoEffectsManager;
            }

            set
            {
                // Throws once the module is initialized or destroyed; see SetVideoEffectsManager.
                SetVideoEffectsManager(value);
            }
        }

        #endregion

        #region IVideoEffectsModule Implementation

        /// <summary>
        /// Gets a value indicating whether the video effects library is installed
        /// </summary>
        /// <param name="promise">A ReactPromise instance</param>
        [ReactMethod]
        public void isInstalled(IPromise promise)
        {
            // Validate
            if (promise == null)
            {
                // A null promise throws rather than rejecting, because there is nothing to reject.
                // Every bridge method follows this rule.
                throw new ArgumentNullException(nameof(promise));
            }

            // There is no try/catch here, so an exception from the manager reaches the bridge
            // caller instead of rejecting the promise.
            promise.Resolve(VideoEffectsManager.IsInstalled);
        }

        /// <summary>
        /// Gets a value indicating whether the video effects library is installed for all users of this machine.
        /// If this property is true, this means video effects are installed by an administrator
        /// </summary>
        /// <param name="promise">A ReactPromise instance</param>
        [ReactMethod]
        public void isInstalledPerMachine(IPromise promise)
        {
            // Validate
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            promise.Resolve(VideoEffectsManager.IsInstalledPerMachine);
        }

        /// <summary>
        /// Gets the version of the installed video effects library
        /// </summary>
        /// <param name="promise">A ReactPromise instance</param>
        [ReactMethod]
        public void getVersion(IPromise promise)
        {
            // Validate
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // Determine if video effects is installed
            if (VideoEffectsManager.IsInstalled == false)
            {
                // Reject the call
                logger.Error("Failed to get installed version - video effects is not installed");
                // The first argument is the rejection code and the second is the message. The
                // not-installed check comes first so it gives a separate rejection from a missing
                // version.
                promise.Reject("Video effects is not installed", "Failed to get installed version");

                // Returns without reading Version when the library is not installed.
                return;
            }

            // Get the version
            var version = VideoEffectsManager.Version;

            // Determine if no version was installed
            if (version == null)
            {
                // Reject the call
                promise.Reject("Unable to get installed version", "Failed to get installed version");
                // Installed but without a readable version still rejects rather than resolving
                // null.
                return;
            }

            // Resolve the promise
            promise.Resolve(JObject.FromObject(version));
        }

        /// <summary>
        /// Gets the folder where the video effects library is installed
        /// </summary>
        /// <param name="promise">A ReactPromise instance</param>
        [ReactMethod]
        public void getInstallPath(IPromise promise)
        {
            // Validate
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // Determine if video effects is installed
            if (VideoEffectsManager.IsInstalled == false)
            {
                // Reject the call
                logger.Error("Failed to get installation path - video effects is not installed");
                // Same code and message pattern as getVersion, so JS can tell "not installed"
                // apart from "no path".
                promise.Reject("Video effects is not installed", "Failed to get installation path");

                return;
            }

            // Get the install path
            var installPath = VideoEffectsManager.InstallPath;

            // Determine if installPath is null
            if (installPath == null)
            {
                // Reject the call
                promise.Reject("Installation path is null", "Failed to get installation path");
                // Resolves only a non-null path string.
                return;
            }

            // Resolve the promise
            promise.Resolve(installPath);
        }

        /// <summary>
        /// Downloads the video effects library
        /// </summary>
        /// <param name="uri">The video effects library uri</param>
        /// <param name="filePath">The fully qualified path where the video effects library will be downloaded</param>
        /// <param name="promise">A ReactPromise instance</param>
        [ReactMethod]
        public async void download(string uri, string filePath, IPromise promise)
        {
            // Validate
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // Argument checks sit inside the try so bad input rejects the promise. A malformed or
            // empty uri fails in the Uri constructor and also rejects. Because of
            // ConfigureAwait(false), Resolve may run on a pool thread.
            try
            {
                // Validate
                if (uri == null)
                {
                    throw new ArgumentNullException(nameof(uri));
                }

                // The file path is checked for null, empty and whitespace, while the uri is only
                // checked for null.
                if (string.IsNullOrWhiteSpace(filePath))
                {
                    throw new ArgumentException("File path is required", nameof(filePath));
                }

                // Download video effects
                await VideoEffectsManager.DownloadAsync(new Uri(uri), filePath).ConfigureAwait(false);

                // Resolve the promise
                promise.Resolve(filePath);
            }
            catch (Exception ex)
            {
                // Log the error
                logger.Error($"Failed to download video effects - {ex}");

                // Reject the promise without rejecting the call
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Installs the video effects library
        /// </summary>
        /// <param name="uri">The video effects library uri</param>
        /// <param name="version">The version to set for the installed video effects library</param>
        /// <param name="promise">A ReactPromise instance</param>
        [ReactMethod]
        public async void install(string uri, JObject version, IPromise promise)
        {
            // Validate
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // The version object from JS is round-tripped through its JSON text into Version. A
            // shape that fails to deserialize throws inside the try and rejects. The promise
            // resolves with InstallPath as read after the install finishes.
            try
            {
                // Validate
                if (uri == null)
                {
                    throw new ArgumentNullException(nameof(uri));
                }
                
                // Checked before the uri is parsed, so a null version rejects with
                // ArgumentNullException.
                if (version == null)
                {
                    throw new ArgumentNullException(nameof(version));
                }

                // Install video effects
                await VideoEffectsManager.InstallAsync(new Uri(uri), JsonConvert.DeserializeObject<Version>(version.ToString()));

                // Resolve the promise
                promise.Resolve(VideoEffectsManager.InstallPath);
            }
            catch (Exception ex)
            {
                // Log the error
                logger.Error($"Failed to install video effects - {ex}");

                // Reject the promise without rejecting the call
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Installs the video effects library from a zip file
        /// </summary>
        /// <param name="zipFile">The video effects library zip file path</param>
        /// <param name="version">The version to set for the installed video effects library</param>
        /// <param name="promise">A ReactPromise instance</param>
        [ReactMethod]
        public async void installFromZipFile(string zipFile, JObject version, IPromise promise)
        {
            // Validate
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // Same flow as install, but the source is a local zip path rather than a uri.
            try
            {
                // Validate
                if (string.IsNullOrWhiteSpace(zipFile))
                {
                    throw new ArgumentException("The zip file path was not specified", nameof(zipFile));
                }

                // Whitespace-only zip paths were already rejected above; a null version rejects
                // here.
                if (version == null)
                {
                    throw new ArgumentNullException(nameof(version));
                }
                
                // Install video effects
                await VideoEffectsManager.InstallAsync(zipFile, JsonConvert.DeserializeObject<Version>(version.ToString()));

                // Resolve the promise
                promise.Resolve(VideoEffectsManager.InstallPath);
            }
            catch (Exception ex)
            {
                // Log the error
                logger.Error($"Failed to install video effects with zip file - {ex}");

                // Reject the promise without rejecting the call
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Uninstalls the video effects library
        /// </summary>
        /// <param name="promise">A ReactPromise instance</param>
        [ReactMethod]
        public async void uninstall(IPromise promise)
        {
            // Validate
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // Resolves true when UninstallAsync completes; any exception it throws, synchronously
            // or from the task, rejects.
            try
            {
                // Uninstall video effects
                await VideoEffectsManager.UninstallAsync();

                // Resolve the promise
                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                // Log the error
                logger.Error($"Failed to uninstall video effects - {ex}");

                // Reject the promise without rejecting the call
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Cancels video effects library installation package
        /// </summary>
        /// <param name="promise">A ReactPromise instance</param>
        [ReactMethod]
        public void cancelInstallation(IPromise promise)
        {
            // Validate
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // Synchronous; resolves true once CancelInstallation returns without throwing.
            try
            {
                // Cancel installation
                VideoEffectsManager.CancelInstallation();

                // Resolve the promise
                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                // Log the error
                logger.Error($"Failed to cancel video effects installation - {ex}");

                // Reject the promise without rejecting the call
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Configures the image manager for subsequent call
        /// </summary>
        /// <param name="parameters">The thumbnail parameters</param>
        /// <param name="promise">A ReactPromise instance</param>
        [ReactMethod]
        public void configureImageManager(ThumbnailParameters parameters, IPromise promise)
        {
            // Validate
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // Returns nothing useful. The parameters are stored on the manager for later image
            // calls and are passed on without a null check.
            try
            {
                // Configure
                videoEffectsManager.ThumbnailParameters = parameters;

                // Resolve the promise
                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                // Log the error
                logger.Error($"Failed conigure image manager - {ex}");

                // Reject the promise without rejecting the call
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Gets the number of images available
        /// </summary>
        /// <param name="imageFilterOptions">The image filter options</param>
        /// <param name="promise">A ReactPromise instance</param>
        [ReactMethod]
        public async void getImageCount(ImageFilterOptions imageFilterOptions, IPromise promise)
        {
            // Validate
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // The filter options are passed to the manager as they are; null is not rejected here.
            try
            {
                // Get the image count
                var imageCount = await videoEffectsManager.GetImageCount(imageFilterOptions);

                // Resolve the promise
                promise.Resolve(imageCount);
            }
            catch (Exception ex)
            {
                // Log the error
                logger.Error($"Failed to get number of images - {ex}");

                // Reject the promise without rejecting the call
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Gets a collection of images
        /// </summary>
        /// <param name="parameters">The image collection parameters</param>
        /// <param name="promise">A ReactPromise instance</param>
        [ReactMethod]
        public async void getImageCollection(ImageCollectionParameters parameters, IPromise promise)
        {
            // Validate
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // Unlike getImageCount, a null parameters object rejects before the manager is called.
            try
            {
                // Validate
                if (parameters == null)
                {
                    throw new ArgumentNullException(nameof(parameters));
                }

                // Get the image collection
                var imageCollection = await videoEffectsManager.GetImageCollection(parameters);

                // Resolve the promise
                promise.Resolve(imageCollection);
            }
            catch (Exception ex)
            {
                // Log the error
                logger.Error($"Failed to get image collection - {ex}");

                // Reject the promise without rejecting the call
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Gets an image thumbnail
        /// </summary>
        /// <param name="path">The image path</param>
        /// <param name="promise">A ReactPromise instance</param>
        [ReactMethod]
        public async void getImageThumbnail(string path, IPromise promise)
        {
            // Validate
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // JObject.FromObject needs a non-null result that serializes to a JSON object.
            // Anything else throws inside the try and rejects the promise.
            try
            {
                // Validate
                if (path == null)
                {
                    throw new ArgumentNullException(nameof(path));
                }

                // Get the image thumbnail
                var thumbnail = await videoEffectsManager.GetImageThumbnail(path);

                // Resolve the promise
                promise.Resolve(JObject.FromObject(thumbnail));
            }
            catch (Exception ex)
            {
                // Log the error
                logger.Error($"Failed to get image thumbnail - {ex}");

                // Reject the promise without rejecting the call
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Adds a video effects image
        /// </summary>
        /// <param name="path">The absolute path to the video effects image</param>
        /// <param name="promise">A ReactPromise instance</param>
        [ReactMethod]
        public async void addImage(string path, IPromise promise)
        {
            // Validate
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // Same rule as getImageThumbnail: the result must serialize to a JSON object or the
            // promise rejects.
            try
            {
                // Validate
                if (path == null)
                {
                    throw new ArgumentNullException(nameof(path));
                }

                // Add the image
                var addImageResult = await videoEffectsManager.AddImage(path);

                // Resolve the promise
                promise.Resolve(JObject.FromObject(addImageResult));
            }
            catch (Exception ex)
            {
                // Log the error
                logger.Error($"Failed to add image - {ex}");

                // Reject the promise without rejecting the call
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Removes a video effects image
        /// </summary>
        /// <param name="path">The absolute path to the video effects image</param>
        /// <param name="promise">A ReactPromise instance</param>
        [ReactMethod]
        public async void removeImage(string path, IPromise promise)
        {
            // Validate
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // Resolves with the manager's boolean, so a false result still resolves. Only
            // exceptions reject.
            try
            {
                // Validate
                if (path == null)
                {
                    throw new ArgumentNullException(nameof(path));
                }

                // Remove the image
                var success = await videoEffectsManager.RemoveImage(path);

                // Resolve the promise
                promise.Resolve(success);
            }
            catch (Exception ex)
            {
                // Log the error
                logger.Error($"Failed to remove image - {ex}");

                // Reject the promise without rejecting the call
                promise.Reject(ex);
            }
        }

        #endregion

        #region Private Implementation

        /// <summary>
        /// Sets the video effects manager instance
        /// </summary>
        /// <param name="dependency">The video effects manager instance</param>
        private void SetVideoEffectsManager(IVideoEffectsManager dependency)
        {
            // Validate
            if (dependency == null)
            {
                // The checks run before the lock; a null dependency never replaces the current
                // manager.
                throw new ArgumentNullException(nameof(dependency), "Failed to set IVideoEffectsManager dependency");
            }

            // Checked before IsInitialized, so a destroyed module reports the destroy error.
            if (IsDestroyed)
            {
                throw new InvalidOperationException("Dependency cannot be set after the module has been destroyed");
            }

            // Swapping is allowed only before initialization, so every bridge call after that uses
            // the same manager.
            if (IsInitialized)
            {
                throw new InvalidOperationException("Dependency cannot be set once the module is initialized");
            }

            lock (objectLocker)
            {
                // Configure
                videoEffectsManager = dependency;
                // An injected manager belongs to the caller, so DestroyModule will not dispose it.
                shouldDisposeDependency = false;
            }
        }

        #endregion
    }
}
