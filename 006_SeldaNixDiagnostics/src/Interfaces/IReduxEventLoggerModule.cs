namespace SeldaNix.Diagnostics.Interfaces
{
    /// <summary>
    /// Implemented by ReduxEventLoggerModule, the module that records redux events.
    /// </summary>
    public interface IReduxEventLoggerModule
    {
        ITraceEventLoggerManager TraceEventLoggerManager { get; set; }
    }
}
