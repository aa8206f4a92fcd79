using System;
using System.Collections.Generic;
using SeldaNix.Updater.DTOs;
using ReactNative.Bridge;
using ReactNative.Modules.Core;
using ReactNative.UIManager;

namespace SeldaNix.Updater.React
{
    /// <summary>
    /// Describes a React registration for <see cref="UpdateManagerModule"/>
    /// </summary>
    public sealed class NativeUpdatePackage : IReactPackage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configuration">The configure</param>
        public NativeUpdatePackage(UpdateConfiguration configuration)
        {
            // A null configuration is rejected here so the failure shows at registration rather
            // than later, when the module builds its update manager from it.
            this.configuration = configuration ?? throw new ArgumentNullException(nameof(configuration), "The UpdateConfiguration argument is required!");
        }

        /// <summary>
        /// Create the native module
        /// </summary>
        /// <param name="reactContext">The React context</param>
        /// <returns><see cref="List{INativeModule}"/></returns>
        public IReadOnlyList<INativeModule> CreateNativeModules(ReactContext reactContext)
        {
            // Exactly one native module is registered, and it is handed the same configuration
            // that this package holds.
            var modules = new List<INativeModule>
                          {
                              new UpdateManagerModule(reactContext, configuration)
                          };

            return modules;
        }

        /// <summary>
        /// Create view managers
        /// </summary>
        /// <param name="reactContext">The React context</param>
        public IReadOnlyList<IViewManager> CreateViewManagers(ReactContext reactContext)
        {
            // This package adds no native views, so it returns an empty list of view managers.
            return new List<IViewManager>(0);
        }

        #region Private instance members

        private readonly UpdateConfiguration configuration;

        #endregion
    }
}
