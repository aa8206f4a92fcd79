using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using SeldaNix.Logging;
using SeldaNix.Logging.Core;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Logging.Log4Net;
using SeldaNix.Logging.Tracer;
using SeldaNix.MediaClient.Server.Interfaces;

namespace SeldaNix.MediaClient.Server.Managers
{
    /// <summary>
    /// Logging Manager for the application
    /// </summary>
    internal sealed class LoggingManager : AbstractLoggerManager, ILoggingManager
    {
        #region ILoggingManager Properties
        /// <summary>
        /// Gets the logging provider for the application
        /// </summary>
        /// <returns>a string identifying the logging provider</returns>
        public string LoggingProvider => GetLoggingName();

        /// <summary>
        /// The explicit interface member exposes the base class facade through ILoggingManager
        /// without adding a public member to this class.
        /// </summary>
        ILoggerFacade ILoggingManager.LoggerFacade => base.LoggerFacade;

        /// <summary>
        /// Gets/Sets the logging level for the application
        /// </summary>
        /// <returns>a value identifying the logging level</returns>
        public LogLevel LogLevel
        {
            // Reads from the active facade, not from the stored configuration, so the value is Off
            // when logging is disabled or not yet initialized.
            get => GetLogLevel();
            // Has no effect when the active facade is the disabled one, because SetLogLevel only
            // handles the trace and Log4Net facades.
            set => SetLogLevel(value);
        }

        /// <summary>
        /// Gets the logging configuration for the application
        /// </summary>
        /// <returns>A LoggingConfiguration instance</returns>
        public LoggingConfiguration Configuration => GetLoggingConfiguration();
        #endregion ILoggingManager Properties

        #region AbstractLoggerManager Methods
        /// <summary>
        /// Initialize the logging manager
        /// </summary>
        public override void Initialize()
        {
            // Parameterless initialization logs to the console only, at Info level, through the
            // trace provider.
            var configuration = new LoggingConfiguration()
            {
                IsLoggingEnabled = true,
                LogToConsole     = true,
                LogToFile        = false,
                LoggingProvider  = "TRACE",
                LoggingLevel     = LogLevel.Info
            };

            Initialize(configuration);
        }

        /// <summary>
        /// Initialize the logging manager with the provided configuration
        /// </summary>
        /// <param name="configuration">Initialization configuration</param>
        public override void Initialize(LoggingConfiguration configuration)
        {
            // A second call is ignored while initialized; call Deinitialize first to apply a new
            // configuration.
            if (IsInitialized)
                return;

            // A facade can be left over without IsInitialized being set, so it is torn down before
            // a new one is built.
            if (LoggerFacade != null)
                Deinitialize();

            if (configuration != null && (configuration.IsLoggingEnabled ?? false))
            {
                // The provider name is upper-cased so that "log4net" and "Log4Net" both select the
                // Log4Net branch.
                var loggingProvider = !string.IsNullOrEmpty(configuration.LoggingProvider) ? configuration.LoggingProvider.ToUpperInvariant() : string.Empty;

                if (!string.IsNullOrEmpty(loggingProvider))
                {
                    switch (loggingProvider)
                    {
                        case "LOG4NET":
                            LoggerFacade = InitializeLog4NETLogger(configuration);
                            break;

                        case "TRACE":
                        // Any unrecognized provider name falls back to the trace logger, so a typo
                        // never leaves logging switched off.
                        default:
                            LoggerFacade = InitializeTraceLogger(configuration);
                            break;
                    }
                }
            }

            // A null configuration, disabled logging or an empty provider name all end here with a
            // disabled facade, so LoggerFacade is never null after initialization.
            if (LoggerFacade == null)
            {
                LoggerFacade = new DisabledLoggerFacade();
                var entryAssembly = Assembly.GetEntryAssembly();
                // Trace is used directly because no logger facade is active at this point.
                Trace.WriteLine(entryAssembly != null ? $"[{entryAssembly.FullName}] - Logging is disabled..." : "[Application] - Logging is disabled...");
            }

            // The factory is cleared before the new facade is registered, so loggers created later
            // pick up this facade.
            LoggerFactory.ClearLoggerFacade();
            LoggerFactory.SetLoggerFacade(LoggerFacade);
            IsInitialized = true;
        }

        /// <summary>
        /// Deinitialize the logging manager
        /// </summary>
        public override void Deinitialize()
        {
            // The factory is released first so that nothing fetches the facade while it is being
            // disposed.
            LoggerFactory.ClearLoggerFacade();
            if (LoggerFacade != null)
            {
                // Each concrete facade type is disposed on its own branch; a facade of any other
                // type is dropped without being disposed.
                if (LoggerFacade is TraceLoggerFacade)  (LoggerFacade as TraceLoggerFacade)?.Dispose();
                if (LoggerFacade is Log4NetLoggerFacade) (LoggerFacade as Log4NetLoggerFacade)?.Dispose();
                if (LoggerFacade is DisabledLoggerFacade) (LoggerFacade as DisabledLoggerFacade)?.Dispose();
            }
            LoggerFacade = null;
            IsInitialized = false;
        }

