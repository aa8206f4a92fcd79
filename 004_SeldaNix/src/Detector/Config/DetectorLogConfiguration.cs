using SeldaNix.Detector.Detector;
using SeldaNix.Logging.Core;
using System;
using SeldaNix.Common.App.Config;

namespace SeldaNix.Detector.Config
{
    public sealed class DetectorLogConfiguration : LoggingConfiguration
    {
        /// <summary>
        /// By default, log will be written in Detector log file.
        /// Constructor is overloaded to facilitate Watcher logging in separate file.
        /// </summary>
        public DetectorLogConfiguration() : this(string.Empty)
        {
        }

        /// <summary>
        /// Constructor to create separate log file for watcher.
        /// </summary>
        /// <param name="detectorExeType">Determines process type for log file</param>
        public DetectorLogConfiguration(string detectorExeType)
        {
            // An empty type gives the detector log file.
            LoadConfiguration(detectorExeType);
        }

        /// <summary>
        /// Gets configuration from app settings file.
        /// </summary>
        /// <param name="detectorExeType"></param>
        public void LoadConfiguration(string detectorExeType)
        {
            IsLoggingEnabled = Properties.Settings.Default.IsLoggingEnabled;
            LoggingProvider = Properties.Settings.Default.LoggingProvider.ToUpperInvariant();
            LoggingOutputDirectory = Properties.Settings.Default.LoggingOutputDirectory;
            LoggingOutputFileName = Properties.Settings.Default.LoggingOutputFileNameDetector;
            LoggingLevel = LogLevel.Convert(Properties.Settings.Default.LoggingLevel);
            AutoFlush = Properties.Settings.Default.LoggingAutoFlush;
            
            // Only the LOG4NET provider, compared case-insensitively, takes its settings from a
            // config file.
            if (string.Compare("LOG4NET", LoggingProvider, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                UseConfigFile = true;
            }

            // With no configured directory, logs go under the application's base log path.
            if (string.IsNullOrEmpty(LoggingOutputDirectory))
            {
                LoggingOutputDirectory = ApplicationConstants.BaseLogPath;
            }
             
            // Any non-empty type other than "WATCHER" (App passes "Watcher"; case is ignored) falls
            // back to the detector file name.
            if (!string.IsNullOrEmpty(detectorExeType))
            {
                if (string.Equals(detectorExeType, "WATCHER", StringComparison.OrdinalIgnoreCase))
                {
                    LoggingOutputFileName = Properties.Settings.Default.LoggingOutputFileNameWatcher;
                } else
                {
                    LoggingOutputFileName = Properties.Settings.Default.LoggingOutputFileNameDetector;
                }
            }
        }
    }
}
