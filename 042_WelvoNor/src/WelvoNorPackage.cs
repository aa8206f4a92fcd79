using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient;
using ReactNative.Bridge;
using ReactNative.Modules.Core;
using ReactNative.UIManager;
using WelvoNor.DTOs;
using WelvoNor.Interfaces;
using WelvoNor.Modules;
using WelvoNor.Views;
using System;
using System.Collections.Generic;

namespace WelvoNor
{
    /// <summary>
    /// React Native package for the media client
    /// </summary>
    public class WelvoNorPackage : IReactPackage, ILifecycleEventListener, IWelvoNorPackage, IDisposable
    {
        private ReactContext reactContext;
        private readonly ILoggerFacade loggerFacade;
        private readonly MediaLibraryConfiguration mediaLibraryConfiguration;
        private WelvoNorModule mediaControllerModule;
        private SeldaNixVideoManager seldaNixVideoManager;
        private CollaborationVideoManager collaborationVideoManager;
        private bool disposed;
        private readonly object objectLocker = new object();

        /// <summary>
        /// Creates instance of the package
        /// </summary>
        public WelvoNorPackage() { }

        /// <summary>
        /// Creates instance of the package
        /// </summary>
        public WelvoNorPackage(MediaLibraryConfiguration mediaLibraryConfiguration)
            : this(mediaLibraryConfiguration, null) { }

        /// <summary>
        /// Creates instance of the package
        /// </summary>
        public WelvoNorPackage(ILoggerFacade loggerFacade)
            : this(null, loggerFacade) { }

        /// <summary>
        /// Creates instance of the package
        /// </summary>
        public WelvoNorPackage(MediaLibraryConfiguration mediaLibraryConfiguration , ILoggerFacade loggerFacade)
        {
            this.mediaLibraryConfiguration = mediaLibraryConfiguration;
            this.loggerFacade = loggerFacade;
        }

        /// <summary>
        /// Only the native module is disposed. The view managers are just dropped, because they
        /// hold nothing released here.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed) return;
            try
            {
                // On the finalizer path other managed objects may already have been collected, so
                // nothing is touched. The instance is still marked as disposed.
                if (!disposing) return;
                if (mediaControllerModule != null)
                {
                    mediaControllerModule.Dispose();
                    mediaControllerModule = null;
                }
                seldaNixVideoManager = null;
                collaborationVideoManager = null;
            }
            finally
            {
                // Set in finally so that a throwing module dispose cannot cause a second dispose
                // attempt.
                disposed = true;
            }
        }

        /// <summary>
        /// Finalizes the instance of this package.
        /// </summary>
        ~WelvoNorPackage() { Dispose(false); }

        /// <summary>
        /// Called by the framework to dispose the instance of this package.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases references when the host is destroyed
        /// </summary>
        public void OnDestroy()
        {
            // Shares the lock with CreateNativeModules so a host teardown cannot interleave with
            // building a new module.
            lock (objectLocker)
            {
                reactContext?.RemoveLifecycleEventListener(this);
                reactContext = null;
                // The module reference is cleared here without being disposed, so a later Dispose
                // call will skip it.
                mediaControllerModule = null;
                seldaNixVideoManager = null;
                collaborationVideoManager = null;
            }
        }

        /// <summary>
        /// Called when the host resumes
        /// </summary>
        public void OnResume() { }

        /// <summary>
        /// Called when the host suspends
        /// </summary>
        public void OnSuspend() { }

        /// <summary>
        /// Creates native modules instance
        /// </summary>
        public IReadOnlyList<INativeModule> CreateNativeModules(ReactContext context)
        {
            lock (objectLocker)
            {
                reactContext = context;
                // Registering the listener lets OnDestroy run and drop the references tied to this
                // context.
                reactContext?.AddLifecycleEventListener(this);
                // Each call replaces the previous module, and the MediaControllerModule property
                // then returns the new instance.
                mediaControllerModule = new WelvoNorModule(reactContext, mediaLibraryConfiguration, loggerFacade);

                return new List<INativeModule>{ mediaControllerModule };
            }
        }

        /// <summary>
        /// Creates javascript module config
        /// </summary>
        public IReadOnlyList<Type> CreateJavaScriptModulesConfig()
        {
            // The plug-in defines no script-side modules. It only talks to script through device
            // events.
            return new List<Type>(0);
        }

        /// <summary>
        /// Creates view manager that creates and displays native components
        /// </summary>
        public IReadOnlyList<IViewManager> CreateViewManagers(ReactContext context)
        {
            // Unlike the module setup, these managers are created without the lock.
            seldaNixVideoManager = new SeldaNixVideoManager(context);
            collaborationVideoManager = new CollaborationVideoManager(context);

            return new List<IViewManager> { seldaNixVideoManager , collaborationVideoManager };
        }

        /// <summary>
        /// Returns media controller instance
        /// </summary>
        public IWelvoNorModule MediaControllerModule
        {
            // Returns null before CreateNativeModules has run and after OnDestroy or Dispose.
            get { return mediaControllerModule; }
        }
    }
}
