using SeldaNix.ApplicationCore.Interfaces;
using ReactNative.Bridge;

namespace SeldaNix.VideoShare.Modules
{
    /// <summary>
    /// The video share's native module, registered by <see cref="VideoSharePackage"/>; it holds the
    /// active session the uploads run in.
    /// </summary>
    internal sealed class FileUploaderModule : ReactContextNativeModuleBase
    {
        private readonly IActiveSessionManager activeSessionManager;

        internal FileUploaderModule(ReactContext reactContext, IActiveSessionManager activeSessionManager)
            : base(reactContext)
        {
            this.activeSessionManager = activeSessionManager;
        }

        /// <inheritdoc />
        public override string Name => "FileUploader";
    }
}
