/*
 * Provides a named logger that checks each message against the level held by a shared
 * TraceLoggerWriter and, when the level allows it, passes the level, its name and the message to
 * that writer. Every Is*Enabled method and every write goes through CheckIfEnabledFor, which reads
 * the writer's current level on each call. A later level change on the writer therefore applies at
 * once to loggers already created. A null writer yields LogLevel.Off, and the null-conditional
 * call skips its writes.
 */
using SeldaNix.Logging.Core;
using SeldaNix.Logging.Interfaces;
using System;

namespace SeldaNix.Logging.Tracer
{
    public sealed class TraceLogger : ILogger
    {
        #region construction

        /// <summary>
        /// Shared with the facade and every other logger it creates, so settings changed on it
        /// apply to all of them.
        /// </summary>
        private readonly TraceLoggerWriter logWriter;

        public TraceLogger(TraceLoggerWriter logWriter)
            : this(TraceLoggerConstants.DefaultLoggerName, logWriter)
        {
        }

        /// <summary>
        /// Contruct an named instance of trace logger.
        /// </summary>
        /// <param name="name">Logger name to use</param>
        /// <param name="logWriter">Logging writer to write logs to output</param>
        public TraceLogger(string name, TraceLoggerWriter logWriter)
        {
            // Null, empty or whitespace-only names fall back to DefaultLoggerName, and other names
            // are trimmed, so "  Orders " becomes "Orders".
            if (String.IsNullOrWhiteSpace(name))
            {
                Name = TraceLoggerConstants.DefaultLoggerName;
            }
            else
            {
                var loggerName = name.Trim();
                if (string.IsNullOrWhiteSpace(loggerName))
                {
                    loggerName = TraceLoggerConstants.DefaultLoggerName;
                }

                Name = loggerName;
            }

            // No null check is made here; a null writer is accepted and handled where it is used.
            this.logWriter = logWriter;
        }

        public string Name { get; }

        #endregion construction


        #region Tracer Logger methods

        /// <summary>
        /// Check if logger is enabled to log for specifici log level.
        /// </summary>
        /// <param name="level">Log level to check against</param>
        /// <returns>True if enabled, false otherwise</returns>
        public bool IsEnabledFor(object level)
        {
            // How an arbitrary object maps to a LogLevel is left to LogLevel.ConvertFromObject.
            var logLevel = LogLevel.ConvertFromObject(level);
            return CheckIfEnabledFor(logLevel);
        }

        public bool IsVerboseEnabled()
        {
            return CheckIfEnabledFor(LogLevel.Verbose);
        }

        public bool IsTraceEnabled()
        {
            return CheckIfEnabledFor(LogLevel.Trace);
        }

        public bool IsDebugEnabled()
        {
            return CheckIfEnabledFor(LogLevel.Debug);
        }

        public bool IsInfoEnabled()
        {
            return CheckIfEnabledFor(LogLevel.Info);
        }

        public bool IsWarnEnabled()
        {
            return CheckIfEnabledFor(LogLevel.Warn);
        }

        public bool IsErrorEnabled()
        {
            return CheckIfEnabledFor(LogLevel.Error);
        }

        public bool IsFatalEnabled()
        {
            return CheckIfEnabledFor(LogLevel.Fatal);
        }

        public void Verbose(string message)
        {
            // The level is checked here and again inside WriteLog against the same writer level.
            if (IsVerboseEnabled()) logWriter?.WriteLog(LogLevel.Verbose, Name, message);
        }

        public void Trace(string message)
        {
            if (IsTraceEnabled()) logWriter?.WriteLog(LogLevel.Trace, Name, message);
        }

        public void Debug(string message)
        {
            if (IsDebugEnabled()) logWriter?.WriteLog(LogLevel.Debug, Name, message);
        }

        public void Info(string message)
        {
            if (IsInfoEnabled()) logWriter?.WriteLog(LogLevel.Info, Name, message);
        }

        public void Warn(string message)
        {
            if (IsWarnEnabled()) logWriter?.WriteLog(LogLevel.Warn, Name, message);
        }

        public void Error(string message)
        {
            if (IsErrorEnabled()) logWriter?.WriteLog(LogLevel.Error, Name, message);
        }

        public void Fatal(string message)
        {
            if (IsFatalEnabled()) logWriter?.WriteLog(LogLevel.Fatal, Name, message);
        }

        public void Log(object level, string message)
        {
            if (IsEnabledFor(level))
            {
                // The object is converted a second time because IsEnabledFor returns only a bool,
                // not the converted level.
                var logLevel = LogLevel.ConvertFromObject(level);
                logWriter?.WriteLog(logLevel, Name, message);
            }
        }

        private bool CheckIfEnabledFor(LogLevel levelToCheck)
        {
            // Compares the writer's current level with the requested one on every call, and
            // nothing is cached in the logger.
            return LogLevel.IsEnabledFor(GetLogLevel(), levelToCheck);
        }

        private LogLevel GetLogLevel() { return logWriter?.Level ?? LogLevel.Off; }

        #endregion Tracer Logger methods
    }
}
