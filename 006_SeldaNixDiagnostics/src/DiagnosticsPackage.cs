/*
 * Registers three native modules with a React Native host: a general logger module and two trace
 * event logger modules. It exposes the created instances through IDiagnosticsPackage. Logger
 * managers can come from the constructor or from the setters before CreateNativeModules runs, and
 * any manager left null makes its module build its own default. CreateNativeModules stores the
 * context, subscribes the package to lifecycle events and builds the modules, and OnDestroy
 * unsubscribes and disposes them. One lock guards the context, manager and module fields, and the
 * setters throw once a context is stored.
 */
namespace SeldaNix.Diagnostics
{
    using System;
    using System.Collections.Generic;

    using ReactNative.Bridge;
    using ReactNative.Modules.Core;
    using ReactNative.UIManager;

    using SeldaNix.Diagnostics.Interfaces;
    using SeldaNix.Diagnostics.Modules;

    /// <summary>
    /// Acts as the package the host asks for modules, as a lifecycle listener so it can tear the
    /// modules down, and as the accessor that hands out the live module instances.
    /// </summary>
    public sealed class DiagnosticsPackage : IReactPackage, ILifecycleEventListener, IDiagnosticsPackage
    {
        /// <summary>
        /// Assignment goes through SetLoggerManager, so a null value, or any assignment after
        /// CreateNativeModules has stored a context, throws.
        /// </summary>
        public ILoggerManager LoggerManager
        {
            get
            {
                return loggerManager;
            }
            set
            {
                SetLoggerManager(value);
            }
        }

        /// <summary>
        /// Same rules as LoggerManager: a null value or a late assignment throws.
        /// </summary>
        public ITraceEventLoggerManager ReduxEventLoggerManager
        {
            get
            {
                return reduxEventLoggerManager;
            }
            set
            {
                SetReduxEventLoggerManager(value);
            }
        }

        /// <summary>
        /// Same rules as LoggerManager: a null value or a late assignment throws.
        /// </summary>
        public ITraceEventLoggerManager ReactBridgeEventLoggerManager
        {
            get
            {
                return reactBridgeEventLoggerManager;
            }
            set
            {
                SetReactBridgeEventLoggerManager(value);
            }
        }

        /// <summary>
        /// Leaves all three managers null, so unless the setters are used first, each module is
        /// built with its context-only constructor and makes its own manager.
        /// </summary>
        public DiagnosticsPackage() { }

        /// <summary>
        /// Every manager is required here; any null argument throws ArgumentNullException before
        /// the package is usable.
        /// </summary>
        public DiagnosticsPackage(ILoggerManager loggerManager, ITraceEventLoggerManager reduxEventLoggerManager, ITraceEventLoggerManager reactBridgeEventLoggerManager)
        {
            this.loggerManager = loggerManager ?? throw new ArgumentNullException(nameof(loggerManager), "Failed to create diagnostics package");
            this.reduxEventLoggerManager = reduxEventLoggerManager ?? throw new ArgumentNullException(nameof(reduxEventLoggerManager), "Failed to create diagnostics package");
            this.reactBridgeEventLoggerManager = reactBridgeEventLoggerManager ?? throw new ArgumentNullException(nameof(reactBridgeEventLoggerManager), "Failed to create diagnostics package");
        }

        /// <summary>
        /// Runs as the lifecycle callback registered in CreateNativeModules; nulling the module
        /// fields makes LoggerModule and the other accessors return null afterwards, and nulling
        /// reactContext lets the setters succeed again.
        /// </summary>
        public void OnDestroy()
        {
            lock (objectLocker)
            {
                reactContext?.RemoveLifecycleEventListener(this);
                reactContext = null;

                loggerManagerModule?.Dispose();
                loggerManagerModule = null;

                reduxEventLoggerModule?.Dispose();
                reduxEventLoggerModule = null;

                reactBridgeEventLoggerModule?.Dispose();
                reactBridgeEventLoggerModule = null;
            }
        }

        /// <summary>
        /// Resume and suspend need no handling at package level; only destroy releases anything.
        /// </summary>
        public void OnResume() { }

        public void OnSuspend() { }

        /// <summary>
        /// A null context is tolerated: listener registration is skipped but the modules are still
        /// built with a null context.
        /// </summary>
        public IReadOnlyList<INativeModule> CreateNativeModules(ReactContext context)
        {
            lock (objectLocker)
            {
                reactContext = context;
                reactContext?.AddLifecycleEventListener(this);

                // The context must be stored before these calls because each Create method passes
                // reactContext to the module constructor.
                loggerManagerModule = CreateLoggerManagerModule();
                reduxEventLoggerModule = CreateReduxRecorderModule();
                reactBridgeEventLoggerModule = CreateReactBridgeEventLoggerModule();

                // The same instances are kept in fields, so the accessors return exactly the
                // modules the bridge registered.
                return new List<INativeModule>()
                {
                    loggerManagerModule,
                    reduxEventLoggerModule,
                    reactBridgeEventLoggerModule
                };
            }
        }

