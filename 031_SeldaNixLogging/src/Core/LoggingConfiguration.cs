#region References

using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using SeldaNix.Logging.Core;

#endregion

namespace SeldaNix.Logging.Core
{
    /// <summary>
    ///     Defines loggings configuration.
    /// </summary>
    public class LoggingConfiguration
    {
        /// <summary>
        ///     Creates the empty logging configuration.
        /// </summary>
        /// <returns></returns>
        public static LoggingConfiguration CreateEmptyLoggingConfiguration()
        {
            // Nullable members are set to null here, unlike the property defaults used by the
            // constructor. MaxRollingCount is an int and cannot be null, so it gets int.MinValue
            // instead.
            return new LoggingConfiguration
            {
                IsLoggingEnabled = null,
                LoggingProvider = null,
                LoggingRepository = null,
                UseConfigFile = null,
                WatchLoggingConfig = null,
                LoggingConfigDirectory = null,
                LoggingConfigFileName = null,
                LoggingOutputDirectory = null,
                LoggingOutputFileName = null,
                LoggingLevel = null,
                MaximumFileSize = null,
                RollingMode = null,
                MaxRollingCount = int.MinValue,
                AutoFlush = null,
                DefaultPatternLayout = null,
                UseUtcTimestamp = null,
                DefaultTimestampFormat = null,
                LogToFile = null,
                LogToConsole = null
            };
        }

        #region Properties

        /// <summary>
        ///     Enables or disables the logger.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is logging enabled; otherwise, <c>false</c>.
        /// </value>
        public virtual bool? IsLoggingEnabled { get; set; } = false;

        /// <summary>
        ///     Gets or sets the logging provider.
        /// </summary>
        /// <value>
        ///     The logging provider.
        /// </value>
        public virtual string LoggingProvider { get; set; } = string.Empty;

        /// <summary>
        ///     Gets or sets the logging repository.
        /// </summary>
        /// <value>
        ///     The logging repository.
        /// </value>
        public virtual string LoggingRepository { get; set; } = string.Empty;

        /// <summary>
        ///     Gets or sets a value indicating whether [use configuration file].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [use configuration file]; otherwise, <c>false</c>.
        /// </value>
        public virtual bool? UseConfigFile { get; set; } = false;

        /// <summary>
        ///     Gets or sets a value indicating whether [watch logging configuration].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [watch logging configuration]; otherwise, <c>false</c>.
        /// </value>
        public virtual bool? WatchLoggingConfig { get; set; } = false;

        /// <summary>
        ///     Gets or sets the logging config directory.
        /// </summary>
        /// <value>
        ///     The logging config directory.
        /// </value>
        public virtual string LoggingConfigDirectory { get; set; } = string.Empty;

        /// <summary>
        ///     Gets or sets the logging config file name.
        /// </summary>
        /// <value>
        ///     The logging config file name.
        /// </value>
        public virtual string LoggingConfigFileName { get; set; } = string.Empty;

        /// <summary>
        ///     Gets or sets the output directory.
        /// </summary>
        /// <value>
        ///     The output directory.
        /// </value>
        public virtual string LoggingOutputDirectory { get; set; } = string.Empty;

        /// <summary>
        ///     Gets or sets the output file name.
        /// </summary>
        /// <value>
        ///     The output file name.
        /// </value>
        public virtual string LoggingOutputFileName { get; set; } = string.Empty;

        /// <summary>
        ///     Gets or sets the logging level.
        /// </summary>
        /// <value>
        ///     The logging level.
        /// </value>
        public virtual LogLevel LoggingLevel { get; set; } = LogLevel.Info;

        /// <summary>
        ///     Gets or sets the maximum size of the file, default value is 10MB.
        /// </summary>
        /// <value>
        ///     The maximum size of the file.
        /// </value>
        public virtual string MaximumFileSize { get; set; } = "10MB";

        /// <summary>
        ///     Gets or sets the rolling mode.
        /// </summary>
        /// <value>
        ///     The rolling mode.
        /// </value>
        public virtual string RollingMode { get; set; } = "COMPOSITE";

