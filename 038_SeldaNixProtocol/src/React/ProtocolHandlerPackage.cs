namespace SeldaNix.Protocol.React
{
    using System;
    using System.Collections.Generic;
    using SeldaNix.Logging;
    using SeldaNix.Logging.Interfaces;
    using SeldaNix.Protocol.Interfaces;
    using ReactNative.Bridge;
    using ReactNative.Modules.Core;
    using ReactNative.UIManager;

    /// <summary>
    /// Protocol handler react package
    /// </summary>
    public sealed class ProtocolHandlerPackage : IReactPackage, ILifecycleEventListener, IProtocolHandlerPackage, IDisposable
    {
        #region Props

        /// <summary>
        /// Gets or sets the protocol manager dependency
        /// </summary>
        public IProtocolHandlerManager ProtocolHandlerManager
        {
            // The setter is allowed only before CreateNativeModules sets Context.
            get { return protocolHandlerManager; }
            set { SetProtocolHandlerManager(value); }
        }

        /// <summary>
        /// Gets the react context.
        /// </summary>
        /// <value>The react context.</value>
        private ReactContext Context { get; set; }

        #endregion

        #region Setter(s)

        /// <summary>
        /// Sets the protocol manager.
        /// </summary>
        /// <param name="dependency">The dependency.</param>
        private void SetProtocolHandlerManager(IProtocolHandlerManager dependency)
        {
            if (dependency == null)
            {
                throw new ArgumentNullException(nameof(dependency), "Failed to set the IProtocolHandlerManager dependency");
            }
            // Once Context is set, the module has already been built with the earlier manager, so
            // a new one would never reach it.
            if (Context != null)
            {
                throw new InvalidOperationException("Dependency cannot be set once the react context is initialized");
            }
            lock (objectLocker)
            {
                protocolHandlerManager = dependency;
            }
        }

        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Initializes protocol handler package
        /// </summary>
        public ProtocolHandlerPackage() { }

        /// <summary>
        /// Initializes protocol handler package
        /// </summary>
        /// <param name="protocolHandlerManager">Instance of protocol handler manager.</param>
        public ProtocolHandlerPackage(IProtocolHandlerManager protocolHandlerManager)
        {
            // Every module this package creates receives this same manager.
            this.protocolHandlerManager = protocolHandlerManager ??
                throw new ArgumentNullException(nameof(protocolHandlerManager), "The IProtocolHandlerManager argument is required!");
        }

        /// <summary>
        /// Cleans up resources used by protocol handler package
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Dispose is idempotent: repeated calls and the finalizer after Dispose do nothing.
            if (isDisposed)
            {
                return;
            }
            try
            {
                // On the finalizer path the React context and the module may already be finalized,
                // so DestroyPackage is not called.
                if (!disposing)
                {
                    return;
                }
                DestroyPackage();
            }
            finally
            {
                // The package is marked disposed even if DestroyPackage throws, so teardown is not
                // retried.
                isDisposed = true;
            }
        }

        /// <summary>
        /// Finalizes the protocol handler package
        /// </summary>
        ~ProtocolHandlerPackage()
        {
            Dispose(false);
        }

        /// <summary>
        /// <see cref="IDisposable.Dispose"/>
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The managed teardown has already run, so the finalizer is not needed.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region ILifecycleEventListener implementation

        /// <summary>
        /// React context teardown destroys the package directly. A later Dispose is harmless
        /// because DestroyPackage tolerates a null context and a null module.
        /// </summary>
        public void OnDestroy()
        {
            logger.Trace("Destroying package...");
            DestroyPackage();
        }

        /// <summary>
        /// Resume and suspend are handled by the module itself.
        /// </summary>
        public void OnResume() { }
        public void OnSuspend() { }

        #endregion

        #region IReactPackage implementation

        /// <summary>
        /// Invoked by react-native framework to create protocol module
        /// </summary>
        /// <param name="reactContext">Reference react context</param>
        public IReadOnlyList<INativeModule> CreateNativeModules(ReactContext reactContext)
        {
            logger.Trace("Creating native modules...");
            lock (objectLocker)
            {
                // The context must be stored before the module is created, because
                // CreateNativeModules throws while Context is null.
                SubscribeReactContext(reactContext);
                return CreateNativeModules();
            }
        }

        /// <summary>
        /// Invoked by react-native framework to create compositing views
        /// </summary>
        /// <param name="reactContext">Reference react context</param>
        /// <remarks>Not supported at the moment</remarks>
        public IReadOnlyList<IViewManager> CreateViewManagers(ReactContext reactContext)
        {
            // This package supplies no view managers.
            return new List<IViewManager>(0);
        }

        #endregion

        #region Helper(s)

        /// <summary>
        /// Subscribes react context events
        /// </summary>
        /// <param name="reactContext">Reference react context</param>
        private void SubscribeReactContext(ReactContext reactContext)
        {
            lock (objectLocker)
            {
                Context = reactContext ??
                    throw new ArgumentNullException(nameof(reactContext), "Failed to initialize react context");
                Context.AddLifecycleEventListener(this);
            }
        }

        /// <summary>
        /// Unsubscribe react context events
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
        /// Creates native modules
        /// </summary>
        private IReadOnlyList<INativeModule> CreateNativeModules()
        {
            if (Context == null)
            {
                throw new InvalidOperationException("Failed to create native modules - React context is null");
            }

            protocolHandlerModule = CreateProtocolHandlerModule();
            return new List<INativeModule> { protocolHandlerModule };
        }

        /// <summary>
        /// Cleans up native module instances.
        /// </summary>
        private void DestroyNativeModules()
        {
            lock (objectLocker)
            {
                // After this, the ProtocolHandlerModule property returns null.
                protocolHandlerModule?.Dispose();
                protocolHandlerModule = null;
            }
        }

        /// <summary>
        /// Cleans up references used by package instance.
        /// </summary>
        private void DestroyPackage()
        {
            lock (objectLocker)
            {
                // Detaching from the context first keeps lifecycle callbacks from reaching the
                // package while the module is being torn down.
                UnsubscribeReactContext();
                DestroyNativeModules();
                Context = null;
            }
        }

        /// <summary>
        /// Creates one instance of the protocol handler.
        /// </summary>
        private ProtocolHandlerModule CreateProtocolHandlerModule()
        {
            lock (objectLocker)
            {
                // With no injected manager, the module creates its own manager and owns it.
                return protocolHandlerManager != null ?
                    new ProtocolHandlerModule(Context, protocolHandlerManager) :
                    new ProtocolHandlerModule(Context);
            }
        }

        #endregion

        /// <summary>
        /// Null before CreateNativeModules runs and after the package is destroyed.
        /// </summary>
        public IProtocolHandlerModule ProtocolHandlerModule => protocolHandlerModule;

        /// <summary>
        /// Singletons
        /// </summary>
        private ProtocolHandlerModule protocolHandlerModule;
        /// <summary>
        /// Set once and never cleared, even if teardown fails.
        /// </summary>
        private bool isDisposed;

        private IProtocolHandlerManager protocolHandlerManager;

        private readonly object objectLocker = new object();
        private readonly ILogger logger = new LazyLogger<ProtocolHandlerPackage>();
    }
}
