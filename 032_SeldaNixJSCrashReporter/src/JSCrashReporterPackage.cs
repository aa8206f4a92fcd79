/*
 * Gives React Native one crash-reporter module bound to this package and no view managers; the
 * host supplies the callback through RegisterErrorHandler.
 */
using ReactNative.Bridge;
using ReactNative.Modules.Core;
using ReactNative.UIManager;
using System;
using System.Collections.Generic;

namespace SeldaNix.JSCrashReporter
{
    public sealed class JSCrashReporterPackage : IReactPackage
    {
        internal Action<Exception> ErrorHandler { get; private set; } = default(Action<Exception>);

        public IReadOnlyList<INativeModule> CreateNativeModules(ReactContext reactContext)
        { 
            return new List<INativeModule> { new JSCrashReporterModule(reactContext, this) };
        }

        public IReadOnlyList<IViewManager> CreateViewManagers(ReactContext reactContext)
        { 
            return new List<IViewManager>();
        }

        public void RegisterErrorHandler(Action<Exception> handler)
        {
            // Replaces any earlier handler; passing null makes report return without doing
            // anything.
            ErrorHandler = handler;
        }
    }
}
