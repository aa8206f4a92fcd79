using ReactNative.Bridge;

namespace SeldaNix.ReactExtensions.Interfaces
{
    /// <summary>
    /// A native module that follows the host's lifecycle and reports whether it is running.
    /// </summary>
    public interface IReactNativeModuleEx : INativeModule, ILifecycleEventListener
    {
        /// <summary>
        /// Gets whether the module was initialized by the host and is not yet destroyed.
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// Gets whether the module was destroyed; it is not used again after that.
        /// </summary>
        bool IsDestroyed { get; }
    }
}
