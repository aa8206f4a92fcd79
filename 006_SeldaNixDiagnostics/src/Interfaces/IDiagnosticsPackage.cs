namespace SeldaNix.Diagnostics.Interfaces
{
    /// <summary>
    /// Expose methods to access shared modules instances. This
    /// allows the react modules to be accessed without needing
    /// to manage the react instance.
    /// </summary>
    public interface IDiagnosticsPackage
    {
        ILoggerManagerModule LoggerModule { get; }
        IReduxEventLoggerModule ReduxEventLoggerModule { get; }
        IReactBridgeEventLoggerModule ReactBridgeEventLoggerModule { get; }
    }
}
