using SeldaNix.Logging.Core;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.MediaClient.Server.Interfaces
{
    /// <summary>
    /// Exposes the logging setup for the host process. Every member is a read-only property except
    /// LogLevel, which also has a setter.
    /// </summary>
    public interface ILoggingManager
    {
        /// <summary>
        /// Names the logging provider currently in use, as a string.
        /// </summary>
        string LoggingProvider { get; }

        /// <summary>
        /// Gets or sets the log level.
        /// </summary>
        /// <value>
        /// The log level.
        /// </value>
        LogLevel LogLevel { get; set; }

        /// <summary>
        /// The logging configuration object, of the LoggingConfiguration type from the logging core
        /// library.
        /// </summary>
        LoggingConfiguration Configuration { get; }

        /// <summary>
        /// Gets the Server LoggerFacade.
        /// </summary>
        /// <value>
        /// The LoggerFacade.
        /// </value>
        ILoggerFacade LoggerFacade { get; }

        /// <summary>
        /// Gets the logger.
        /// </summary>
        /// <returns>ILogger.</returns>
        ILogger GetLogger();

        /// <summary>
        /// Gets the logger.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>ILogger.</returns>
        ILogger GetLogger(string name);

        /// <summary>
        /// Determines if the logging level for the logging context is enabled for the specified logging level.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <returns>True if the logging level for the logging context is enabled for the specified logging level, False otherwise..</returns>
        bool IsEnabledFor(LogLevel level);
    }
}
