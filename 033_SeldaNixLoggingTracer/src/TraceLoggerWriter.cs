/*
 * Holds the output settings shared by the facade and its loggers, and turns one log call into a
 * single formatted line sent through Trace.WriteLine. Settings start at Info level with the
 * default pattern and timestamp format. The level setter ignores null and the string setters
 * ignore empty input, so the previous value is kept.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using SeldaNix.Logging.Core;
using SeldaNix.Logging.Exceptions;

namespace SeldaNix.Logging.Tracer
{
    public sealed class TraceLoggerWriter
    {
        private const string DefaultPatternLayout = "{0:u} | {1,7} | [{2}] | --> {3}";
        private const string DefaultTimestampFormat = "yyyy-MM-ddTHH:mm:ss:ffff";
        public LogLevel Level { get; private set; } = LogLevel.Info;
        public string PatternLayout { get; private set; } = DefaultPatternLayout;
        public bool UseUtcTimestamp { get; private set; } = true;
        public string TimestampFormat { get; private set; } = DefaultTimestampFormat;

        public TraceLoggerWriter()
        {
        }

        internal void SetLogLevel(LogLevel level)
        {
            if (level == null) return;

            Level = level;
        }

        internal void SetPatternLayout(string patternLayout)
        {
            if (string.IsNullOrEmpty(patternLayout)) return;

            PatternLayout = patternLayout;
        }

        internal void SetUseUtcTimestamp(bool value)
        {
            UseUtcTimestamp = value;
        }

        internal void SetTimestampFormat(string timestampFormat)
        {
            if (string.IsNullOrEmpty(timestampFormat)) return;

            TimestampFormat = timestampFormat;
        }

        /// <summary>
        /// Messages that are null or empty, arrive while Level is Off, or rank below Level are
        /// dropped before any formatting.
        /// </summary>
        internal void WriteLog(LogLevel level, string loggerName, string message)
        {
            if (string.IsNullOrEmpty(message))
                return;

            // logging off? Don't log
            if (this.Level == LogLevel.Off) return;
            // should the target message be logged
            if (level < this.Level) return;

            var timestamp = (UseUtcTimestamp) ?
                            DateTime.UtcNow.ToString(TimestampFormat, CultureInfo.InvariantCulture) :
                            DateTime.Now.ToString(TimestampFormat, CultureInfo.InvariantCulture);

            // Arguments fill the pattern as timestamp, upper-cased level text, logger name and
            // message. With the default pattern, the {1,7} slot right-aligns the level to seven
            // characters, so a level printed as Warn becomes "   WARN".
            var logMessage = string.Format(CultureInfo.InvariantCulture, PatternLayout, timestamp, level.ToString().ToUpper(CultureInfo.InvariantCulture), loggerName, message);
            if (String.IsNullOrWhiteSpace(logMessage))
            {
                return;
            }

            Trace.WriteLine(logMessage);
        }
    }
}
