namespace SeldaNix.Diagnostics.Interfaces
{
    /// <summary>
    /// Implemented by ReactBridgeEventLoggerModule, the module that records react bridge events.
    /// </summary>
    public interface IReactBridgeEventLoggerModule
    {
        ITraceEventLoggerManager TraceEventLoggerManager { get; set; }
    }
}
