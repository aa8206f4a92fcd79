using System;
using System.Collections.Generic;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.VideoEffects.DTOs;
using SeldaNix.VideoEffects.Interfaces;
using ReactNative.Bridge;
using ReactNative.Modules.Core;
using ReactNative.UIManager;

namespace SeldaNix.VideoEffects.React
{
    /// <summary>
    /// Video effects package
    /// </summary>
    public sealed class VideoEffectsPackage : IReactPackage, ILifecycleEventListener, IVideoEffectsPackage, IDisposable
    {
        #region Private Variables

        /// <summary>
        /// Guards Context, videoEffectsModule and videoEffectsManager. Monitor locks are
        /// re-entrant, so the nested locks in the helpers below do not deadlock.
        /// </summary>
        private readonly object objectLocker = new object();
        private readonly ILogger logger = new LazyLogger<VideoEffectsPackage>();
        /// <summary>
        /// Exactly one of configuration and videoEffectsManager is set, depending on which
        /// constructor ran. Modules are built from configuration only when no manager was supplied.
        /// </summary>
        private readonly VideoEffectsConfiguration configuration;

        private IVideoEffectsManager videoEffectsManager;
        private VideoEffectsModule videoEffectsModule;
        private bool isDisposed;

        #endregion

        #region Init

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoEffectsPackage"/> class.
        /// </summary>
        /// <param name="configuration">The<see cref="VideoEffectsConfiguration"/> for providing hooks into internal services</param>
        public VideoEffectsPackage(VideoEffectsConfiguration configuration)
        {
            this.configuration = configuration ?? throw new ArgumentNullException(nameof(configuration), "The VideoEffectsConfiguration argument is required!");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoEffectsPackage"/> class.
        /// </summary>
        /// <param name="videoEffectsManager">A IVideoEffectsManager that can handle the native calls (for testing)</param>
        public VideoEffectsPackage(IVideoEffectsManager videoEffectsManager)
        {
            this.videoEffectsManager = videoEffectsManager ?? throw new ArgumentNullException(nameof(videoEffectsManager), "The IVideoEffectsManager argument is required!");
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Frees unmanaged and (optionally) managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        private void Dispose(bool disposing)
        {
            // A second Dispose, or the finalizer after Dispose, does nothing.
            if (isDisposed)
            {
                return;
            }

            try
            {
                if (disposing)
                {
                    DestroyPackage();
                }
            }
            finally
            {
                // Set in finally so that a DestroyPackage that throws still leaves the package
                // marked as disposed.
                isDisposed = true;
            }
        }

        /// <summary>
        /// Component finalizer
        /// </summary>
        ~VideoEffectsPackage()
        {
            // Passes false so the finalizer thread never takes the lock or touches the context and
            // module.
            Dispose(false);
        }

        /// <summary>
        /// Release resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region MEMBERS: ILifecycleEventListener

        /// <summary>
        /// The react runtime is being destroyed
        /// </summary>
        public void OnDestroy()
        {
            logger.Trace("Destroying package...");
            // This path does not set isDisposed. A later Dispose repeats DestroyPackage, which
            // finds Context and the module already null.
            DestroyPackage();
        }

        /// <summary>
        /// The react runtime is resumed
        /// </summary>
        public void OnResume()
        {
        }

        /// <summary>
        /// The react runtime is being paused or destroyed
        /// </summary>
        public void OnSuspend()
        {
        }

        #endregion

        #region MEMBERS: IReactPackage implementation

        /// <summary>
        /// Initialization of react native modules.
        /// </summary>
        /// <param name="reactContext">The react context</param>
        /// <returns>A list of react native modules</returns>
        public IReadOnlyList<INativeModule> CreateNativeModules(ReactContext reactContext)
        {
            logger.Trace("Creating native modules...");
            lock (objectLocker)
            {
                // Must run before CreateNativeModules, which throws if Context is null.
                SubscribeReactContext(reactContext);
                return CreateNativeModules();
            }
        }

        /// <summary>
        /// Gets a list of React view managers.
        /// </summary>
        /// <returns>An empty list</returns>
        /// <param name="reactContext">The react context</param>
        public IReadOnlyList<IViewManager> CreateViewManagers(ReactContext reactContext)
        {
            // This package has no views, so it returns a new empty list.
            return new List<IViewManager>(0);
        }

        #endregion

        #region MEMBERS: IVideoEffectsPackage

        /// <summary>
        /// Gets the <see cref="IVideoEffectsModule"/>
        /// </summary>
        public IVideoEffectsModule VideoEffectsModule
        {
            get
            {
                return videoEffectsModule;
            }
        }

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
        /// Gets or sets the <see cref="ReactContext"/>
        /// </summary>
        private ReactContext Context { get; set; }

        /// <summary>
        /// Sets the <see cref="IVideoEffectsManager"/> dependency instance
        /// </summary>
        /// <param name="dependency">The instance to be used</param>
        private void SetVideoEffectsManager(IVideoEffectsManager dependency)
        {
            if (dependency == null)
            {
                throw new ArgumentNullException(nameof(dependency), "Failed to set the IVideoEffectsManager dependency");
            }

            // Once a context is set, the module has already been built with the current manager,
            // so swapping it is refused. This check runs outside the lock.
            if (Context != null)
            {
                throw new InvalidOperationException("Dependency cannot be set once the react context is initialized");
            }

            lock (objectLocker)
            {
                videoEffectsManager = dependency;
            }
        }

        /// <summary>
        /// Subscribes to react context events
        /// </summary>
        /// <param name="reactContext">The react context</param>
        /// <exception cref="ArgumentNullException">if the react context instance is null</exception>
        private void SubscribeReactContext(ReactContext reactContext)
        {
            lock (objectLocker)
            {
                this.Context = reactContext ?? throw new ArgumentNullException(nameof(reactContext), "Failed to initialize react context");
                // Registers this package so that OnDestroy runs when the runtime is torn down.
                Context.AddLifecycleEventListener(this);
            }
        }

        /// <summary>
        /// Unsubscribes from the react context events
        /// </summary>
        private void UnsubscribeReactContext()
        {
            lock (objectLocker)
            {
                // Unregisters before dropping the context. A null Context, as on a second destroy,
                // is skipped.
                Context?.RemoveLifecycleEventListener(this);
                Context = null;
            }
        }

        /// <summary>
        /// Creates the native modules for this package
        /// </summary>
        /// <returns>The list of native modules</returns>
        /// <exception cref="InvalidOperationException">if the react context is null</exception>
        private IReadOnlyList<INativeModule> CreateNativeModules()
        {
            if (Context == null)
            {
                throw new InvalidOperationException("Failed to create native modules - React context is null");
            }

            // Each call builds a new module, and the VideoEffectsModule property then points to
            // the latest one.
            videoEffectsModule = CreateVideoEffectsModule();
            return new List<INativeModule>
            {
                videoEffectsModule
            };
        }

        /// <summary>
        /// Destroys the native modules
        /// </summary>
        private void DestroyNativeModules()
        {
            lock (objectLocker)
            {
                videoEffectsModule?.Dispose();
                videoEffectsModule = null;
            }
        }

        /// <summary>
        /// Destroys this package
        /// </summary>
        private void DestroyPackage()
        {
            lock (objectLocker)
            {
                this.UnsubscribeReactContext();
                this.DestroyNativeModules();
                this.Context = null;
            }
        }

        /// <summary>
        /// Creates the video effects module
        /// </summary>
        /// <returns>Created module instance</returns>
        private VideoEffectsModule CreateVideoEffectsModule()
        {
            lock (objectLocker)
            {
                // A supplied manager takes precedence over configuration. The module then does not
                // own it and never disposes it.
                return videoEffectsManager != null ? new VideoEffectsModule(Context, videoEffectsManager) : new VideoEffectsModule(Context, configuration);
            }
        }

        #endregion
    }
}
