/*
 * Registers the updater with the React Native bridge as one native module, UpdateManagerModule,
 * built from the configuration passed in, and contributes no view managers.
 */
using System;
using System.Collections.Generic;

using ReactNative.Bridge;
using ReactNative.Modules.Core;
using ReactNative.UIManager;

using SeldaNix.Updater.DTOs;

namespace SeldaNix.Updater.React {
    /// <summary>
    /// Update package.
    /// </summary>
    public sealed class NativeUpdatePackage : IReactPackage {
        private readonly UpdateConfiguration configuration;

        public NativeUpdatePackage(UpdateConfiguration configuration) {
            // Rejects a null configuration at construction, so every module created below receives
            // a non-null one.
            this.configuration = configuration ?? throw new ArgumentNullException(nameof(configuration), "The UpdateConfiguration argument is required!");
        }

        /// <summary>
        /// Creates native modules.
        /// </summary>
        /// <param name="reactContext">React context.</param>
        /// <returns>Native modules.</returns>
        public IReadOnlyList<INativeModule> CreateNativeModules(ReactContext reactContext) {
            // Each call builds a new module instance that shares this package's configuration
            // object.
            return new List<INativeModule>()
            {
                new UpdateManagerModule(reactContext, configuration)
            };
        }

        /// <summary>
        /// Creates view managers.
        /// </summary>
        /// <param name="reactContext">React context.</param>
        /// <returns>View managers modules.</returns>
        public IReadOnlyList<IViewManager> CreateViewManagers(ReactContext reactContext) {
            // Empty list: this package contributes no views.
            return new List<IViewManager>(0);
        }
    }
}
