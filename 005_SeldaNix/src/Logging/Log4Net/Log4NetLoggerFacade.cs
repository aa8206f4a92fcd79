using System;
using System.IO;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using log4net.Repository;
using log4net.Repository.Hierarchy;
using SeldaNix.Logging.Core;
using SeldaNix.Logging.Exceptions;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.Logging.Log4Net
{
    /// <summary>
    /// Hands out loggers of one log4net repository, named by LoggingRepository. The repository is
    /// configured from the log4net config file when UseConfigFile is set and the file exists,
    /// otherwise from the configuration: a rolling log file when LogToFile is set, or when
    /// UseConfigFile is set and the config file is absent, and the console when LogToConsole is set.
    /// </summary>
    public class Log4NetLoggerFacade : ILoggerFacade, IDisposable
    {
        #region Construction and destruction

        private const string DefaultRepositoryName = "SeldaNix";
        private const string DefaultLoggerName = "Log4NetLogger";
        private const string DefaultPatternLayout = "%utcdate{yyyy-MM-ddTHH:mm:ss:ffff} | %-3thread | %-7level | %logger | --> %message %newline";

        private readonly ILoggerRepository repository;
        private bool disposeValue;

        public Log4NetLoggerFacade()
            : this(null)
        {
        }

        /// <param name="configuration">Logging configuration; it is copied, null gives the defaults.</param>
        /// <exception cref="LogConfigurationException">The repository could not be configured.</exception>
        public Log4NetLoggerFacade(LoggingConfiguration configuration)
        {
            this.Configuration = configuration?.DeepCopy() ?? new LoggingConfiguration();

            try
            {
                var name = string.IsNullOrWhiteSpace(this.Configuration.LoggingRepository)
                    ? DefaultRepositoryName
                    : this.Configuration.LoggingRepository;

                // A repository of the same name is reused: its earlier configuration is dropped.
                this.repository = LogManager.GetAllRepositories().FirstOrDefault(item => item.Name == name)
                    ?? LogManager.CreateRepository(name);
                this.repository.ResetConfiguration();

                if (!this.ConfigureFromFile())
                {
                    this.ConfigureFromSettings();
                }

                this.SetLogLevel(this.Configuration.LoggingLevel);
            }
            catch (Exception exception)
            {
                throw new LogConfigurationException("Failed to configure log4net logger", exception);
            }
        }

        ~Log4NetLoggerFacade()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (this.disposeValue)
            {
                return;
            }

            try
            {
                // Shutdown flushes and closes the appenders, so the log file is released.
                if (disposing)
                {
                    this.repository?.Shutdown();
                }
            }
            finally
            {
                this.disposeValue = true;
            }
        }

        #endregion

        #region Properties

        public LoggingConfiguration Configuration { get; }

        public LogLevel Level { get; private set; } = LogLevel.Off;

        public string Name => "LOG4NET";

        #endregion

        #region ILoggerFacade Members

        public bool IsEnabledFor(object level) => LogLevel.IsEnabledFor(this.Level, LogLevel.ConvertFromObject(level));

        public bool IsVerboseEnabled() => LogLevel.IsEnabledFor(this.Level, LogLevel.Verbose);

        public bool IsTraceEnabled() => LogLevel.IsEnabledFor(this.Level, LogLevel.Trace);

        public bool IsDebugEnabled() => LogLevel.IsEnabledFor(this.Level, LogLevel.Debug);

        public bool IsInfoEnabled() => LogLevel.IsEnabledFor(this.Level, LogLevel.Info);

        public bool IsWarnEnabled() => LogLevel.IsEnabledFor(this.Level, LogLevel.Warn);

        public bool IsErrorEnabled() => LogLevel.IsEnabledFor(this.Level, LogLevel.Error);

        public bool IsFatalEnabled() => LogLevel.IsEnabledFor(this.Level, LogLevel.Fatal);

        public ILogger GetLogger() => this.GetLogger(DefaultLoggerName);

        public ILogger GetLogger(string name)
        {
            var loggerName = string.IsNullOrWhiteSpace(name) ? DefaultLoggerName : name.Trim();
            return new Log4NetLogger(LogManager.GetLogger(this.repository.Name, loggerName).Logger);
        }

        /// <summary>
        /// Sets the level of the repository's root logger, which every logger of this facade
        /// inherits.
        /// </summary>
        public void SetLogLevel(LogLevel level)
        {
            if (level == null)
            {
                return;
            }

            ((Hierarchy)this.repository).Root.Level = Log4NetLogger.ToLog4NetLevel(level);
            ((Hierarchy)this.repository).RaiseConfigurationChanged(EventArgs.Empty);
            this.Level = level;
        }

        #endregion

        #region Helpers

        private bool ConfigureFromFile()
        {
            if (this.Configuration.UseConfigFile != true ||
                string.IsNullOrWhiteSpace(this.Configuration.LoggingConfigFileName))
            {
                return false;
            }

            var file = new FileInfo(Path.Combine(this.Configuration.LoggingConfigDirectory ?? string.Empty,
                                                 this.Configuration.LoggingConfigFileName));
            if (!file.Exists)
            {
                return false;
            }

            if (this.Configuration.WatchLoggingConfig == true)
            {
                XmlConfigurator.ConfigureAndWatch(this.repository, file);
            }
            else
            {
                XmlConfigurator.Configure(this.repository, file);
            }

            return true;
        }

        private void ConfigureFromSettings()
        {
            var hierarchy = (Hierarchy)this.repository;
            var pattern = string.IsNullOrEmpty(this.Configuration.DefaultPatternLayout)
                ? DefaultPatternLayout
                : this.Configuration.DefaultPatternLayout;

            if (this.Configuration.LogToFile == true || this.Configuration.UseConfigFile == true)
            {
                var appender = new RollingFileAppender
                {
                    Name = "RollingFile",
                    File = this.Configuration.GenerateLoggingOutputFilePath(),
                    AppendToFile = true,
                    ImmediateFlush = this.Configuration.AutoFlush ?? true,
                    MaximumFileSize = this.Configuration.MaximumFileSize,
                    MaxSizeRollBackups = this.Configuration.MaxRollingCount,
                    RollingStyle = ToRollingMode(this.Configuration.RollingMode),
                    StaticLogFileName = true,
                    LockingModel = new FileAppender.MinimalLock(),
                    Layout = CreateLayout(pattern)
                };
                appender.ActivateOptions();
                hierarchy.Root.AddAppender(appender);
            }

            if (this.Configuration.LogToConsole == true)
            {
                var appender = new ConsoleAppender { Name = "Console", Layout = CreateLayout(pattern) };
                appender.ActivateOptions();
                hierarchy.Root.AddAppender(appender);
            }

            hierarchy.Configured = true;
        }

        private static PatternLayout CreateLayout(string pattern)
        {
            var layout = new PatternLayout(pattern);
            layout.ActivateOptions();
            return layout;
        }

        private static RollingFileAppender.RollingMode ToRollingMode(string mode)
        {
            switch (mode?.Trim().ToUpperInvariant())
            {
                case "SIZE":
                    return RollingFileAppender.RollingMode.Size;
                case "DATE":
                    return RollingFileAppender.RollingMode.Date;
                case "ONCE":
                    return RollingFileAppender.RollingMode.Once;
                default:
                    return RollingFileAppender.RollingMode.Composite;
            }
        }

        #endregion
    }
}
