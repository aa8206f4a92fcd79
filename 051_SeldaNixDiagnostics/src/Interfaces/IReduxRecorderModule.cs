namespace SeldaNix.Diagnostics.Interfaces
{
    /// <summary>
    /// Implemented by ReduxRecorderModule, the module that records redux actions.
    /// </summary>
    public interface IReduxRecorderModule
    {
        IReduxRecorderManager ReduxRecorderManager { get; set; }
    }
}
