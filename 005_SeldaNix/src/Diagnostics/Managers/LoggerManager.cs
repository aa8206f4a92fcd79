/*
 * Chooses and installs the logger facade from a LoggingConfiguration. Initialize picks the TRACE
 * or LOG4NET facade, or a DisabledLoggerFacade when logging is off or no provider is named, then
 * registers it with LoggerFactory. Deinitialize unregisters and disposes the facade and clears
 * IsInitialized, which is what allows Initialize to run again. Getting and setting the level both
 * dispatch on the concrete facade type. Both file-capable providers first try to create the output
 * directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

using SeldaNix.Diagnostics.Interfaces;
using SeldaNix.Logging;
using SeldaNix.Logging.Core;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Logging.Log4Net;
using SeldaNix.Logging.Tracer;

namespace SeldaNix.Diagnostics.Managers
{
    public class LoggerManager
        : AbstractLoggerManager, ILoggerManager
    {
        #region Construction

        /// <summary>
        /// Default setup is console logging at Info through the TRACE provider. LogToFile is not
        /// set here, so no directory is created.
        /// </summary>
        public override void Initialize()
        {
            var configuration = new LoggingConfiguration
            {
                IsLoggingEnabled   = true,
                LogToConsole       = true,
                LoggingProvider    = "TRACE",
                LoggingLevel       = LogLevel.Info
            };

            this.Initialize(configuration: configuration);
        }

        public override void Initialize(LoggingConfiguration configuration)
        {
            // A second call returns here even with a different configuration; call Deinitialize
            // first to switch providers.
            if (this.IsInitialized)
            {
                return;
            }

            // Any facade still held is unregistered and disposed before a new one replaces it.
            if (this.LoggerFacade != null)
            {
                this.Deinitialize();
            }

            if (configuration != null)
            {
                // IsLoggingEnabled is nullable; both null and false fall through to the disabled
                // facade below.
                if (configuration.IsLoggingEnabled != null)
                {
                    if (configuration.IsLoggingEnabled.Value)
                    {
                        // The name is upper-cased before matching, so "log4net" and "Log4Net" both
                        // select log4net.
                        var provider = string.IsNullOrEmpty(value: configuration.LoggingProvider)
                            ? string.Empty
                            : configuration.LoggingProvider.ToUpperInvariant();

                        if (!string.IsNullOrEmpty(value: provider))
                        {
                            switch (provider)
                            {
                                case "LOG4NET":
                                    this.LoggerFacade = InitializeLog4NETLogger(configuration);
                                    break;
                                // Any non-empty name other than LOG4NET, including an unknown one,
                                // gets the trace facade; only an empty provider leads to the
                                // disabled facade.
                                case "TRACE":
                                default:
                                    this.LoggerFacade = InitializeTraceLogger(configuration);
                                    break;
                            }
                        }
                    }
                }
            }

            // Reached when the configuration is null, logging is not enabled, or the provider is
            // empty. Because both provider helpers return a new object, LoggerFacade is never null
            // after this block.
            if (this.LoggerFacade == null)
            {
                this.LoggerFacade = new DisabledLoggerFacade();
                Trace.WriteLine(message: $"[{Assembly.GetEntryAssembly()?.FullName}] - Logging is disabled...");
            }

            // Clears whatever facade LoggerFactory held before registering this one.
            LoggerFactory.ClearLoggerFacade();
            LoggerFactory.SetLoggerFacade(facade: this.LoggerFacade);

            // Set only after registration, so the early-return guard sees a complete setup.
            this.IsInitialized = true;
        }

        /// <summary>
        /// Unregisters before disposing, so the factory is not left holding a disposed facade.
        /// </summary>
        public override void Deinitialize()
        {
            LoggerFactory.ClearLoggerFacade();

            // Each of the three known facade types is disposed; a facade of any other type is
            // simply dropped.
            switch (this.LoggerFacade)
            {
                case TraceLoggerFacade traceLoggerFacade:
                    traceLoggerFacade.Dispose();
                    break;
                case Log4NetLoggerFacade log4NetLoggerFacade:
                    log4NetLoggerFacade.Dispose();
                    break;
                case DisabledLoggerFacade disabledLoggerFacade:
                    disabledLoggerFacade.Dispose();
                    break;
            }

            // Clearing both fields lets the next Initialize run in full instead of returning
            // early.
            this.LoggerFacade = null;
            this.IsInitialized = false;
        }

        #endregion

        #region Methods

        /// <summary>
        /// A DisabledLoggerFacade, or no facade at all, reports Off.
        /// </summary>
        public override LogLevel GetLogLevel()
        {
            switch (this.LoggerFacade)
            {
                case TraceLoggerFacade traceLoggerFacade:
                    return traceLoggerFacade.Level;
                case Log4NetLoggerFacade log4NetLoggerFacade:
                    return log4NetLoggerFacade.Level;
            }

            return LogLevel.Off;
        }

        /// <param name="level"> The new logging level to set. </param>
        public override void SetLogLevel(LogLevel level)
        {
            // Only the trace and log4net facades accept a level. For the disabled facade or none
            // the call does nothing, so GetLogLevel keeps returning Off.
            switch (this.LoggerFacade)
            {
                case TraceLoggerFacade traceLoggerFacade:
                    traceLoggerFacade.SetLogLevel(level: level);
                    break;
                case Log4NetLoggerFacade log4NetLoggerFacade:
                    log4NetLoggerFacade.SetLogLevel(level: level);
                    break;
                default:
                    return;
            }
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Errors are written to Trace and swallowed, so initialization continues even when the
        /// directory cannot be created.
        /// </summary>
        private static void CreateBaseLogPath(string logDirectory)
        {
            try
            {
                // The DirectoryInfo is constructed inside the try, so an invalid path is reported
                // the same way as a failed create.
                var info = new DirectoryInfo(path: logDirectory);

                if (!info.Exists)
                {
                    info.Create();
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(message: $"Failed to create logging output directory [{logDirectory}] - {exception}");
            }
        }

        /// <returns> 
        /// A logger wrapper class that implements a minimal set of interfaces 
        /// that are comprehensible to external components. 
        /// </returns>
        private static ILoggerFacade InitializeTraceLogger(LoggingConfiguration configuration)
        {
            // The directory is created only when LogToFile is explicitly true and a directory is
            // given; a null LogToFile or configuration skips it.
            if (configuration != null)
            {
                if (configuration.LogToFile != null)
                {
                    if (configuration.LogToFile.Value && !string.IsNullOrEmpty(value: configuration.LoggingOutputDirectory))
                    {
                        // Create the desired base path is not exists:
                        CreateBaseLogPath(logDirectory: configuration.LoggingOutputDirectory);
                    }
                }
            }

            // The configuration is passed on unchanged.
            return new TraceLoggerFacade(configuration: configuration);
        }

        /// <param name="configuration"> Optional logging initialization parameters that can be passed in instead
        /// of using a configuration file. </param>
        /// <returns> 
        /// A logger wrapper class that implements a minimal set of interfaces 
        /// that are comprehensible to external components. 
        /// </returns>
        private static ILoggerFacade InitializeLog4NETLogger(LoggingConfiguration configuration)
        {
            // Same directory rule as the trace provider: only when LogToFile is explicitly true
            // and a directory is given.
            if (configuration != null)
            {
                if (configuration.LogToFile != null)
                {
                    if (configuration.LogToFile.Value && !string.IsNullOrEmpty(value: configuration.LoggingOutputDirectory))
                    {
                        // Create the desired base path is not exists:
                        CreateBaseLogPath(logDirectory: configuration.LoggingOutputDirectory);
                    }
                }
            }

            return new Log4NetLoggerFacade(configuration: configuration);
        }
        #endregion

        #region Properties [ILoggerManager]

        /// <summary>
        /// These explicit implementations expose the class's own members to callers holding an
        /// ILoggerManager.
        /// </summary>
        bool ILoggerManager.IsInitialized => this.IsInitialized;

        LogLevel ILoggerManager.Level => this.Level;

        ILoggerFacade ILoggerManager.LoggerFacade => this.LoggerFacade;
        #endregion
    }
}
