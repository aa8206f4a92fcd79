#region References

using SeldaNix.Logging.Interfaces;

#endregion

namespace SeldaNix.Logging
{
    /// <summary>
    ///     Disabled Logger
    /// </summary>
    public sealed class DisabledLogger : ILogger
    {
        #region Implementation of ILogger

        /// <summary>
        ///     Gets the logger name.
        /// </summary>
        /// <value>
        ///     The logger name.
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
            // This is a null-object logger named "DISABLED". Every level check answers false,
            // including All, so callers that test a level first skip building the message.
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
            // Fatal is off too. The write methods below are empty, and the class has no state, so
            // any number of instances behave the same.
            return false;
        }

        /// <summary>
        ///     Log message at 'verbose' log level.
        /// </summary>
        /// <param name="message"></param>
        public void Verbose(string message)
        {
        }

        /// <summary>
        ///     Log message at 'trace' log level.
        /// </summary>
        /// <param name="message"></param>
        public void Trace(string message)
        {
        }

        /// <summary>
        ///     Log message at 'debug' log level.
        /// </summary>
        /// <param name="message"></param>
        public void Debug(string message)
        {
        }

        /// <summary>
        ///     Log message at 'info' log level.
        /// </summary>
        /// <param name="message"></param>
        public void Info(string message)
        {
        }

        /// <summary>
        ///     Log message at 'warn' log level.
        /// </summary>
        /// <param name="message"></param>
        public void Warn(string message)
        {
        }

        /// <summary>
        ///     Log message at 'error' log level.
        /// </summary>
        /// <param name="message"></param>
        public void Error(string message)
        {
        }

        /// <summary>
        ///     Log message at 'fatal' log level.
        /// </summary>
        /// <param name="message"></param>
        public void Fatal(string message)
        {
        }

        /// <summary>
        ///     Log message with specified 'level'
        /// </summary>
        /// <param name="level">The level.</param>
        /// <param name="message">The message.</param>
        public void Log(object level, string message)
        {
        }

        #endregion
    }
}
