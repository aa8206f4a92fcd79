/*
 * Supplies a media client proxy taken from the WelvoNor package's media controller module on the
 * React Native host, and caches it until the proxy reports IsExpired. GetMediaClient returns null
 * whenever the package, module or controller is not ready, so callers must handle null and can
 * simply call again later.
 */
using System;
using SeldaNix.Bootstrapper;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Interfaces;
using WelvoNor;
using WelvoNor.Interfaces;

namespace SeldaNix.Locators
{
    /// <summary>
    /// Implements IMediaClientLocator.
    /// </summary>
    internal class MediaClientLocator : IMediaClientLocator
    {
        /// <summary>
        /// ReactNativeHost
        /// </summary>
        private readonly AppReactNativeHost reactNativeHost;

        /// <summary>
        /// IMediaClientProxy
        /// </summary>
        private IMediaClientProxy mediaClientProxy;

        /// <summary>
        /// MediaClientLocator for instantiation.
        /// </summary>
        /// <param name="reactNativeHost"></param>
        public MediaClientLocator(AppReactNativeHost reactNativeHost)
        {
            if (reactNativeHost == null)
            {
                throw new ArgumentNullException(nameof(reactNativeHost));
            }
            this.reactNativeHost = reactNativeHost;
        }

        /// <summary>
        /// Gets IMediaClientProxy
        /// </summary>
        /// <returns></returns>
        public IMediaClientProxy GetMediaClient()
        {
            // A live cached proxy is reused; an expired one falls through and is replaced below.
            if (mediaClientProxy != null && !mediaClientProxy.IsExpired)
            {
                return mediaClientProxy;
            }

            var mediaPackage = reactNativeHost.GetPackage<WelvoNorPackage>();
            var mediaControllerModule = mediaPackage?.MediaControllerModule;

            if (mediaControllerModule == null)
            {
                return null;
            }

            // Both flags must hold. An early null return leaves any expired proxy in the field, so
            // the next call checks again.
            if (!mediaControllerModule.IsMediaControllerCreated || !mediaControllerModule.IsMediaControllerInitialized)
            {
                return null;
            }

            mediaClientProxy = mediaControllerModule.GetMediaControllerProxy();
            return mediaClientProxy;
        }
    }
}
