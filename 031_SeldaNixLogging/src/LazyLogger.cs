#region References

using System.Linq;
using SeldaNix.Logging.Attributes;
using SeldaNix.Logging.Core;
using SeldaNix.Logging.Interfaces;

#endregion

namespace SeldaNix.Logging
{
    /// <summary>
    ///     LazyLogger
    /// </summary>
    public class LazyLogger : ILogger
    {
        // ReSharper disable once InconsistentNaming
        private readonly ILoggerFacade loggerFacade;
        private readonly string preferredLoggerName;
        /// <summary>
        /// This records that a facade was chosen at construction, even a null one, so that
        /// CreateLogger then never consults LoggerFactory.
        /// </summary>
        private readonly bool isLoggerFacadeSet;
        /// <summary>
        /// Holds the cached inner logger. It is null until first use and again after Clear.
        /// </summary>
        private ILogger value;

        #region Constructors

        /// <summary>
        ///     Create an instance of LazyLogger.
        /// </summary>
        public LazyLogger()
        {
        }

        /// <summary>
        ///     Create an instance of LazyLogger.
        /// </summary>
        /// <param name="name">Name of the logger to be acquired later on.</param>
        public LazyLogger(string name)
        {
            preferredLoggerName = name;
        }

        /// <summary>
        ///     Create an instance of LazyLogger.
        /// </summary>
        /// <param name="loggerFacade">The ILoggerFacade instance from which to acquire the`ILogger` instance.</param>
        public LazyLogger(ILoggerFacade loggerFacade)
        {
            this.loggerFacade = loggerFacade;
            isLoggerFacadeSet = true;
        }

        /// <summary>
        ///     Create an instance of LazyLogger.
        /// </summary>
        /// <param name="name">Name of the logger to be acquired later on.</param>
        /// <param name="loggerFacade">The ILoggerFacade instance from which to acquire the`ILogger` instance.</param>
        public LazyLogger(string name, ILoggerFacade loggerFacade)
        {
            preferredLoggerName = name;
            this.loggerFacade = loggerFacade;
            isLoggerFacadeSet = true;
        }

        #endregion

        /// <summary>
        ///     Gets the logger instance.
        /// </summary>
        protected virtual ILogger Value
        {
            get
            {
                // Once created, the logger is reused. This includes a DisabledLogger made before
                // any facade existed; only Clear forces a new lookup.
                if (value != null)
                {
                    return value;
                }

                value = CreateLogger();
                return value;
            }
        }

        /// <summary>
        ///     Gets the name of the preferred logger.
        /// </summary>
        protected virtual string PreferredLoggerName => preferredLoggerName;

        #region Overrides Methods

        /// <summary>
        ///     Gets the name of logger to be acquired later on.
        /// </summary>
        /// <returns>
        ///     Preferred name of the pattern logger instance to be acquired from the specified`loggerFacade` instance.  Returns
        ///     null if name not set.
        /// </returns>
        protected virtual string GetLoggerName()
        {
            // Returns null when no name was given, which CreateLogger maps to the unnamed logger.
            return preferredLoggerName;
        }

        #endregion

        /// <summary>
        ///     Creates the logger.
        /// </summary>
        /// <returns>configured ILogger instance.</returns>
        // ReSharper disable once InconsistentNaming
        protected virtual ILogger CreateLogger()
        {
            var loggerName = GetLoggerName();
            // A facade passed to the constructor takes precedence over the global LoggerFactory,
            // even when that facade is null.
            if (isLoggerFacadeSet)
            {
                // A null facade given at construction always produces a DisabledLogger for this
                // instance, including after Clear.
                if (loggerFacade != null)
                {
                    // Return the logger from the logger facade for logging
                    return string.IsNullOrEmpty(loggerName) ? loggerFacade.GetLogger() : loggerFacade.GetLogger(loggerName);
                }

                // Reached the logger facade for disabled logging
                return new DisabledLogger();
            }

            // The global factory is consulted only now, at first use, so a LazyLogger can be built
            // before LoggerFactory is set up.
            if (LoggerFactory.IsLoggerFacadeSet())
            {
                // Return the logger from the logger factory for logging
                return string.IsNullOrEmpty(loggerName) ? LoggerFactory.GetLogger() : LoggerFactory.GetLogger(loggerName);
            }

            // When neither source is available this DisabledLogger gets cached, so setting
            // LoggerFactory later changes nothing here until Clear.
            return new DisabledLogger();
        }

        #region Implementation of ILogger

        /// <summary>
        ///     Gets the logger name.
        /// </summary>
        /// <value>
        ///     The logger name.
        /// </value>
        public string Name => Value.Name;

        /// <summary>
        ///     Determines whether the specified specified log level is enabled.
        /// </summary>
        /// <param name="level">The level to check</param>
        /// <returns>
        ///     <c>true</c> if the specified specified log level is enabled; otherwise, <c>false</c>.
        /// </returns>
        public bool IsEnabledFor(object level)
        {
            // Without an explicit facade, level checks go through the static LoggerFactory and never
            // create the inner logger. With no factory facade they return false.
            if (isLoggerFacadeSet)
            {
                return Value.IsEnabledFor(level);
            }

            return LoggerFactory.IsLevelEnabled(level);
        }

