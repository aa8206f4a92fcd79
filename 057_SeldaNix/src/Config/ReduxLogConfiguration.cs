using SeldaNix.Logging.Core;
using System;
using System.Diagnostics;
using System.IO;
using SeldaNix.Common.App.Config;

namespace SeldaNix.Config
{
    /// <summary>
    /// Redux log configuration
    /// </summary>
    public sealed class ReduxLogConfiguration : LoggingConfiguration
    {
        /// <summary>
        /// Specific configuration for Redux component
        /// </summary>
        public ReduxLogConfiguration()
        {
            LoggingOutputDirectory = ApplicationConstants.BaseLogPath;
        }

        /// <inheritdoc />
        public override string GenerateLoggingOutputFileName()
        {
            // The timestamp has one-second resolution, so the process id keeps two instances
            // started in the same second from sharing a file.
            string formattedDateTimeUtc = DateTime.UtcNow.ToString("yyyy-MM-ddTHH-mm-ss");
            string fileName =
                $"SeldaNix-Win-Redux-{formattedDateTimeUtc}[{Process.GetCurrentProcess().Id}].log"; // ~ Note: Includes process Id to make it unique when multiple version are running. 
            return Path.Combine(LoggingOutputDirectory, fileName);
        }
    }
}
