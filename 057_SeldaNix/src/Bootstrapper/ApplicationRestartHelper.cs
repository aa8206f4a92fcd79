/*
 * Starts the application again from a validated path and argument string. Restart first passes the
 * parameters through AdornAndValidateParameters, which fills in defaults and trims values. It then
 * launches the process through the shell and throws if no running process results.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using SeldaNix.ApplicationCore.DTOs;

namespace SeldaNix.Bootstrapper
{
    /// <summary>
    /// Provides convenient application restart facilities for the application.
    /// </summary>
    internal static class ApplicationRestartHelper
    {
        /// <summary>
        /// Restarts the application. Throws an exception if the restart could not be executed.
        /// </summary>
        public static void Restart(RestartParams restartParams)
        {
            // The result is assigned back because the helper may replace a null argument with a
            // new RestartParams instance.
            restartParams = AdornAndValidateParameters(restartParams);

            Process restartProcess = Process.Start(new ProcessStartInfo(restartParams.AppPath, restartParams.Arguments)
            {
                UseShellExecute = true
            });

            // With shell execute, Process.Start can return null when no new process is created.
            // HasExited also catches a process that ends at once, so both cases are reported as a
            // failed restart.
            if (restartProcess == null || restartProcess.HasExited)
            {
                throw new InvalidOperationException("Process could not be started or has already exited");
            }
        }

        /// <summary>
        /// Adorns and validates restart parameters and returns them.
        /// Throws an exception in case of unhandled failures.
        /// </summary>
        private static RestartParams AdornAndValidateParameters(RestartParams restartParams)
        {
            // A null argument is treated as "use all defaults" rather than rejected.
            if (restartParams == null)
            {
                restartParams = new RestartParams();
            }

            if (string.IsNullOrWhiteSpace(restartParams.AppPath))
            {
                // The entry assembly can be null. In that case AppPath stays empty and the
                // empty-path check below throws FileNotFoundException.
                Assembly appAssembly = Assembly.GetEntryAssembly();

                if (appAssembly != null)
                {
                    restartParams.AppPath = appAssembly.Location;
                }
            }
            else
            {
                // Trimming lets a path given with surrounding spaces still resolve in the
                // existence check further down.
                restartParams.AppPath = restartParams.AppPath.Trim();
            }

            if (string.IsNullOrEmpty(restartParams.AppPath))
            {
                throw new FileNotFoundException("Application path is empty or could not be determined!");
            }

            // Whitespace-only arguments become an empty string, so ProcessStartInfo never receives
            // null or padding.
            if (string.IsNullOrWhiteSpace(restartParams.Arguments))
            {
                restartParams.Arguments = string.Empty;
            }
            else
            {
                restartParams.Arguments = restartParams.Arguments.Trim();
            }

            FileInfo appInfo = new FileInfo(restartParams.AppPath);

            if (!appInfo.Exists)
            {
                throw new FileNotFoundException("Application path[" + restartParams.AppPath + "] does not exist!");
            }

            return restartParams;
        }
    }
}
