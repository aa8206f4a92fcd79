using System.IO.Compression;

namespace SeldaNix.SendReportHandler.DTOs
{
    /// <summary>
    /// Send report config.
    /// </summary>
    public sealed class SendReportConfiguration
    {
        /// <summary>
        /// Gets or sets logs folder path.
        /// </summary>
        public string LogsFolder { get; set; }

        /// <summary>
        /// Gets or sets crash dump output path.
        /// </summary>
        public string CrashDumpOutputPath { get; set; }

        /// <summary>
        /// Gets or sets a flag indicating if crash dump should be compressed. Default - false.
        /// </summary>
        public bool CompressCrashDumps { get; set; }

        /// <summary>
        /// Gets or sets the crash dump compression level. Default - CompressionLevel.Optimal.
        /// </summary>
        public CompressionLevel CrashDumpsCompressionLevel { get; set; }
    }
}
