/*
 * Builds the send-report native module for the React bridge and keeps the created instance so the
 * host can reach it through a property. Module creation and OnDestroy take the same lock, so the
 * stored module and context are set and cleared together. After OnDestroy, the property returns
 * null until the bridge asks for modules again. The package contributes no view managers, and its
 * resume and suspend callbacks do nothing.
 */
using System;
using System.Collections.Generic;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.SendReportHandler.DTOs;
using SeldaNix.SendReportHandler.Interfaces;
using SeldaNix.SendReportHandler.Managers;
using SeldaNix.SendReportHandler.React;
using ReactNative.Bridge;
using ReactNative.Modules.Core;
using ReactNative.UIManager;

namespace SeldaNix.SendReportHandler
{
    /// <summary>
    ///     The <see cref="IReactPackage"/> implementation exposing the <see cref="SendReportHandlerModule"/>.
    /// </summary>
    public sealed class SendReportHandlerPackage : IReactPackage, ILifecycleEventListener, ISendReportHandlerPackage
    {
        private readonly SendReportConfiguration configuration;

        private readonly ILogger logger = new LazyLogger<SendReportHandlerPackage>();

        private readonly object objectLocker = new object();

        /// <summary>
        /// Only ever cleared in this class, and read in OnDestroy to detach the listener.
        /// </summary>
        private ReactContext reactContext;

        private SendReportHandlerModule sendReportHandlerModule;

        #region IReactPackage, ILifecycleEventListener, ISendReportHandlerPackge

        /// <summary>
        ///     Creates a package for the [SendReportHandlerNativeComponent] module.
        /// </summary>
        /// <param name="configuration">
        ///     The module configuration.
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///     Parameter [configuration] is null.
        /// </exception>
        public SendReportHandlerPackage(SendReportConfiguration configuration)
        {
            // A null configuration fails here, at package construction, instead of later when the
            // bridge creates modules.
            this.configuration = configuration ?? throw new ArgumentNullException(
                nameof(configuration),
                "Failed to create send report handler package");
        }

        /// <inheritdoc />
        public void OnDestroy()
        {
            logger.Trace("Reseting package...");
            lock (objectLocker)
            {
                // The null-conditional call skips detaching when no context is held.
                this.reactContext?.RemoveLifecycleEventListener(this);
                this.reactContext = null;
                this.sendReportHandlerModule = null;
            }
        }

        /// <inheritdoc />
        public void OnResume()
        {
        }

        /// <inheritdoc />
        public void OnSuspend()
        {
        }

        /// <inheritdoc />
        public IReadOnlyList<INativeModule> CreateNativeModules(ReactContext context)
        {
            logger.Trace("Creating native modules...");
            lock (objectLocker)
            {
                // Each call replaces the stored module, so the property always reflects the most
                // recent creation.
                this.sendReportHandlerModule = new SendReportHandlerModule(context, new ProblemReportManager(configuration));
                return new List<INativeModule>
                {
                    this.sendReportHandlerModule,
                };
            }
        }

        /// <inheritdoc />
        public IReadOnlyList<IViewManager> CreateViewManagers(ReactContext context)
        {
            return new List<IViewManager>();
        }

        /// <inheritdoc />
        public ISendReportHandlerModule SendReportHandlerModule
        {
            get
            {
                // Null before CreateNativeModules has run or after OnDestroy, so callers must
                // check before use.
                return this.sendReportHandlerModule;
            }
        }

        #endregion
    }
}
