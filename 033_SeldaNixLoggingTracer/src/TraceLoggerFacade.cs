/*
 * Sets up trace logging from a LoggingConfiguration and hands out TraceLogger instances that all
 * share one TraceLoggerWriter. The constructor takes a DeepCopy of the configuration and runs
 * Initialize, which pushes the level, pattern and timestamp format into the writer. When LogToFile
 * is true, Initialize also opens a file and adds a TextWriterTraceListener to the process-wide
 * Trace.Listeners. Level and the Is*Enabled checks read the writer on each call, so SetLogLevel
 * affects every logger already handed out.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using SeldaNix.Logging.Core;
using SeldaNix.Logging.Exceptions;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.Logging.Tracer
{
    [System.ComponentModel.Localizable(false)]
    public class TraceLoggerFacade : ILoggerFacade, IDisposable
    {
        #region construction and destruction

        public LoggingConfiguration Configuration { get; }

        private TraceLogger defaultLogger;
        /// <summary>
        /// Set once Dispose has run, even if cleanup threw, so later calls return at once.
        /// </summary>
        private bool disposeValue;
        public LogLevel Level => GetLogLevel();

        private readonly TraceLoggerWriter logWriter;
        /// <summary>
        /// Set only when file output is enabled; otherwise it stays null and Dispose has nothing to
        /// release.
        /// </summary>
        private TraceListener textWriterTracer;

        public TraceLoggerFacade()
            : this(null)
        {
        }

        /// <summary>
        /// Constructs named instance of tracing facade
        /// </summary>
        /// <param name="configuration">Tracing configuration</param>
        public TraceLoggerFacade(LoggingConfiguration configuration)
        {
            // A null argument gives a new default LoggingConfiguration, so Configuration is never
            // null after this line.
            this.Configuration = configuration?.DeepCopy() ?? new LoggingConfiguration();

            logWriter = new TraceLoggerWriter();

            // Must run after the writer exists, because Initialize writes settings into it; any
            // failure there makes the constructor throw.
            Initialize();
        }

        private void Dispose(bool disposing)
        {
            if (disposeValue) return;
            try
            {
                // Listener cleanup runs only from Dispose(); on the finalizer path other managed
                // objects may already be finalized, so they are left alone.
                if (disposing && textWriterTracer != null)
                {
                    textWriterTracer.Flush();
                    textWriterTracer.Close();
                    // The listener lives in the static Trace.Listeners collection, so it is
                    // removed here; otherwise Trace output from elsewhere in the process would
                    // still be routed to it.
                    Trace.Listeners.Remove(textWriterTracer);

                    textWriterTracer.Dispose();
                    textWriterTracer = null;
                    defaultLogger = null;
                }
            }
            finally
            {
                disposeValue = true;
            }
        }

        ~TraceLoggerFacade()
        {
            Dispose(false);
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion construction and destruction

        #region ILoggerFacade Members

        public string Name
        {
            get { return TraceLoggerConstants.FacadeName; }
        }

        public bool IsEnabledFor(object level)
        {
            var logLevel = LogLevel.ConvertFromObject(level);
            return LogLevel.IsEnabledFor(Level, logLevel);
        }

        public bool IsVerboseEnabled()
        {
            return LogLevel.IsEnabledFor(Level, LogLevel.Verbose);
        }

        public bool IsTraceEnabled()
        {
            return LogLevel.IsEnabledFor(Level, LogLevel.Trace);
        }

        public bool IsDebugEnabled()
        {
            return LogLevel.IsEnabledFor(Level, LogLevel.Debug);
        }

        public bool IsInfoEnabled()
        {
            return LogLevel.IsEnabledFor(Level, LogLevel.Info);
        }

        public bool IsWarnEnabled()
        {
            return LogLevel.IsEnabledFor(Level, LogLevel.Warn);
        }

        public bool IsErrorEnabled()
        {
            return LogLevel.IsEnabledFor(Level, LogLevel.Error);
        }

        public bool IsFatalEnabled()
        {
            return LogLevel.IsEnabledFor(Level, LogLevel.Fatal);
        }

        public ILogger GetLogger()
        {
            return defaultLogger ?? (defaultLogger = new TraceLogger(logWriter));
        }

        public ILogger GetLogger(string name)
        {
            // Each call builds a new logger, so two loggers with the same name are separate
            // objects that share one writer.
            return new TraceLogger(name, logWriter);
        }

        /// <summary>
        /// Reset log level
        /// </summary>
        /// <param name="level">Level to reset to</param>
        public void SetLogLevel(LogLevel level)
        {
            logWriter?.SetLogLevel(level);
        }
        #endregion ILoggerFacade Members


        #region Private members

        /// <summary>
        /// Intializing the trace logger based on configurations
        /// </summary>
        private void Initialize()
        {
            if (Configuration == null) return;

            try
            {
                this.logWriter.SetLogLevel(Configuration.LoggingLevel);

                // An empty configured pattern falls back to the default; an empty timestamp format
                // is ignored by the writer, which keeps its own default.
                var patternLayout = string.IsNullOrEmpty(Configuration.DefaultPatternLayout) ?
                                    TraceLoggerConstants.DefaultPatternLayout :
                                    Configuration.DefaultPatternLayout;

                this.logWriter.SetPatternLayout(patternLayout);
                this.logWriter.SetTimestampFormat(Configuration.DefaultTimestampFormat);

                // A null LogToFile counts as false, so file output happens only when it is
                // explicitly true.
                if (Configuration.LogToFile == null || !Configuration.LogToFile.Value)
                    return;

                // generate trace logs in file
                var fileLocation = Configuration.GenerateLoggingOutputDirectory();

                var fileDirectoryInfo = new DirectoryInfo(fileLocation);
                if (!fileDirectoryInfo.Exists)
                {
                    fileDirectoryInfo.Create();
                }

                var fileName = Configuration.GenerateLoggingOutputFileName();
                // The second argument opens the file in append mode, so entries already in a file
                // of the same name are kept.
                var textWriter = new StreamWriter(Path.Combine(fileLocation, fileName), true);

                textWriterTracer = new TextWriterTraceListener(textWriter, TraceLoggerConstants.DefaultLoggerName);
                // Adding to the static Trace.Listeners sends every Trace.WriteLine in the process
                // to this file, not only messages from this facade.
                Trace.Listeners.Add(textWriterTracer);
            }
            catch (Exception ex)
            {
                // The error is written to the existing Trace listeners before being wrapped and
                // rethrown, so it is recorded even though construction fails.
                Trace.WriteLine($"Failed to create tracer log file with error: {ex}");
                throw new LogConfigurationException("Failed to configure trace logger", ex);
            }
        }

        private LogLevel GetLogLevel()
        {
            if (logWriter == null) return LogLevel.Off;

            return logWriter.Level;
        }

        #endregion Private members
    }
}