        /// <summary>
        ///     Gets or sets the maximum rolling count.
        /// </summary>
        /// <value>
        ///     The maximum rolling count.
        /// </value>
        public virtual int MaxRollingCount { get; set; } = 10;

        /// <summary>
        ///     Gets or sets a value indicating whether [automatic flush].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [automatic flush]; otherwise, <c>false</c>.
        /// </value>
        public virtual bool? AutoFlush { get; set; } = true;

        /// <summary>
        ///     Gets or sets the default pattern layout.
        /// </summary>
        /// <value>
        ///     The default pattern layout.
        /// </value>
        public virtual string DefaultPatternLayout { get; set; } = string.Empty;

        /// <summary>
        ///     Gets or sets a value indicating whether [use UTC timestamp].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [use UTC timestamp]; otherwise, <c>false</c>.
        /// </value>
        public virtual bool? UseUtcTimestamp { get; set; } = true;

        /// <summary>
        ///     Gets or sets the default timestamp format.
        /// </summary>
        /// <value>
        ///     The default timestamp format.
        /// </value>
        public virtual string DefaultTimestampFormat { get; set; } = "yyyy-MM-ddTHH:mm:ss:ffff";

        /// <summary>
        ///     Gets or sets the log to file.
        /// </summary>
        /// <value>
        ///     The log to file.
        /// </value>
        public virtual bool? LogToFile { get; set; } = false;

        /// <summary>
        ///     Gets or sets the log to console.
        /// </summary>
        /// <value>
        ///     The log to console.
        /// </value>
        public virtual bool? LogToConsole { get; set; } = true;

        #endregion

        #region Methods

        /// <summary>
        ///     Generates the logging output file name.
        /// </summary>
        /// <returns></returns>
        public virtual string GenerateLoggingOutputFileName()
        {
            // A null or empty name falls back to "LogFile.log".
            if (string.IsNullOrEmpty(LoggingOutputFileName))
            {
                return "LogFile.log";
            }

            // Only one token kind is replaced: when "%date" is present, any "%utcdate" is left as
            // written. For example, "app-%date.log" becomes "app-" plus the local yyyy-MM-dd date
            // plus ".log".
            if (LoggingOutputFileName.Contains(@"%date"))
            {
                // Every occurrence of the token is replaced. Invariant culture keeps digits and
                // separators the same on every locale.
                return LoggingOutputFileName.Replace(@"%date", DateTime.Now.ToString(@"yyyy-MM-dd", CultureInfo.InvariantCulture));
            }

            if (LoggingOutputFileName.Contains(@"%utcdate"))
            {
                // Same shape, using the UTC date, which can differ from the local date by a day
                // near midnight.
                return LoggingOutputFileName.Replace(@"%utcdate", DateTime.UtcNow.ToString(@"yyyy-MM-dd", CultureInfo.InvariantCulture));
            }

            return LoggingOutputFileName;
        }

        /// <summary>
        ///     Generates the logging output directory.
        /// </summary>
        /// <returns></returns>
        public virtual string GenerateLoggingOutputDirectory()
        {
            string folderPath;
            
            // An explicit directory is used as given; nothing checks that it exists.
            if (!string.IsNullOrEmpty(LoggingOutputDirectory))
            {
                folderPath = LoggingOutputDirectory;
            }
            else
            {
                // The entry assembly can be null when the process was not started from a managed
                // executable. Location is empty for assemblies loaded from a byte array.
                var exeAssembly = Assembly.GetEntryAssembly();
                var exePath = exeAssembly?.Location ?? string.Empty;
                if (string.IsNullOrWhiteSpace(exePath))
                {
                    // An empty result means no directory. Combined with a file name, it gives a
                    // path relative to the current directory.
                    return string.Empty;
                }

                folderPath = Path.GetDirectoryName(exePath);
                if (string.IsNullOrWhiteSpace(folderPath))
                {
                    return string.Empty;
                }
            }

            return folderPath;
        }