        /// <summary>
        /// Gets the logging level for the application
        /// </summary>
        /// <returns>A LogLevel value</returns>
        public override LogLevel GetLogLevel()
        {
            if (LoggerFacade is TraceLoggerFacade)
            {
                var loggingFacade = LoggerFacade as TraceLoggerFacade;
                if (loggingFacade != null)
                    return (loggingFacade.Level);
            }

            if (LoggerFacade is Log4NetLoggerFacade)
            {
                var loggingFacade = LoggerFacade as Log4NetLoggerFacade;
                if (loggingFacade != null)
                    return (loggingFacade.Level);
            }

            // Off is reported for the disabled facade and whenever no facade is set.
            return LogLevel.Off;
        }

        /// <summary>
        /// Sets the logging level for the application
        /// </summary>
        /// <param name="level">application log level</param>
        public override void SetLogLevel(LogLevel level)
        {
            if (LoggerFacade is TraceLoggerFacade)  (LoggerFacade as TraceLoggerFacade)?.SetLogLevel(level);
            if (LoggerFacade is Log4NetLoggerFacade) (LoggerFacade as Log4NetLoggerFacade)?.SetLogLevel(level);
        }
        #endregion AbstractLoggerManager Methods

        /// <summary>
        /// Retrieves the logger provider name for the application
        /// </summary>
        /// <returns>an identifier representing the logger provider</returns>
        public string GetLoggingName()
        {
            if (LoggerFacade is TraceLoggerFacade)
            {
                var loggingFacade = LoggerFacade as TraceLoggerFacade;
                if (loggingFacade != null)
                    return (loggingFacade.Name);
            }

            if (LoggerFacade is Log4NetLoggerFacade)
            {
                var loggingFacade = LoggerFacade as Log4NetLoggerFacade;
                if (loggingFacade != null)
                    return (loggingFacade.Name);
            }

            // Returns an empty string when logging is disabled or not initialized.
            return string.Empty;
        }

        /// <summary>
        /// Retrieves a copy of the logging configuration for the application
        /// </summary>
        /// <returns>a LoggingConfiguration instance</returns>
        public LoggingConfiguration GetLoggingConfiguration()
        {
            if (LoggerFacade is TraceLoggerFacade)
            {
                var loggingFacade = LoggerFacade as TraceLoggerFacade;
                if (loggingFacade != null)
                    return (loggingFacade.Configuration?.DeepCopy() ?? new LoggingConfiguration());
            }

            if (LoggerFacade is Log4NetLoggerFacade)
            {
                var loggingFacade = LoggerFacade as Log4NetLoggerFacade;
                if (loggingFacade != null)
                    return (loggingFacade.Configuration?.DeepCopy() ?? new LoggingConfiguration());
            }

            // Callers always receive a non-null configuration, even when logging is disabled.
            return new LoggingConfiguration();
        }

        /// <summary>
        /// Create the base logging path if it doesn't exist
        /// </summary>
        /// <param name="logDirectory">Logging data path</param>
        private static void CreateBaseLogPath(string logDirectory)
        {
            // Failures are swallowed so that a directory that cannot be created never stops
            // startup; file logging may then fail inside the facade.
            try
            {
                var directory = new DirectoryInfo(logDirectory);
                if (!directory.Exists)
                {
                    directory.Create();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Initialize the trace-based logger
        /// </summary>
        /// <param name="configuration">Logging configuration</param>
        /// <returns>An instance of a logger facade object</returns>
        private static ILoggerFacade InitializeTraceLogger(LoggingConfiguration configuration)
        {
            if (configuration != null)
            {
                // The directory is created only when file logging is requested and a directory is
                // given.
                if (configuration.LogToFile ?? false)
                {
                    if (!string.IsNullOrEmpty(configuration.LoggingOutputDirectory))
                    {
                        CreateBaseLogPath(configuration.LoggingOutputDirectory);
                    }
                }
            }

            return new TraceLoggerFacade(configuration);
        }

        /// <summary>
        /// Initialize the Log4NET-based logger
        /// </summary>
        /// <param name="configuration">Logging configuration</param>
        /// <returns>An instance of a logger facade object</returns>
        private static ILoggerFacade InitializeLog4NETLogger(LoggingConfiguration configuration)
        {
            if (configuration != null)
            {
                if (configuration.LogToFile ?? false)
                {
                    if (!string.IsNullOrEmpty(configuration.LoggingOutputDirectory))
                    {
                        CreateBaseLogPath(configuration.LoggingOutputDirectory);
                    }
                }
            }

            return new Log4NetLoggerFacade(configuration);
        }
    }
}
