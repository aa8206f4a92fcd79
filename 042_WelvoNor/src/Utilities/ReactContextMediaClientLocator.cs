/*
 * Resolves the media client proxy through the React context's WelvoNorModule native module and
 * caches it. GetMediaClient reuses the cached proxy until it reports IsExpired, then asks the
 * module for a new one, throwing InvalidOperationException when the module or the proxy cannot be
 * found.
 */
namespace WelvoNor.Utilities
{
    using System;

    using SeldaNix.MediaClient.Interfaces;

    using ReactNative.Bridge;

    using WelvoNor.Interfaces;

    internal class ReactContextMediaClientLocator : IMediaClientLocator
    {
        private ReactContext Context { get; }

        private IMediaClientProxy MediaClientProxy { get; set; }

        public ReactContextMediaClientLocator(ReactContext reactContext)
        {
            this.Context = reactContext ?? throw new ArgumentNullException(nameof(reactContext), "ReactContext argument is required!");
        }

        public IMediaClientProxy GetMediaClient()
        {
            // A cached proxy is reused only while it has not expired; an expired one is replaced
            // on this call.
            if (this.MediaClientProxy != null && !this.MediaClientProxy.IsExpired)
            {
                return this.MediaClientProxy;
            }

            var mediaModule = this.GetMediaModule();
            if (mediaModule == null)
            {
                throw new InvalidOperationException("React media module is not found!");
            }

            // The proxy is stored before the null check, so after a failure the next call looks it
            // up again.
            this.MediaClientProxy = this.GetMediaModule().GetMediaControllerProxy();
            if (this.MediaClientProxy == null)
            {
                throw new InvalidOperationException("Media client is not found!");
            }

            return this.MediaClientProxy;
        }

        private IWelvoNorModule GetMediaModule()
        {
            if (this.Context == null)
            {
                throw new InvalidOperationException("React context is null");
            }

            return this.Context.GetNativeModule<Modules.WelvoNorModule>();
        }
    }
}
