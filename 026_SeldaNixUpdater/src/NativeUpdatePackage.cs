namespace SeldaNix.Updater
{
    using System;
    using System.Collections.Generic;
    using ReactNative.Modules.Core;
    using ReactNative.Bridge;
    using ReactNative.UIManager;

    /// <summary>
    /// Creates modules for native operations.
    /// </summary>
    public sealed class NativeUpdatePackage : IReactPackage
    {
        /// <summary>
        /// Creates native root view manager.
        /// </summary>
        /// <param name="reactContext">React application context.</param>
        /// <returns>Single elemented list of <see cref="UpdateManagerModule"/>.</returns>
        public IReadOnlyList<INativeModule> CreateNativeModules(ReactContext reactContext)
        {
            // The package exposes exactly one native module, a new instance per context,
            // registered under the name UpdaterManager.
            return new List<INativeModule>() {
                new UpdateManagerModule(reactContext)
            };
        }

        /// <summary>
        /// Creates view managers.
        /// </summary>
        /// <param name="reactContext">React application context.</param>
        /// <returns>Empty list.</returns>
        public IReadOnlyList<IViewManager> CreateViewManagers(ReactContext reactContext)
        {
            // Capacity zero: this package contributes no views, only the update module.
            return new List<IViewManager>(0);
        }
    }
}
