using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.Diagnostics.Interfaces;
using SeldaNix.Protocol.Interfaces;

namespace SeldaNix.Interfaces
{
    /// <summary>
    /// The application's managers, created at start and handed to the application.
    /// </summary>
    public interface IContainer
    {
        ILoggerManager LoggerManager { get; }

        ICommandLineManager CommandLineManager { get; }

        IProtocolHandlerManager ProtocolHandlerManager { get; }

        IApplicationManager ApplicationManager { get; }

        IExceptionManager ExceptionManager { get; }
    }
}
