using System;
using System.Collections.Generic;
using ReactNative.Bridge;
using ReactNative.UIManager;
using SeldaNix.Logging;
using SeldaNix.VideoEffects.DTOs;
using SeldaNix.VideoEffects.Interfaces;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.VideoEffects.React
{
    /// <summary>
    /// VideoEffectsPackage is a class that implements the IVideoEffectsPackage interface
    /// </summary>
    public sealed class VideoEffectsPackage : IVideoEffectsPackage
    {
        #region Variables

        /// <summary>
        /// The constructors set exactly one of configuration and videoEffectsManager.
        /// CreateVideoEffectsModule picks the module constructor by whether a manager was supplied.
        /// </summary>
        private readonly VideoEffectsConfiguration configuration;
        private IVideoEffectsManager videoEffectsManager;
        /// <summary>
        /// Holds only the module from the most recent CreateNativeModules call.
        /// </summary>
        private VideoEffectsModule videoEffectsModule;
        private bool isDisposed;
        private readonly object objectLocker = new object();
        private readonly ILogger logger = new LazyLogger<VideoEffectsPackage>();

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a new instance of the VideoEffectsPackage class 
        /// </summary>
        /// <param name="configuration">the configuration to apply to the video effects manager if necessary</param>
        public VideoEffectsPackage(VideoEffectsConfiguration configuration)
        {
            // Initialize
            this.configuration = configuration ?? throw new ArgumentNullException(nameof(configuration), "The VideoEffectsConfiguration argument is required!");
        }

        /// <summary>
        /// Initializes a new instance of the VideoEffectsPackage class 
        /// </summary>
        /// <param name="videoEffectsManager">the video effects manager dependency</param>
        public VideoEffectsPackage(IVideoEffectsManager videoEffectsManager)
        {
            // Initialize
            this.videoEffectsManager = videoEffectsManager ?? throw new ArgumentNullException(nameof(videoEffectsManager), "The IVideoEffectsManager argument is required!");
        }

        #endregion

        #region IDisposable Implementation

        /// <summary>
        /// Implements IDisposable.Dispose
        /// </summary>
        /// <param name="disposing">Determines whether to dispose of managed resources</param>
        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls do nothing.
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
                // Set in finally, so a DestroyPackage that throws still marks the package disposed
                // and is never retried.
                isDisposed = true;
            }
        }

        /// <summary>
        /// Finalizes an instance of the VideoEffectsPackage class
        /// </summary>
        ~VideoEffectsPackage()
        {
            // Passes false, so the finalizer never touches the module or React context.
            Dispose(false);
        }

        /// <summary>
        /// Implements IDisposable.Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IReactPackage Implementation

        /// <summary>
        /// Implements IReactPackage.CreateNativeModules
        /// </summary>
        /// <param name="reactContext">The react context</param>
        /// <returns>A collection of native modules</returns>
        public IReadOnlyList<INativeModule> CreateNativeModules(ReactContext reactContext)
        {
            logger.Trace("Creating native modules...");

            // Subscribing and creating happen as one locked step. Each call adds the lifecycle
            // listener again and replaces the stored module with a new one.
            lock (objectLocker)
            {
                SubscribeReactContext(reactContext);
                return CreateNativeModules();
            }
        }

        /// <summary>
        /// Implements IReactPackage.CreateViewManagers
        /// </summary>
        /// <param name="reactContext">The react context</param>
        /// <returns>A collection of view managers</returns>
        public IReadOnlyList<IViewManager> CreateViewManagers(ReactContext reactContext)
        {
            // Nothing
            return new List<IViewManager>(0);
        }

        #endregion

        #region ILifecycleEventListener Implementation

        /// <summary>
        /// Implements ILifecycleEventListener.OnDestroy
        /// </summary>
        public void OnDestroy()
        {
            logger.Trace("Destroying package...");
            // A host destroy unsubscribes and disposes the module but does not set isDisposed.
            DestroyPackage();
        }

        /// <summary>
        /// Implements ILifecycleEventListener.OnResume
        /// </summary>
        public void OnResume() {}

        /// <summary>
        /// Implements ILifecycleEventListener.OnSuspend
        /// </summary>
        public void OnSuspend() {}

        #endregion

        #region VideoEffectsPackage Implementation

        /// <summary>
        /// Gets or sets the video effects manager instance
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

        /// <summary>
        /// Gets the video effects module instance
        /// </summary>
        public IVideoEffectsModule VideoEffectsModule
        {
            get
            {
                return videoEffectsModule;
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Gets or sets the React context
        /// </summary>
        private ReactContext Context { get; set; }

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
                throw new ArgumentNullException(nameof(dependency), "Failed to set the IVideoEffectsManager dependency");
            }

            // Context becomes non-null in CreateNativeModules, so the manager can only be swapped
            // before modules are created.
            if (Context != null)
            {
                throw new InvalidOperationException("Dependency cannot be set once the react context is initialized");
            }

            lock (objectLocker)
            {
                // Configure
                videoEffectsManager = dependency;
            }
        }

        /// <summary>
        /// Subscribes the react context
        /// </summary>
        /// <param name="reactContext">The react context</param>
        private void SubscribeReactContext(ReactContext reactContext)
        {
            // Monitor locks are re-entrant, so taking objectLocker again while CreateNativeModules
            // holds it does not deadlock.
            lock (objectLocker)
            {
                // Validate
                Context = reactContext ?? throw new ArgumentNullException(nameof(reactContext), "Failed to initialize react context");

                // Subscribe
                Context.AddLifecycleEventListener(this);
            }
        }

        /// <summary>
        /// Unsubscribes the react context
        /// </summary>
        private void UnsubscribeReactContext()
        {
            // Safe when no context was ever subscribed, because Context is then null.
            lock (objectLocker)
            {
                // Remove
                Context?.RemoveLifecycleEventListener(this);
                Context = null;
            }
        }

        /// <summary>
        /// Creates the native modules
        /// </summary>
        /// <returns>A collection of native modules</returns>
        private IReadOnlyList<INativeModule> CreateNativeModules()
        {
            // Validate
            if (Context == null)
            {
                throw new InvalidOperationException("Failed to create native modules - React context is null");
            }

            // Create
            videoEffectsModule = CreateVideoEffectsModule();

            // Package modules
            return new List<INativeModule>{ videoEffectsModule };
        }

        /// <summary>
        /// Destroys the native modules
        /// </summary>
        private void DestroyNativeModules()
        {
            // The module is disposed and the reference cleared under the same lock, so
            // CreateVideoEffectsModule cannot interleave.
            lock (objectLocker)
            {
                // Destroy
                videoEffectsModule?.Dispose();
                videoEffectsModule = null;
            }
        }

        /// <summary>
        /// Destroys the package
        /// </summary>
        private void DestroyPackage()
        {
            lock (objectLocker)
            {
                // The lifecycle listener is removed before the module is disposed.
                UnsubscribeReactContext();
                DestroyNativeModules();
                Context = null;
            }
        }

        /// <summary>
        /// Creates a VideoEffectsModule instance
        /// </summary>
        /// <returns>A VideoEffectsModule instance</returns>
        private VideoEffectsModule CreateVideoEffectsModule()
        {
            lock (objectLocker)
            {
                // An injected manager is shared with the module, which will not dispose it.
                // Otherwise each new module builds and owns its own manager from the
                // configuration.
                return videoEffectsManager != null ? new VideoEffectsModule(Context, videoEffectsManager) :
                   new VideoEffectsModule(Context, configuration);
            }
        }

        #endregion
    }
}
