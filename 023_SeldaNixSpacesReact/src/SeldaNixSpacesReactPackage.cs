using System.Collections.Generic;
using ReactNative.Bridge;
using ReactNative.Modules.Core;
using ReactNative.UIManager;

namespace SeldaNix.Spaces.React
{
    /// <summary>
    /// The React package that hands the Spaces module to the host.
    /// </summary>
    public sealed class SeldaNixSpacesReactPackage : IReactPackage
    {
        /// <summary>
        /// Creates the list of native modules to register with the React instance.
        /// </summary>
        /// <param name="reactContext">The react context.</param>
        /// <returns>The list of native modules.</returns>
        public IReadOnlyList<INativeModule> CreateNativeModules(ReactContext reactContext)
        {
            return new List<INativeModule>
            {
                new SeldaNixSpacesReactModule(reactContext)
            };
        }

        /// <summary>
        /// Creates the list of view managers to register with the React instance.
        /// </summary>
        /// <param name="reactContext">The react context.</param>
        /// <returns>The list of view managers.</returns>
        public IReadOnlyList<IViewManager> CreateViewManagers(ReactContext reactContext)
        {
            return new List<IViewManager>();
        }
    }
}
