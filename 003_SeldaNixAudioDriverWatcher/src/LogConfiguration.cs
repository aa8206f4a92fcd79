using SeldaNix.Common.App.Config;
using SeldaNix.Logging.Core;
using System;
using System.Diagnostics;

namespace SeldaNix.AudioDriver.Watcher
{
    /// <summary>
    /// Logging configuration class specific to Audio Driver Watcher module
    /// </summary>
    public sealed class LogConfiguration : LoggingConfiguration
    {
        // ---------------------------------------------------------------------------------------------------------
        // constant private members 
        // ---------------------------------------------------------------------------------------------------------
        // log file name
        private const string LogFileName = "SeldaNix-Win-AudioWatcher";

        // logging provider name
        private const string LoggingProviderName = "LOG4NET";

        /// <summary>
        /// class constructor
        /// </summary>
        public LogConfiguration()
        {
            // fill-in the configuration members
            IsLoggingEnabled = true;
            LoggingProvider = LoggingProviderName;
            LoggingOutputDirectory = ApplicationConstants.BaseLogPath;
            LoggingLevel = LogLevel.Info;
            // Each entry is flushed at once, so the log stays complete if the process is killed.
            AutoFlush = true;
            // Logging is configured from these members only; no config file is read.
            UseConfigFile = false;
            LogToFile = true;
            DefaultPatternLayout = "%utcdate{yyyy-MM-ddTHH:mm:ss:ffff} | %-3thread | %-7level | %logger | --> %message %newline";
        }

        /// <summary>
        /// provides the log file name; a UTC timestamp and the current process id are appended to the base name
        /// </summary>
        public override string GenerateLoggingOutputFileName()
        {
            // Hyphens replace the colons of the log pattern so the timestamp is valid in a Windows
            // file name, e.g. "2024-05-01T09-30-00".
            string timestamp = DateTime.UtcNow.ToString("yyyy-MM-ddTHH-mm-ss");
            // The process id keeps two watchers started in the same second from writing to one
            // file, e.g. "SeldaNix-Win-AudioWatcher-2024-05-01T09-30-00[4120].log".
            return string.Format("{0}-{1}[{2}].log", LogFileName, timestamp, Process.GetCurrentProcess().Id);
        }
    }
}
