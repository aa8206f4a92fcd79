namespace SeldaNix.Diagnostics.Interfaces
{
    /// <summary>
    /// Implemented by LoggerManagerModule, the module that script code logs through.
    /// </summary>
    public interface ILoggerManagerModule
    {
        ILoggerManager LoggerManager { get; set; }
    }
}
