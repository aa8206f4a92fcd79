#region References

using SeldaNix.Logging.Interfaces;

#endregion

namespace SeldaNix.Logging
{
    /// <summary>
    ///     Disabled Logger Facade
    /// </summary>
    public sealed class DisabledLoggerFacade : ILoggerFacade
    {
        #region Implementation of ILoggerFacade

        /// <summary>
        ///     Dispose resources...
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Gets the logger facade name.
        /// </summary>
        /// <value>
        /// The logger facade name.
        /// </value>
        public string Name => "DISABLED";

        /// <summary>
        ///     Determines whether the specified specified log level is enabled.
        /// </summary>
        /// <param name="level">The level to check</param>
        /// <returns>
        ///     <c>true</c> if the specified specified log level is enabled; otherwise, <c>false</c>.
        /// </returns>
        public bool IsEnabledFor(object level)
        {
            // Every level is rejected, whatever object type is passed. The name "DISABLED" matters
            // for LoggerFactory.IsLoggerFacadeSet(facade), which compares names ignoring case.
            return false;
        }

        /// <summary>
        ///     Determines if logger is enabled at 'verbose' log level.
        /// </summary>
        /// <returns>
        ///     True if the 'verbose' log level is enabled, otherwise false.
        /// </returns>
        public bool IsVerboseEnabled()
        {
            return false;
        }

        /// <summary>
        ///     Determines if logger is enabled at 'trace' log level.
        /// </summary>
        /// <returns>
        ///     True if the 'trace' log level is enabled, otherwise false.
        /// </returns>
        public bool IsTraceEnabled()
        {
            return false;
        }

        /// <summary>
        ///     Determines if logger is enabled at 'debug' log level.
        /// </summary>
        /// <returns>
        ///     True if the 'debug' log level is enabled, otherwise false.
        /// </returns>
        public bool IsDebugEnabled()
        {
            return false;
        }


        /// <summary>
        ///     Determines if logger is enabled at 'info' log level.
        /// </summary>
        /// <returns>
        ///     True if the 'info' log level is enabled, otherwise false.
        /// </returns>
        public bool IsInfoEnabled()
        {
            return false;
        }

        /// <summary>
        ///     Determines if logger is enabled at 'warn' log level.
        /// </summary>
        /// <returns>
        ///     True if the 'warn' log level is enabled, otherwise false.
        /// </returns>
        public bool IsWarnEnabled()
        {
            return false;
        }

        /// <summary>
        ///     Determines if logger is enabled at 'error' log level.
        /// </summary>
        /// <returns>
        ///     True if the 'error' log level is enabled, otherwise false.
        /// </returns>
        public bool IsErrorEnabled()
        {
            return false;
        }

        /// <summary>
        ///     Determines if logger is enabled at 'fatal' log level.
        /// </summary>
        /// <returns>
        ///     True if the 'fatal' log level is enabled, otherwise false.
        /// </returns>
        public bool IsFatalEnabled()
        {
            return false;
        }

        /// <summary>
        ///     Gets an unnamed logger instance.
        /// </summary>
        /// <returns>
        ///     An instance of an unnamed logger.
        /// </returns>
        public ILogger GetLogger()
        {
            // Each call builds a fresh DisabledLogger, so callers cannot rely on getting the same
            // instance back.
            return new DisabledLogger();
        }

        /// <summary>
        ///     Gets an named logger instance.
        /// </summary>
        /// <param name="name">
        ///     Name of the logger.
        /// </param>
        /// <returns>
        ///     An instance of a named logger.
        /// </returns>
        public ILogger GetLogger(string name)
        {
            // The name is ignored and every named request yields an equivalent disabled logger.
            return new DisabledLogger();
        }

        #endregion
    }
}
