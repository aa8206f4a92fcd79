using System;
using SeldaNix.Logging.Core;
using SeldaNix.Logging.Interfaces;
using Level = log4net.Core.Level;

namespace SeldaNix.Logging.Log4Net
{
    /// <summary>
    /// A named logger that writes through a log4net logger. Log levels map to log4net levels of
    /// the same value, so a level such as "JS:3" is written under its own name.
    /// </summary>
    public sealed class Log4NetLogger : ILogger
    {
        private static readonly Type DeclaringType = typeof(Log4NetLogger);

        private readonly log4net.Core.ILogger logger;

        public Log4NetLogger(log4net.Core.ILogger logger)
        {
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public string Name => this.logger.Name;

        public bool IsEnabledFor(object level) => this.logger.IsEnabledFor(ToLog4NetLevel(LogLevel.ConvertFromObject(level)));

        public bool IsVerboseEnabled() => this.IsEnabledFor(LogLevel.Verbose);

        public bool IsTraceEnabled() => this.IsEnabledFor(LogLevel.Trace);

        public bool IsDebugEnabled() => this.IsEnabledFor(LogLevel.Debug);

        public bool IsInfoEnabled() => this.IsEnabledFor(LogLevel.Info);

        public bool IsWarnEnabled() => this.IsEnabledFor(LogLevel.Warn);

        public bool IsErrorEnabled() => this.IsEnabledFor(LogLevel.Error);

        public bool IsFatalEnabled() => this.IsEnabledFor(LogLevel.Fatal);

        public void Verbose(string message) => this.Log(LogLevel.Verbose, message);

        public void Trace(string message) => this.Log(LogLevel.Trace, message);

        public void Debug(string message) => this.Log(LogLevel.Debug, message);

        public void Info(string message) => this.Log(LogLevel.Info, message);

        public void Warn(string message) => this.Log(LogLevel.Warn, message);

        public void Error(string message) => this.Log(LogLevel.Error, message);

        public void Fatal(string message) => this.Log(LogLevel.Fatal, message);

        public void Log(object level, string message)
        {
            // log4net drops the message itself when the level is below the logger's level.
            this.logger.Log(DeclaringType, ToLog4NetLevel(LogLevel.ConvertFromObject(level)), message, null);
        }

        /// <summary>
        /// Both level scales use the same values, e.g. Info is 40000 in each.
        /// </summary>
        internal static Level ToLog4NetLevel(LogLevel level) => new Level(level.Value, level.Name, level.DisplayName);
    }
}
