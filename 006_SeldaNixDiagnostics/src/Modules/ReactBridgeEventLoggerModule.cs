namespace SeldaNix.Diagnostics.Modules
{
    using System.Threading.Tasks;

    using ReactNative.Bridge;

    using SeldaNix.Diagnostics.DTOs;
    using SeldaNix.Diagnostics.Interfaces;
    using SeldaNix.Diagnostics.Managers;
    using SeldaNix.ReactExtensions.Abstract;

    // One liners
    #pragma warning disable SA1623 // Property summary documentation should match accessors
    #pragma warning disable SA1643 // Destructor summary documentation should begin with standard text
    /// <summary>
    /// DESCRIPTION:
    /// This module is used to react to react bridge events and log them. It extends <see cref="AbstractTraceEventLoggerModule"/>
    /// to leverage the configuring, clearing, writing and closing. It implements <see cref="IReactBridgeEventLoggerModule"/>.
    ///
    /// USAGE:
    /// Create a new instance of this class and register it with the react context for automated output.
    /// </summary>
    public sealed class ReactBridgeEventLoggerModule : AbstractTraceEventLoggerModule, IReactBridgeEventLoggerModule
    {
        /// <summary>
        /// Script code finds this module by the class name, so renaming the class changes the name
        /// on the script side.
        /// </summary>
        public override string Name { get { return nameof(ReactBridgeEventLoggerModule); } }

        public ReactBridgeEventLoggerModule(ReactContext context) : this(context, new TraceEventLoggerManager()) { }

        public ReactBridgeEventLoggerModule(ReactContext context, ITraceEventLoggerManager traceEventLoggerManager) : base(context, traceEventLoggerManager) { }

        [ReactMethod]
        public void configure(TraceEventLogSettings settings)
        {
            Configure(settings);
        }

        [ReactMethod]
        public void clear()
        {
            Clear();
        }

        /// <summary>
        /// Being async void, any fault from the write can't be observed by the bridge caller. Null,
        /// empty and whitespace events are ignored.
        /// </summary>
        [ReactMethod]
        public async void writeEvent(string redux)
        {
            await WriteAsync(redux).ConfigureAwait(false);
        }

        /// <summary>
        /// A null collection from script is ignored and never written.
        /// </summary>
        [ReactMethod]
        public async void writeEvents(TraceEventCollection eventCollection)
        {
            if (eventCollection == null)
            {
                return;
            }

            await WriteAsync(eventCollection).ConfigureAwait(false);
        }

        /// <summary>
        /// The promise resolves only after the manager has finished closing. If the close throws,
        /// the promise is rejected.
        /// </summary>
        [ReactMethod]
        public async void close(IPromise promise)
        {
            if (promise == null)
            {
                throw new System.ArgumentNullException(nameof(promise));
            }

            try
            {
                await CloseAsync().ConfigureAwait(false);
            }
            catch (System.Exception ex)
            {
                promise.Reject(ex);
                return;
            }

            promise.Resolve(true);
        }
    }
}
