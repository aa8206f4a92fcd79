/*
 * Hands a protocol URL to the operating system shell, so whatever application is registered for
 * its scheme receives it. The masked URL is logged first when a logger is given. The Uri overloads
 * convert to a string and share the same path, and the logger is optional in every overload.
 */
using SeldaNix.Common.App.Utilities;
using SeldaNix.Logging.Interfaces;
using System;
using System.Diagnostics;

namespace SeldaNix.Protocol.Utilities
{
    public static class ProtocolExecutor
    {
        public static bool Post(string protocolUrl)
        {
            return Post(protocolUrl, null);
        }

        public static bool Post(string protocolUrl, ILogger logger)
        {
            try
            {
                logger?.Info($"Launching protocol URI: {ObfuscationHelper.ObfuscateSensitiveValues(protocolUrl)}");

                // With UseShellExecute set, FileName is resolved through the scheme's registered
                // handler instead of being run as an executable. True only means Start returned
                // without throwing; the launched process is not awaited. Any exception is logged
                // and gives false.
                var process = new Process();
                var processStartInfo = new ProcessStartInfo()
                {
                    UseShellExecute = true,
                    FileName = protocolUrl
                };

                process.StartInfo = processStartInfo;
                process.Start();

                return true;
            }
            catch (Exception ex)
            {
                logger?.Error($"Failed to launch protocol - {ex}");
            }
            return false;
        }

        public static bool Post(Uri protocolUrl)
        {
            return Post(protocolUrl, null);
        }

        public static bool Post(Uri protocolUrl, ILogger logger)
        {
            // A null Uri returns false before ToString could be called on it.
            if (protocolUrl == null)
            {
                logger?.Error("Failed to lanuch protocol - No protocol was specified");
                return false;
            }

            return Post(protocolUrl.ToString(), logger);
        }
    }
}
