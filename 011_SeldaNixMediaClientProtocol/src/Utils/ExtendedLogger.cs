using System;
using System.Collections.Generic;
using System.Diagnostics;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.MediaClient.Protocol.Utils
{
    /// <summary>
    /// Encapsulates commonly used logger semantics.
    /// </summary>
    public class ExtendedLogger
    {
        private static readonly object Locker = new object();
        private static readonly Dictionary<Type, ExtendedLogger> Loggers = new Dictionary<Type, ExtendedLogger>();

        private readonly ILogger logger;

        /// <summary>
        /// Each type gets one cached instance. The dictionary is read and written while holding
        /// Locker.
        /// </summary>
        public static ExtendedLogger GetLogger(Type type, ILoggerFacade loggerFacade)
        {
            lock (Locker)
            {
                if (!Loggers.TryGetValue(type, out var logger))
                {
                    logger = new ExtendedLogger(type, loggerFacade);
                    Loggers.Add(type, logger);
                }

                return logger;
            }
        }

        private ExtendedLogger(Type type, ILoggerFacade loggerFacade)
        {
            this.LoggerFacade = loggerFacade;
            // With a null facade the inner logger is null, and every log call becomes a no-op.
            this.logger = LoggerFacade?.GetLogger(type?.Name);
        }

        /// <summary>
        /// Gets the logger factory.
        /// </summary>
        public ILoggerFacade LoggerFacade { get; }

        /// <summary>
        /// Logs the Method Entry.
        /// </summary>
        public void MethodEnter()
        {
            // Frame 1 is the caller of this method, so the log line is prefixed with the calling
            // method's name. Inlining or wrapping changes which name is reported.
            var methodName = new StackFrame(1, true).GetMethod().Name;
            // The shared static lock serializes writes from all ExtendedLogger instances.
            lock (Locker)
            {
                this.logger?.Debug(FormatMessage(methodName, null));
            }
        }

        /// <summary>
        /// Logs the Method Entry.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="args">The arguments.</param>
        public void MethodEnter(string message, params object[] args)
        {
            var methodName = new StackFrame(1, true).GetMethod().Name;
            lock (Locker)
            {
                this.logger?.Debug(FormatMessage(methodName, message, args));
            }
        }

        /// <summary>
        /// Logs the Method Exit.
        /// </summary>
        public void MethodExit()
        {
            var methodName = new StackFrame(1, true).GetMethod().Name;
            lock (Locker)
            {
                this.logger?.Debug(FormatMessage(methodName, "Exit"));
            }
        }

        /// <summary>
        /// Logs the Method Exit.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="args">The arguments.</param>
        public void MethodExit(string message, params object[] args)
        {
            var methodName = new StackFrame(1, true).GetMethod().Name;
            lock (Locker)
            {
                this.logger?.Debug(FormatMessage(methodName, "Exit: " + message, args));
            }
        }

        /// <summary>
        /// Logs the Not Method Not Implemented.
        /// </summary>
        public void MethodNotImplemented()
        {
            var methodName = new StackFrame(1, true).GetMethod().Name;
            lock (Locker)
            {
                this.logger?.Debug(FormatMessage(methodName, " Not implemented"));
            }
        }

        /// <summary>
        /// Logs the Debug Message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="args">The arguments.</param>
        public void Debug(string message, params object[] args)
        {
            var methodName = new StackFrame(1, true).GetMethod().Name;
            lock (Locker)
            {
                this.logger?.Debug(FormatMessage(methodName, message, args));
            }
        }

        /// <summary>
        /// Logs the error messge.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="args">The arguments.</param>
        public void Error(string message, params object[] args)
        {
            var methodName = new StackFrame(1, true).GetMethod().Name;
            lock (Locker)
            {
                this.logger?.Error(FormatMessage(methodName, message, args));
            }
        }

        /// <summary>
        /// Logs the error messge.
        /// </summary>
        /// <param name="e">The exception.</param>
        public void Error(Exception e)
        {
            var methodName = new StackFrame(1, true).GetMethod().Name;
            lock (Locker)
            {
                this.logger?.Error(FormatMessage(methodName, e?.ToString()));
            }
        }

        /// <summary>
        /// Logs the error messge.
        /// </summary>
        /// <param name="e">The exception.</param>
        /// <param name="message">The message.</param>
        public void Error(Exception e, string message, params object[] args)
        {
            var methodName = new StackFrame(1, true).GetMethod().Name;
            lock (Locker)
            {
                this.logger?.Error(FormatMessage(methodName, message, args));
                this.logger?.Error(FormatMessage(methodName, e?.ToString()));
            }
        }

        /// <summary>
        /// Logs the informational message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="args">The arguments.</param>
        public void Info(string message, params object[] args)
        {
            var methodName = new StackFrame(1, true).GetMethod().Name;
            lock (Locker)
            {
                this.logger?.Info(FormatMessage(methodName, message, args));
            }
        }

        /// <summary>
        /// Logs the fatal message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="args">The arguments.</param>
        public void Fatal(string message, params object[] args)
        {
            var methodName = new StackFrame(1, true).GetMethod().Name;
            lock (Locker)
            {
                this.logger?.Fatal(FormatMessage(methodName, message, args));
            }
        }

        /// <summary>
        /// Logs the warning message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="args">The arguments.</param>
        public void Warn(string message, params object[] args)
        {
            var methodName = new StackFrame(1, true).GetMethod().Name;
            lock (Locker)
            {
                this.logger?.Warn(FormatMessage(methodName, message, args));
            }
        }

        /// <summary>
        /// Formats the message with the package name prefix.
        /// </summary>
        /// <param name="methodName">The method name.</param>
        /// <param name="message">The message.</param>
        /// <param name="args">The arguments.</param>
        private static string FormatMessage(string methodName, string message, params object[] args)
        {
            // The message is only treated as a format string when arguments are given. A message
            // containing braces with no arguments passes through unchanged. Example: ("Run",
            // "x={0}", 5) gives "Run: x=5".
            var formattedMessage = message != null ? (args.Length != 0 ? string.Format(message, args) : message) : string.Empty;

            // With an empty message, only the method name is logged.
            if (!string.IsNullOrEmpty(formattedMessage))
            {
                return methodName + ": " + formattedMessage;
            }

            return methodName;
        }
    }
}