        /// <summary>
        ///     Generates the logging output file path.
        /// </summary>
        /// <returns></returns>
        public virtual string GenerateLoggingOutputFilePath()
        {
            var folderPath = GenerateLoggingOutputDirectory();
            var fileName = GenerateLoggingOutputFileName();
            // For example, "" and "LogFile.log" combine to "LogFile.log". If the file name is
            // rooted, Path.Combine drops the folder.
            var filePath = Path.Combine(folderPath, fileName);

            return filePath;
        }

        /// <summary>
        /// Generates the timestamp.
        /// </summary>
        /// <returns></returns>
        public virtual string GenerateTimestamp()
        {
            // An empty format falls back to the same default as the property. A null
            // UseUtcTimestamp means local time. Because ':' is the culture's time separator,
            // invariant culture keeps it a colon, and "HH:mm:ss:ffff" gives something like
            // "13:05:09:1234".
            var timestampFormat = !string.IsNullOrEmpty(DefaultTimestampFormat)
                ? DefaultTimestampFormat
                : "yyyy-MM-ddTHH:mm:ss:ffff";

            // Create the date-time string
            return (!UseUtcTimestamp.HasValue || !UseUtcTimestamp.Value) 
                ? DateTime.Now.ToString(timestampFormat, CultureInfo.InvariantCulture)
                : DateTime.UtcNow.ToString(timestampFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        ///     Creates a shallow copy of the current LoggingConfiguration.
        /// </summary>
        /// <returns></returns>
        public virtual LoggingConfiguration ShallowCopy()
        {
            // References are shared, so the copy points at the same string and LogLevel instances
            // as the source.
            return (LoggingConfiguration)MemberwiseClone();
        }

        /// <summary>
        ///     Creates a deep copy of the current LoggingConfiguration.
        /// </summary>
        /// <returns></returns>
        public virtual LoggingConfiguration DeepCopy()
        {
            // MemberwiseClone already copies value-type and nullable members; the lines below
            // replace the shared references with new instances.
            var copy = (LoggingConfiguration)MemberwiseClone();
            copy.IsLoggingEnabled = IsLoggingEnabled;
            // string.Copy creates a separate string object with equal content, so a reference
            // comparison with the source gives false.
            copy.LoggingProvider = LoggingProvider != null ? string.Copy(LoggingProvider) : null;
            copy.LoggingRepository = LoggingRepository != null ? string.Copy(LoggingRepository) : null;
            copy.UseConfigFile = UseConfigFile;
            copy.WatchLoggingConfig = WatchLoggingConfig;
            copy.LoggingConfigDirectory = LoggingConfigDirectory != null ? string.Copy(LoggingConfigDirectory) : null;
            copy.LoggingConfigFileName = LoggingConfigFileName != null ? string.Copy(LoggingConfigFileName) : null;
            copy.WatchLoggingConfig = WatchLoggingConfig;
            // Here != is LogLevel's overload, which handles null. The new level equals the old
            // one, because equality uses Value only.
            copy.LoggingLevel = LoggingLevel != null
                ? new LogLevel(LoggingLevel.Value, LoggingLevel.Name, LoggingLevel.DisplayName)
                : null;
            copy.MaximumFileSize = MaximumFileSize != null ? string.Copy(MaximumFileSize) : null;
            copy.RollingMode = RollingMode != null ? string.Copy(RollingMode) : null;
            copy.MaxRollingCount = MaxRollingCount;
            copy.AutoFlush = AutoFlush;
            copy.DefaultPatternLayout = DefaultPatternLayout != null ? string.Copy(DefaultPatternLayout) : null;
            copy.UseUtcTimestamp = UseUtcTimestamp;
            copy.DefaultTimestampFormat = DefaultTimestampFormat != null ? string.Copy(DefaultTimestampFormat) : null;

            copy.LoggingOutputDirectory = LoggingOutputDirectory != null ? string.Copy(LoggingOutputDirectory) : null;
            copy.LogToFile = LogToFile;
            copy.LogToConsole = LogToConsole;
            copy.LoggingOutputFileName = LoggingOutputFileName != null ? string.Copy(LoggingOutputFileName) : null;

            return copy;
        }

        #endregion
    }
}
