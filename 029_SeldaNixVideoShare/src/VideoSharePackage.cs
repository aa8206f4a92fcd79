using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.VideoShare.Modules;
using SeldaNix.VideoShare.Modules.Helpers;
using SeldaNix.VideoShare.Player;
using ReactNative.Bridge;
using ReactNative.Modules.Core;
using ReactNative.UIManager;
using System.Collections.Generic;

namespace SeldaNix.VideoShare
{
    /// <summary>
    /// The react native video share package.
    /// </summary>
    public sealed class VideoSharePackage : IReactPackage, ILifecycleEventListener
    {
        private readonly IMediaClientLocator mediaClientLocator;
        private readonly IActiveSessionManager activeSessionManager;
        private readonly ILogger logger = new LazyLogger<VideoSharePackage>();
        private VideoPlayerViewManager player;

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoSharePackage" /> class.
        /// </summary>
        /// <param name="mediaClientLocator">MediaClientLocator instance</param>
        /// <param name="activeSessionManager">Active session manager instance</param>
        public VideoSharePackage(IMediaClientLocator mediaClientLocator, IActiveSessionManager activeSessionManager)
        {
            this.mediaClientLocator = mediaClientLocator;
            this.activeSessionManager = activeSessionManager;
        }

        /// <summary>
        /// Orginally defined in IReactPackage.
        /// Creates the list of native modules to register with the React instance.
        /// </summary>
        /// <param name="reactContext">The react context.</param>
        /// <returns>The list of native modules.</returns>
        public IReadOnlyList<INativeModule> CreateNativeModules(ReactContext reactContext)
        {
            // Both factory methods push the context to EventAggregator, so it is current whichever
            // of them the bridge calls first.
            EventAggregator.UpdateReactContext(reactContext);

            // Only the upload module is native; the player is registered as a view manager
            // instead.
            var modules = new List<INativeModule>
            {
                new FileUploaderModule(reactContext, this.activeSessionManager)
            };

            return modules;
        }

        /// <summary>
        /// Orginally defined in IReactPackage.
        /// Creates a list of view managers that should be registered with <see cref="T:ReactNative.UIManager.UIImplementation" />.
        /// </summary>
        /// <param name="reactContext">The react context.</param>
        /// <returns>The list of view managers.</returns>
        public IReadOnlyList<IViewManager> CreateViewManagers(ReactContext reactContext)
        {
            EventAggregator.UpdateReactContext(reactContext);
            // A new view manager is built on every call, and the field keeps only the most recent
            // one.
            this.player = new VideoPlayerViewManager(this.mediaClientLocator, this.activeSessionManager);

            var managers = new List<IViewManager>
            {
                this.player
            };

            return managers;
        }

        /// <summary>
        /// Destroying hook, originally defined in ILifecycleEventListener.
        /// The last lifecycle event emitted to this listener.
        /// </summary>
        public void OnDestroy()
        {
            // This only traces. The package holds no resources of its own that need releasing
            // here.
            this.logger.Trace("Destroying...");
        }

        /// <summary>
        /// Suspend to background hook, originally defined in ILifecycleEventListener.
        /// </summary>
        public void OnSuspend()
        {
        }

        /// <summary>
        /// App resume to foreground hook, originally defined in ILifecycleEventListener.
        /// </summary>
        public void OnResume()
        {
        }
    }
}