        /// <summary>
        /// The package supplies no views, only native modules.
        /// </summary>
        public IReadOnlyList<IViewManager> CreateViewManagers(ReactContext context)
        {
            return new List<IViewManager>();
        }

        /// <summary>
        /// Null before CreateNativeModules runs and after OnDestroy.
        /// </summary>
        public ILoggerManagerModule LoggerModule
        {
            get
            {
                return loggerManagerModule;
            }
        }

        public IReduxEventLoggerModule ReduxEventLoggerModule
        {
            get
            {
                return reduxEventLoggerModule;
            }
        }

        public IReactBridgeEventLoggerModule ReactBridgeEventLoggerModule
        {
            get
            {
                return reactBridgeEventLoggerModule;
            }
        }

        /// <summary>
        /// Once a context is stored the module has already been built with the old manager, so a
        /// later swap would not reach it and is refused; a null context passed to
        /// CreateNativeModules leaves reactContext null, so this check does not trip.
        /// </summary>
        private void SetLoggerManager(ILoggerManager dependency)
        {
            if (dependency == null)
            {
                throw new ArgumentNullException(nameof(dependency), "Failed to set logger manager dependency");
            }

            if (reactContext != null)
            {
                throw new InvalidOperationException("Dependency cannot be set once the react context is initialized");
            }

            lock (objectLocker)
            {
                loggerManager = dependency;
            }
        }

        /// <summary>
        /// Same guard order as SetLoggerManager: null check first, then the context check.
        /// </summary>
        private void SetReduxEventLoggerManager(ITraceEventLoggerManager dependency)
        {
            if (dependency == null)
            {
                throw new ArgumentNullException(nameof(dependency), "Failed to set redux event logger manager dependency");
            }

            if (reactContext != null)
            {
                throw new InvalidOperationException("Dependency cannot be set once the react context is initialized");
            }

            lock (objectLocker)
            {
                reduxEventLoggerManager = dependency;
            }
        }

        /// <summary>
        /// Same guard order as SetLoggerManager: null check first, then the context check.
        /// </summary>
        private void SetReactBridgeEventLoggerManager(ITraceEventLoggerManager dependency)
        {
            if (dependency == null)
            {
                throw new ArgumentNullException(nameof(dependency), "Failed to set react bridge event logger manager dependency");
            }

            if (reactContext != null)
            {
                throw new InvalidOperationException("Dependency cannot be set once the react context is initialized");
            }

            lock (objectLocker)
            {
                reactBridgeEventLoggerManager = dependency;
            }
        }

        /// <summary>
        /// With no manager the context-only constructor is chosen, which creates a LoggerManager
        /// that the module then owns and disposes on destroy; a supplied manager is not disposed by
        /// the module.
        /// </summary>
        private LoggerManagerModule CreateLoggerManagerModule()
        {
            lock (objectLocker)
            {
                return loggerManager == null
                    ? new LoggerManagerModule(reactContext)
                    : new LoggerManagerModule(reactContext, loggerManager);
            }
        }

        /// <summary>
        /// With no manager the context-only constructor makes a new TraceEventLoggerManager for the
        /// module.
        /// </summary>
        private ReduxEventLoggerModule CreateReduxRecorderModule()
        {
            lock (objectLocker)
            {
                return reduxEventLoggerManager == null 
                    ? new ReduxEventLoggerModule(reactContext) 
                    : new ReduxEventLoggerModule(reactContext, reduxEventLoggerManager);
            }
        }

        /// <summary>
        /// With no manager the context-only constructor makes a new TraceEventLoggerManager for the
        /// module.
        /// </summary>
        private ReactBridgeEventLoggerModule CreateReactBridgeEventLoggerModule()
        {
            lock (objectLocker)
            {
                return reactBridgeEventLoggerManager == null 
                    ? new ReactBridgeEventLoggerModule(reactContext) 
                    : new ReactBridgeEventLoggerModule(reactContext, reactBridgeEventLoggerManager);
            }
        }

        private readonly object objectLocker = new object();
        /// <summary>
        /// Besides holding the context, a non-null value is what the setters treat as "modules
        /// already created".
        /// </summary>
        private ReactContext reactContext;
        private ILoggerManager loggerManager;
        private ITraceEventLoggerManager reduxEventLoggerManager;
        private ITraceEventLoggerManager reactBridgeEventLoggerManager;
        private LoggerManagerModule loggerManagerModule;
        private ReduxEventLoggerModule reduxEventLoggerModule;
        private ReactBridgeEventLoggerModule reactBridgeEventLoggerModule;
    }
}
