using SeldaNix.Logging.Interfaces;
using SeldaNix.ProtocolHandler.Interfaces;
using SeldaNix.ProtocolHandler.Managers;
using ReactNative.Bridge;
using ReactNative.Modules.Core;
using ReactNative.UIManager;
using System;
using System.Collections.Generic;
using SeldaNix.Logging;

namespace SeldaNix.ProtocolHandler.React
{
    /// <summary>
    /// Package implementation that exposes a ProtocolHandlerModule instance.
    /// </summary>
    public sealed class ProtocolHandlerPackage : IReactPackage, ILifecycleEventListener, IDisposable, IProtocolHandlerPackage
    {
        // use this object to acquire locks...
        private readonly object objectLocker = new object();

        // ILogger implementation...
        private readonly ILogger logger = new LazyLogger<ProtocolHandlerPackage>();

        /// <summary>Holds the react-native context.</summary>
        private ReactContext Context { get; set; } = null;

        /// <summary>The IProtocolHandlerManager instance.</summary>
        private IProtocolHandlerManager protocolHandlerManager = null;

        /// <summary>The ProtocolHandlerModule module instance.</summary>
        private ProtocolHandlerModule protocolHandlerModule = null;

        /// <summary>Holds the dispose status.</summary>
        private bool isDisposed = false;

        /// <summary>Initialize with default dependency.</summary>
        public ProtocolHandlerPackage()
        {
            // do nothing - we will use the default...
        }

        /// <summary>Initialize a new instance of ProtocolHandlerPackage.</summary>
        /// <param name="protocolHandlerManager">IProtocolHandlerManager</param>
        public ProtocolHandlerPackage(IProtocolHandlerManager protocolHandlerManager)
        {
            // This manager is handed to every module the package creates. The modules treat it as
            // injected and never reset it themselves.
            this.protocolHandlerManager=(protocolHandlerManager ?? throw new ArgumentNullException("protocolHandlerManager", "The IProtocolHandlerManager argument is required!"));
        }

        /// <summary>Dispose the object.</summary>
        /// <param name="disposing">To release managed and unmanaged resources.</param>
        private void Dispose(bool disposing)
        {
            // Dispose runs once. isDisposed is set in finally, so a DestroyPackage that throws is
            // still marked disposed and is not retried.
            if (isDisposed)
            {
                return;
            }

            try
            {
                if(disposing)
                {
                    DestroyPackage();
                }
            }
            finally
            {
                isDisposed = true;
            }

        }

        /// <summary>Finalizer implementation.</summary>
        ~ProtocolHandlerPackage()
        {
            // The finalizer passes false, so DestroyPackage never runs on the finalizer thread,
            // where Context and the module may already be finalized.
            Dispose(false);
        }

        #region IDispose
        /// <summary>Dispose the object.</summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion // IDispose

        #region ILifecycleEventListener
        /// <summary>
        /// Package specific destroy callback override.
        /// </summary>
        public void OnDestroy()
        {
            // This teardown does not set isDisposed, so a later Dispose calls DestroyPackage
            // again. That works because every step there tolerates null fields.
            logger.Trace("Destroying package...");
            DestroyPackage();
        }

        /// <summary>
        /// Does nothing. See ILifecycleEventListener interface.
        /// </summary>
        public void OnResume() {}

        /// <summary>
        /// Does nothing. See ILifecycleEventListener interface.
        /// </summary>
        public void OnSuspend() { }

        #endregion // ILifecycleEventListener

        #region IReactPackage
        /// <summary>
        /// Creates a list with ProtocolHandlerPackage native module.
        /// </summary>
        /// <param name="reactContext">The react native context.</param>
        /// <returns>The list with native modules.</returns>
        public IReadOnlyList<INativeModule> CreateNativeModules(ReactContext reactContext)
        {
            logger.Trace("Creating native modules...");
            lock (objectLocker)
            {
                // The context has to be stored first, because the module factory throws when
                // Context is null.
                SubscribeReactContext(reactContext);
                return CreateNativeModules();
            }
        }

