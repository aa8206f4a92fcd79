using System.Diagnostics;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Logging.Core;
using SeldaNix.Logging.Log4Net;

namespace SeldaNix.Config
{
    /// <summary>
    /// Base implementation for Trace Listener objects
    /// </summary>
    public sealed class ReactNativeTraceListener : LoggingBridgeTraceListener
    {
        /// <summary>
        /// Logger Facade Reference
        /// </summary>
        private ILoggerFacade loggerFacade;

        /// <summary>
        /// Used for storing the source
        /// </summary>
        private string sourceValue;

        /// <summary>
        /// Base File Name Logging reference
        /// </summary>
        private string baseFileName;

        // Overrides

        /// <inheritdoc />
        protected override string[] GetSupportedAttributes() =>
            new[] {"Source", "BaseFileName"};

        /// <inheritdoc />
        protected override ILogger CreateLogger()
        {
            // The facade is stored in a field so it stays referenced for as long as the listener
            // lives.
            loggerFacade = GetLoggetFacade();
            return loggerFacade.GetLogger(Source);
        }

        // Get & Set

        /// <summary>
        /// Indicates the source module of logging history
        /// </summary>
        public string Source
        {
            get
            {
                // A null or empty value is read again from the configured attribute on each
                // access, so an empty assignment falls back to the attribute.
                if (string.IsNullOrEmpty(sourceValue))
                {
                    sourceValue = GetAttribute("Source");
                }

                return sourceValue;
            }
            set => sourceValue = value;
        }

        /// <summary>
        /// Indicates the file name of created log file
        /// </summary>
        public string BaseFileName
        {
            get
            {
                if (string.IsNullOrEmpty(baseFileName))
                {
                    baseFileName = GetAttribute("BaseFileName");
                }

                return baseFileName;
            }
            set => baseFileName = value;
        }

        /// <summary>
        /// Get LoggetFacade in configuration
        /// </summary>
        /// <returns></returns>
        private Log4NetLoggerFacade GetLoggetFacade()
        {
            // Each listener builds its own log4net repository named after its source and skips the
            // config file, so its output stays separate from the main application log.
            var loggingConfiguration = new ApplicationLogConfiguration
            {
                LoggingRepository = Source,
                IsLoggingEnabled = true,
                LoggingProvider = "LOG4NET",
                LogToFile = true,
                LogToConsole = false,
                DefaultPatternLayout = "%utcdate{yyyy-MM-ddTHH:mm:ss:ffff} | %-3thread | %-7level | %logger | --> %message %newline",
                LoggingOutputFileName = GetLogFileName(),
                UseConfigFile = false,
                MaxRollingCount = 2,
                LoggingLevel = LogLevel.All
            };

            return new Log4NetLoggerFacade(loggingConfiguration);
        }

        /// <summary>
        /// Get LogFileName for create file
        /// </summary>
        /// <returns></returns>
        private string GetLogFileName()
        {
            // The *.log format is for compatible with Logging Facade (use diving flag)
            return string.IsNullOrEmpty(BaseFileName) ? "Trace.Log" : BaseFileName + ".Log";
        }
    }
}
