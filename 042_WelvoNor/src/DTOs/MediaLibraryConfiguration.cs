namespace WelvoNor.DTOs
{
    /// <summary>
    /// Media library configuration the host hands to the package: where the media library writes
    /// its logs and crash dumps, and which crash reporter it starts. The module uses it to fill
    /// the media client settings the app leaves blank.
    /// </summary>
    public class MediaLibraryConfiguration
    {
        /// <summary>
        /// Gets or sets the folder the media library writes its logs to.
        /// </summary>
        public string LoggingOutputDirectory { get; set; }

        /// <summary>
        /// Gets or sets the prefix of the media library log files.
        /// </summary>
        public string LogPrefix { get; set; }

        /// <summary>
        /// Gets or sets the folder crash dumps are written to.
        /// </summary>
        public string CrashDumpOutputPath { get; set; }

        /// <summary>
        /// Gets or sets whether crash dumps are written.
        /// </summary>
        public bool EnableCrashDumpOutput { get; set; }

        /// <summary>
        /// Gets or sets the folder of the crash reporter program.
        /// </summary>
        public string CrashReporterAppPath { get; set; }

        /// <summary>
        /// Gets or sets the file name of the crash reporter program.
        /// </summary>
        public string CrashReporterAppFileName { get; set; }

        /// <summary>
        /// Gets or sets the configuration handed to the crash reporter.
        /// </summary>
        public string CrashReporterConfiguration { get; set; }
    }
}
