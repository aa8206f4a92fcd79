#region References

using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using SeldaNix.Logging.Interfaces;

#endregion

namespace SeldaNix.Logging
{
    /// <summary>
    ///     Trace listener that forwards trace output to an ILogger.
    /// </summary>
    public class LoggingBridgeTraceListener : TraceListener
    {
        #region Implementation

        /// <summary>
        /// Stays null until CreateLogger returns a logger.
        /// </summary>
        private ILogger logger;

        /// <summary>
        ///     Gets the logger.
        /// </summary>
        /// <value>
        ///     The logger.
        /// </value>
        protected ILogger Logger
        {
            get
            {
                // A null result is not stored, so CreateLogger runs again on every access until a
                // subclass returns a logger.
                if (logger == null)
                {
                    logger = CreateLogger();
                }

                // Callers never see null. Until a logger exists, output goes to a throwaway
                // DisabledLogger.
                return logger ?? new DisabledLogger();
            }
        }

        /// <summary>
        ///     Writes the trace information, a data object and event information to the listener specific output.
        /// </summary>
        /// <param name="message">A message to write.</param>
        public override void Write(string message)
        {
            // Write and WriteLine both log at info level, and the missing line break in Write is
            // not kept.
            Logger.Info(message);
        }

        /// <summary>
        ///     Writes the trace information, a data object and event information to the listener specific output.
        /// </summary>
        /// <param name="message">A message to write.</param>
        public override void WriteLine(string message)
        {
            Logger.Info(message);
        }

        /// <summary>
        ///     Writes trace information, a data object and event information to the listener specific output.
        /// </summary>
        /// <param name="eventCache">The <see cref="TraceEventCache" /> object that contains the current process ID, thread ID, and stack trace information.</param>
        /// <param name="source">The name of the trace source.</param>
        /// <param name="eventType">One of the <see cref="TraceEventType" /> values specifying the type of event that has caused the trace.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        /// <param name="data">The object to write.</param>
        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id,
            object data)
        {
            LogToLine(eventType, data);
        }

        /// <summary>
        ///     Writes trace information, a data object and event information to the listener specific output.
        /// </summary>
        /// <param name="eventCache">The <see cref="TraceEventCache" /> object that contains the current process ID, thread ID, and stack trace information.</param>
        /// <param name="source">The name of the trace source.</param>
        /// <param name="eventType">One of the <see cref="TraceEventType" /> values specifying the type of event that has caused the trace.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        /// <param name="data">An array of objects to emit as data.</param>
        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id,
            params object[] data)
        {
            // A null or empty array logs nothing.
            if (data == null || data.Length == 0)
            {
                return;
            }

            // Items are joined with " | ", and null items become empty, so {"a", null, 3} gives "a
            // |  | 3". On .NET Framework a null first item makes the whole result empty.
            var message = string.Join(" | ", data);
            LogToLine(eventType, message);
        }

        /// <summary>
        ///     Creates an instance of ILogger.
        /// </summary>
        /// <returns>Default instance of ILogger.</returns>
        protected virtual ILogger CreateLogger()
        {
            // Subclasses override this to supply the target logger.
            return null;
        }

        /// <summary>
        ///     Gets the attribute value within the Attributes dictionary.
        /// </summary>
        /// <param name="attributeName">Name of the attribute to find.</param>
        /// <returns>Found attribute value, otherwise null.</returns>
        protected string GetAttribute(string attributeName)
        {
            if (string.IsNullOrEmpty(attributeName))
            {
                return null;
            }

            foreach (DictionaryEntry attribute in Attributes)
            {
                // Keys are matched ignoring case, and the first matching entry wins.
                if (string.Compare(attribute.Key.ToString(), attributeName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return attribute.Value.ToString();
                }
            }

            return null;
        }

        private void LogToLine(TraceEventType eventType, object data)
        {
            var message = data.ToString();
            Log(eventType, message);
        }

        private void Log(TraceEventType eventType, string message)
        {
            // Only Error keeps its severity. Critical, Warning, Verbose and every other type are
            // logged at info level.
            switch (eventType)
            {
                case TraceEventType.Error:
                    Logger.Error(message);
                    break;
                case TraceEventType.Information:
                    Logger.Info(message);
                    break;
                default:
                    Logger.Info(message);
                    break;
            }
        }

        #endregion
    }
}