        /// <summary>
        ///     Determines if logger is enabled at 'verbose' log level.
        /// </summary>
        /// <returns>
        ///     True if the 'verbose' log level is enabled, otherwise false.
        /// </returns>
        public bool IsVerboseEnabled()
        {
            return IsEnabledFor(LogLevel.Verbose);
        }

        /// <summary>
        ///     Determines if logger is enabled at 'trace' log level.
        /// </summary>
        /// <returns>
        ///     True if the 'trace' log level is enabled, otherwise false.
        /// </returns>
        public bool IsTraceEnabled()
        {
            return IsEnabledFor(LogLevel.Trace);
        }


        /// <summary>
        ///     Determines if logger is enabled at 'debug' log level.
        /// </summary>
        /// <returns>
        ///     True if the 'debug' log level is enabled, otherwise false.
        /// </returns>
        public bool IsDebugEnabled()
        {
            return IsEnabledFor(LogLevel.Debug);
        }


        /// <summary>
        ///     Determines if logger is enabled at 'info' log level.
        /// </summary>
        /// <returns>
        ///     True if the 'info' log level is enabled, otherwise false.
        /// </returns>
        public bool IsInfoEnabled()
        {
            return IsEnabledFor(LogLevel.Info);
        }

        /// <summary>
        ///     Determines if logger is enabled at 'warn' log level.
        /// </summary>
        /// <returns>
        ///     True if the 'warn' log level is enabled, otherwise false.
        /// </returns>
        public bool IsWarnEnabled()
        {
            return IsEnabledFor(LogLevel.Warn);
        }

        /// <summary>
        ///     Determines if logger is enabled at 'error' log level.
        /// </summary>
        /// <returns>
        ///     True if the 'error' log level is enabled, otherwise false.
        /// </returns>
        public bool IsErrorEnabled()
        {
            return IsEnabledFor(LogLevel.Error);
        }


        /// <summary>
        ///     Determines if logger is enabled at 'fatal' log level.
        /// </summary>
        /// <returns>
        ///     True if the 'fatal' log level is enabled, otherwise false.
        /// </returns>
        public bool IsFatalEnabled()
        {
            return IsEnabledFor(LogLevel.Fatal);
        }

        /// <summary>
        ///     Log message at 'verbose' log level.
        /// </summary>
        /// <param name="message"></param>
        public void Verbose(string message)
        {
            // The level is checked before Value, so without an explicit facade a disabled level never
            // causes the logger to be created.
            if (IsVerboseEnabled())
            {
                Value.Verbose(message);
            }
        }

        /// <summary>
        ///     Log message at 'trace' log level.
        /// </summary>
        /// <param name="message"></param>
        public void Trace(string message)
        {
            if (IsTraceEnabled())
            {
                Value.Trace(message);
            }
        }

        /// <summary>
        ///     Log message at 'debug' log level.
        /// </summary>
        /// <param name="message"></param>
        public void Debug(string message)
        {
            if (IsDebugEnabled())
            {
                Value.Debug(message);
            }
        }

        /// <summary>
        ///     Log message at 'info' log level.
        /// </summary>
        /// <param name="message"></param>
        public void Info(string message)
        {
            if (IsInfoEnabled())
            {
                Value.Info(message);
            }
        }

        /// <summary>
        ///     Log message at 'warn' log level.
        /// </summary>
        /// <param name="message"></param>
        public void Warn(string message)
        {
            if (IsWarnEnabled())
            {
                Value.Warn(message);
            }
        }

        /// <summary>
        ///     Log message at 'error' log level.
        /// </summary>
        /// <param name="message"></param>
        public void Error(string message)
        {
            if (IsErrorEnabled())
            {
                Value.Error(message);
            }
        }

        /// <summary>
        ///     Log message at 'fatal' log level.
        /// </summary>
        /// <param name="message"></param>
        public void Fatal(string message)
        {
            if (IsFatalEnabled())
            {
                Value.Fatal(message);
            }
        }

        /// <summary>
        ///     Log message with specified 'level'
        /// </summary>
        /// <param name="level">The level.</param>
        /// <param name="message">The message.</param>
        public void Log(object level, string message)
        {
            // Log has no level gate here: the inner logger receives every call and decides for
            // itself, and the first call creates it.
            Value.Log(level, message);
        }

        #endregion

        #region Clear

        /// <summary>
        ///     Clears this instance which will reinitialize the logger for subsequent calls, otherwise, the prepared
        ///     or last logger will be returned.
        /// </summary>
        public void Clear()
        {
            // The next access of Value runs CreateLogger again and picks up any facade set in the
            // meantime.
            value = null;
        }

        #endregion
    }
}
