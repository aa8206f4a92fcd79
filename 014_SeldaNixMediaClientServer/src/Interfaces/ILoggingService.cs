/*
 * Internal contract through which callers reach the logging manager.
 */
namespace SeldaNix.MediaClient.Server.Interfaces
{
    internal interface ILoggingService
    {
        ILoggingManager LoggingManager { get; }
    }
}
