using System;
using System.Diagnostics;
using System.IO;
using SeldaNix.Logging.Core;
using SeldaNix.Common.App.Config;

namespace SeldaNix.Config
{
    /// <summary>
    /// ReactBridge log configuration
    /// </summary>
    public sealed class ReactBridgeLogConfiguration : LoggingConfiguration
    {
        /// <summary>
        /// Specific configuration for ReactBridge component
        /// </summary>
        public ReactBridgeLogConfiguration()
        {
            // Output always goes to the shared base log path, whatever the settings file says.
            LoggingOutputDirectory = ApplicationConstants.BaseLogPath;
        }

        /// <inheritdoc />
        public override string GenerateLoggingOutputFileName()
        {
            string formattedDateTimeUtc = DateTime.UtcNow.ToString("yyyy-MM-ddTHH-mm-ss");
            // With a timestamp like 2024-01-05T09-30-00 and process 4321 the file is
            // SeldaNix-ReactBridge-2024-01-05T09-30-00[4321].log; hyphens replace colons because a
            // colon is not allowed in Windows file names.
            string fileName =
                $"SeldaNix-ReactBridge-{formattedDateTimeUtc}[{Process.GetCurrentProcess().Id}].log"; // ~ Note: Includes process Id to make it unique when multiple version are running. 
            return Path.Combine(LoggingOutputDirectory, fileName);
        }
    }
}
