using System;
using System.Collections.Generic;

using SeldaNix.ReactExtensions.Abstract;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.OutlookIntegrator.Interfaces;

using ReactNative.Bridge;
using ILogger = SeldaNix.Logging.Interfaces.ILogger;

namespace SeldaNix.OutlookIntegrator.React
{
    /// <summary>
    /// Builds the single OutlookIntegratorModule and passes it the injected manager, if one was
    /// given.
    /// </summary>
    public sealed class OutlookIntegratorPackage : ReactNativePackageEx,
        IOutlookIntegratorPackage
    {
        private readonly object objectLocker = new object();
        private readonly ILogger logger = new LazyLogger<OutlookIntegratorPackage>();

        private IOutlookManager outlookManager;
        private OutlookIntegratorModule outlookIntegratorModule;

        /// <summary>
        /// Constructs the native package
        /// </summary>
        public OutlookIntegratorPackage()
        {
        }

        /// <summary>
        /// Constructs the native package
        /// </summary>
        public OutlookIntegratorPackage(IOutlookManager outlookManager)
        {
            this.outlookManager = outlookManager ??
                throw new ArgumentNullException(nameof(outlookManager), "The IOutlookManager argument is required!");
        }

        /// <summary>
        /// Gets the dependency interface if any, otherwise null.
        /// </summary>
        public IOutlookManager OutlookManager
        {
            get => outlookManager;
            set => SetOutlookManager(value);
        }

        /// <summary>
        /// The native module (if created by CreateNativeModules(...).
        /// This property will be null if CreateNativeModules has not been called before
        /// </summary>
        public IOutlookIntegratorModule OutlookModule => outlookIntegratorModule;

        /// <summary>
        /// Creates the native module(s).
        /// </summary>
        protected override IReadOnlyList<INativeModule> CreateNativeModules()
        {
            logger.Trace($"Creating native modules...");
            lock (objectLocker)
            {
                // Kept under the lock so OutlookModule exposes the same instance that was handed
                // to React.
                outlookIntegratorModule = CreateOutlookIntegratorModule();
                return new List<INativeModule>() { outlookIntegratorModule };
            }
        }

        /// <summary>
        /// Destroys the native module(s).
        /// </summary>
        protected override void DestroyNativeModules()
        {
            logger.Trace($"Destroying native modules...");
            lock (objectLocker)
            {
                DestroyOutlookIntegratorModule();
            }
        }

        /// <summary>
        /// Sets the dependency.
        /// </summary>
        /// <param name="dependency">The outlook manager.</param>
        /// <exception cref="ArgumentNullException">If the dependency is null.</exception>
        /// <exception cref="InvalidOperationException">If the dependency cannot be set.</exception>
        private void SetOutlookManager(IOutlookManager dependency)
        {
            if (dependency == null) throw new ArgumentNullException(
                nameof(dependency), "Failed to set the IOutlookManager dependency");

            // Once the React context exists the module may already hold the old manager, so a
            // later change would have no effect.
            if (Context != null) throw new InvalidOperationException(
                "Dependency cannot be set once the react context is initialized");

            lock (objectLocker)
            {
                outlookManager = dependency;
            }
        }

        /// <summary>
        /// Creates the outlook integrator module instance.
        /// </summary>
        private OutlookIntegratorModule CreateOutlookIntegratorModule()
        {
            // With no injected manager, the module creates and owns its own; otherwise the shared
            // one is passed in and not disposed by the module.
            return outlookManager == null
                ? new OutlookIntegratorModule(Context)
                : new OutlookIntegratorModule(Context, outlookManager);
        }

        /// <summary>
        /// Destroys the outlook integrator module instance.
        /// </summary>
        private void DestroyOutlookIntegratorModule()
        {
            outlookIntegratorModule?.Dispose();
            // Cleared so OutlookModule returns null after destruction instead of a disposed
            // module.
            outlookIntegratorModule = null;
        }
    }
}
