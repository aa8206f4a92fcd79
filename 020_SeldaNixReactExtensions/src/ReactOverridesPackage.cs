using ReactNative.Bridge;
using ReactNative.Modules.Core;
using ReactNative.Modules.Network;
using ReactNative.UIManager;
using System.Collections.Generic;
using SeldaNix.Logging.Interfaces;
using SeldaNix.ReactExtensions.OverriddenModules;

namespace SeldaNix.ReactExtensions
{
    /// <summary>
    /// Provides a mechanism to supply partial overrides to React.NET native modules.
    /// </summary>
    public class ReactOverridesPackage : IReactPackage
    {
        private readonly ILoggerFacade loggerFacade;

        public ReactOverridesPackage(ILoggerFacade loggerFacade)
        {
            this.loggerFacade = loggerFacade;
        }

        /// <see cref="IReactPackage.CreateNativeModules" />
        public IReadOnlyList<INativeModule> CreateNativeModules(ReactContext reactContext)
        {
            // These modules are built here with the shared logger; which registered module wins
            // when a name is also supplied elsewhere is left to the host.
            var nativeModules = new List<INativeModule>
            {
                new WebSocketModule(reactContext, loggerFacade),
                new NetworkingModule(new HttpLifetimeClient(loggerFacade), reactContext)
            };

            // Return the final list of native modules.
            return nativeModules;
        }

        /// <see cref="IReactPackage.CreateViewManagers" />
        public IReadOnlyList<IViewManager> CreateViewManagers(ReactContext reactContext)
        {
            // To date we don't have any overrides which alter existing GUI modules.
            var viewManagers = new List<IViewManager>(0);

            // Return the final list of view managers (empty).
            return viewManagers;
        }
    }
}
