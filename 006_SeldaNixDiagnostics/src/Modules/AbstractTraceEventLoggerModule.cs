/*
 * Base for native modules that pass trace events on to an ITraceEventLoggerManager. Derived
 * modules call the protected Configure, Clear and WriteAsync overloads from their bridge methods,
 * while CloseAsync is public. A manager is required at construction, a new TraceEventLoggerManager
 * by default, and it can be replaced only before the module is initialized or destroyed. Each
 * forwarding method checks for a null manager and does nothing in that case. Destroying the module
 * closes the manager before the base destruction runs.
 */
namespace SeldaNix.Diagnostics.Modules
{
    using System;
    using System.Threading.Tasks;

    using ReactNative.Bridge;

    using SeldaNix.Diagnostics.Managers;
    using SeldaNix.ReactExtensions.Abstract;
    using SeldaNix.Diagnostics.Interfaces;
    using SeldaNix.Diagnostics.DTOs;

    // One liners
    #pragma warning disable SA1623 // Property summary documentation should match accessors
    #pragma warning disable SA1643 // Destructor summary documentation should begin with standard text
    /// <summary>
    /// DESCRIPTION:
    /// An abtract class to define a module type that is used for reacting to events of some sort. This
    /// class should have all the functionality for configuring, writing, and closing a output. The actual
    /// output target should be extended and modified in the derived modules.
    ///
    /// USAGE:
    /// Implement this module as a base class for other modules.
    /// </summary>
    public abstract class AbstractTraceEventLoggerModule : ReactNativeModuleEx
    {
        /// <summary>
        /// Assignment goes through SetTraceEventLoggerManager, which rejects null and any change
        /// after initialization or destruction.
        /// </summary>
        public ITraceEventLoggerManager TraceEventLoggerManager
        {
            get
            {
                return traceEventLoggerManager;
            }
            set
            {
                SetTraceEventLoggerManager(value);
            }
        }

        /// <summary>
        /// Chains to the two-argument constructor with a freshly made manager, so the null check
        /// there always passes.
        /// </summary>
        protected AbstractTraceEventLoggerModule(ReactContext context) : this(context, new TraceEventLoggerManager()) { }

        protected AbstractTraceEventLoggerModule(ReactContext context, ITraceEventLoggerManager traceEventLoggerManager) : base(context)
        {
            this.traceEventLoggerManager = traceEventLoggerManager ?? throw new ArgumentNullException(nameof(traceEventLoggerManager), "Failed to create trace event logger manager module");
        }

        /// <summary>
        /// The manager is closed synchronously here, before the base class finishes destroying the
        /// module.
        /// </summary>
        protected override void DestroyModule()
        {
            traceEventLoggerManager?.Close();
            base.DestroyModule();
        }

        /// <summary>
        /// A null settings object is replaced by a default TraceEventLogSettings, so a call with no
        /// settings resets the manager to defaults.
        /// </summary>
        protected void Configure(TraceEventLogSettings settings)
        {
            if (traceEventLoggerManager != null)
            {
                traceEventLoggerManager.TraceSettings = settings ?? new TraceEventLogSettings();
            }
        }

        protected void Clear()
        {
            traceEventLoggerManager?.Clear();
        }

        /// <summary>
        /// Null, empty or whitespace-only strings are dropped without reaching the manager.
        /// </summary>
        protected async Task WriteAsync(string value)
        {
            if (traceEventLoggerManager == null || string.IsNullOrWhiteSpace(value))
            {
                return;
            }

            // ConfigureAwait(false) lets the continuation run on any thread instead of the
            // captured context.
            await traceEventLoggerManager.WriteAsync(value).ConfigureAwait(false);
        }

        /// <summary>
        /// A null collection returns without writing anything.
        /// </summary>
        protected async Task WriteAsync(TraceEventCollection eventCollection)
        {
            if (traceEventLoggerManager == null || eventCollection == null)
            {
                return;
            }

            await traceEventLoggerManager.WriteAsync(eventCollection).ConfigureAwait(false);
        }

        public async Task CloseAsync()
        {
            if (traceEventLoggerManager != null)
            {
                await traceEventLoggerManager.CloseAsync().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Destruction is checked before initialization, so a destroyed module reports the
        /// destroyed error even if it was also initialized.
        /// </summary>
        private void SetTraceEventLoggerManager(ITraceEventLoggerManager dependency)
        {
            if (dependency == null)
            {
                throw new ArgumentNullException(nameof(dependency), "Failed to set the trace event logger manager dependency");
            }

            if (IsDestroyed)
            {
                throw new InvalidOperationException("Dependency cannot be set after the module has been destroyed");
            }

            if (IsInitialized)
            {
                throw new InvalidOperationException("Dependency cannot be set once the module is initialized");
            }

            lock (objectLocker)
            {
                traceEventLoggerManager = dependency;
            }
        }

        private readonly object objectLocker = new object();
        private ITraceEventLoggerManager traceEventLoggerManager;
    }
}
