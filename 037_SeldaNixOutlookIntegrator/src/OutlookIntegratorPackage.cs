/*
 * Registers one native module with a React Native host and exposes it to other code through
 * OutlookModule. CreateNativeModules builds the module around the supplied context and stores
 * both, while OnDestroy clears them, so OutlookModule is null before creation and after destroy.
 * No view managers are supplied.
 */
using SeldaNix.OutlookIntegrator.Interfaces;
using SeldaNix.OutlookIntegrator.Modules;
using ReactNative.Bridge;
using ReactNative.Modules.Core;
using ReactNative.UIManager;
using System.Collections.Generic;

namespace SeldaNix.OutlookIntegrator
{
    public sealed class OutlookIntegratorPackage :
        IReactPackage,
        ILifecycleEventListener,
        IOutlookIntegratorPackage
    {
        private ReactContext reactContext;
        private OutlookIntegratorModule outlookIntegratorModule;
        private readonly object locker = new object();

        public OutlookIntegratorPackage()
        {
        }

        /// <summary>
        /// Both fields are cleared under the same lock that CreateNativeModules takes, so the two
        /// updates never interleave.
        /// </summary>
        public void OnDestroy()
        {
            lock (locker)
            {
                reactContext = null;
                outlookIntegratorModule = null;
            }
        }

        public void OnResume()
        {
        }

        public void OnSuspend()
        {
        }

        /// <summary>
        /// Each call replaces the stored context and module, so OutlookModule reflects only the
        /// latest call.
        /// </summary>
        public IReadOnlyList<INativeModule> CreateNativeModules(ReactContext context)
        {
            lock (locker)
            {
                reactContext = context;
                outlookIntegratorModule = new OutlookIntegratorModule(reactContext);
                return new List<INativeModule>
                {
                    outlookIntegratorModule
                };
            }
        }

        public IReadOnlyList<IViewManager> CreateViewManagers(ReactContext context)
        {
            return new List<IViewManager>(0);
        }

        public IOutlookIntegratorModule OutlookModule => outlookIntegratorModule;
    }
}