        /// <summary>
        /// SELDADOR use the default - we don't exposes any IViewManager.
        /// </summary>
        /// <param name="reactContext">The react native context.</param>
        /// <returns>An empty list.</returns>
        public IReadOnlyList<IViewManager> CreateViewManagers(ReactContext reactContext)
        {
            // A fresh empty list is returned on every call; this package adds no views.
            return new List<IViewManager>(0);
        }
        #endregion // IReactPackage

        #region IProtocolHandlerPackage
        /// <summary>
        /// Returns the ProtocolHandlerModule instance. 
        /// </summary>
        public IProtocolHandlerModule ProtocolHandlerModule
        {
            get
            {
                return this.protocolHandlerModule;
            }
        }

        /// <summary>
        /// Gets or sets the IProtocolHandlerManager wrapper instance.
        /// </summary>
        public IProtocolHandlerManager SeldadorProtocolManager{get{return protocolHandlerManager;} set{SetSeldadorProtocolManager(value);}}

        /// <summary>
        /// Set a IProtocolHandlerManager dependency.
        /// </summary>
        /// <param name="dependency">IProtocolHandlerManager instance</param>
        private void SetSeldadorProtocolManager(IProtocolHandlerManager dependency)
        {
            if (dependency == null)
            {
                throw new ArgumentNullException("dependency", "Failed to set the IProtocolHandlerManager dependency");
            }

            // Once Context is set, a module may already hold the old manager, so a swap is only
            // allowed before CreateNativeModules runs.
            if (Context != null)
            {
                throw new InvalidOperationException("Dependency cannot be set once the react context is initialized");
            }

            lock (objectLocker)
            {
                protocolHandlerManager = dependency;
            }
        }
        #endregion // IProtocolHandlerPackage

        /// <summary>
        /// Initializes the ReactContext instance.
        /// </summary>
        /// <param name="reactContext">The react native context.</param>
        private void SubscribeReactContext(ReactContext reactContext)
        {
            lock (objectLocker)
            {
                // A null context throws before any listener is registered, so a failed call leaves
                // no subscription behind.
                Context = (reactContext) ?? throw new ArgumentNullException("reactContext", "Failed to initialize react context");
                Context.AddLifecycleEventListener(this);
            }
        }

        /// <summary>
        /// Unregister from receiving lifecycle events and release context reference.
        /// </summary>
        private void UnsubscribeReactContext()
        {
            lock (objectLocker)
            {
                Context?.RemoveLifecycleEventListener(this);
                Context = null;
            }
        }

        /// <summary>
        /// Creates a instance of ProtocolHandlerModule and exposes it as a native module.
        /// </summary>
        /// <returns>List of native modules.</returns>
        private IReadOnlyList<INativeModule> CreateNativeModules()
        {
            if (Context == null)
            {
                throw new InvalidOperationException("Failed to create native modules - React context is null");
            }

            // Every call builds a new module and overwrites the stored reference.
            // ProtocolHandlerModule then returns the latest one.
            this.protocolHandlerModule = CreateProtocolHandlerModule();

            var modules = new List<INativeModule>
            {
                this.protocolHandlerModule
            };

            return modules;
        }

        /// <summary>
        /// Destroys all exposed native modules.
        /// </summary>
        private void DestroyNativeModules()
        {
            lock (objectLocker)
            {
                protocolHandlerModule?.Dispose();
                protocolHandlerModule = null;
            }
        }

        /// <summary>
        /// Destroys the package.
        /// </summary>
        private void DestroyPackage()
        {
            lock (objectLocker)
            {
                // Unsubscribing first stops lifecycle callbacks from reaching the package while
                // its module is being disposed.
                UnsubscribeReactContext();
                DestroyNativeModules();
                Context = null;
            }
        }

        private ProtocolHandlerModule CreateProtocolHandlerModule()
        {
            lock (objectLocker)
            {
                // With no injected manager, the module builds its own and owns it.
                return (protocolHandlerManager!=null) ? new ProtocolHandlerModule(Context, protocolHandlerManager) : new ProtocolHandlerModule(Context);
            }
        }
    }
}
