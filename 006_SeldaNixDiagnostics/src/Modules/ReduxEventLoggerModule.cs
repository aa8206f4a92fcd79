namespace SeldaNix.Diagnostics.Modules
{
    using System;
    using System.Threading.Tasks;

    using ReactNative.Bridge;

    using SeldaNix.Diagnostics.Interfaces;
    using SeldaNix.Diagnostics.Managers;

    // One liners
    #pragma warning disable SA1623 // Property summary documentation should match accessors
    #pragma warning disable SA1643 // Destructor summary documentation should begin with standard text
    /// <summary>
    /// DESCRIPTION:
    /// This module is used to react to redux events and log them. It extends <see cref="AbstractTraceEventLoggerModule"/>
    /// to leverage the writing and closing. It implements <see cref="IReduxEventLoggerModule"/>.
    ///
    /// USAGE:
    /// Create a new instance of this class and register it with the react context for automated output.
    /// </summary>
    public sealed class ReduxEventLoggerModule : AbstractTraceEventLoggerModule, IReduxEventLoggerModule
    {
        public override string Name { get { return "ReduxRecorderModule"; } }

        public ReduxEventLoggerModule(ReactContext context) : this(context, new TraceEventLoggerManager()) { }

        public ReduxEventLoggerModule(ReactContext context, ITraceEventLoggerManager traceEventLoggerManager) : base(context, traceEventLoggerManager) { }

        /// <summary>
        /// Each call writes one serialized state change. Blank input is dropped by WriteAsync.
        /// </summary>
        [ReactMethod]
        public async void record(string redux)
        {
            await WriteAsync(redux).ConfigureAwait(false);
        }

        /// <summary>
        /// Resolves true only after the manager has closed. A null promise throws before anything
        /// is closed.
        /// </summary>
        [ReactMethod]
        public async void close(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                await CloseAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                promise.Reject(ex);
                return;
            }

            promise.Resolve(true);
        }
    }
}
