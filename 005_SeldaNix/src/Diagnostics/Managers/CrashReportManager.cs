using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using SeldaNix.Diagnostics.DTOs;
using SeldaNix.Logging;
using Microsoft.AppCenter;

using Crashes = Microsoft.AppCenter.Crashes.Crashes;

namespace SeldaNix.Diagnostics.Managers
{
    /// <summary>
    /// This class provides management and controls of crash report for debugging
    /// purposes. It also allows you to use the service to easily recover a crash
    /// dump from the user machine.
    /// </summary>
    public static class CrashReportManager
    {
        #region Methods

        /// <summary>
        /// Intended at the application startup, this method initializes the dump collection service, and will
        /// generate or recover crash reports and other application events.
        /// Specify the folder that contains the crash dump files of the previous application session,
        /// and the counter which determines how much log records should be cleared.
        /// </summary>
        /// <param name="settings">Providers settings for this manager to control the debugging generation.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="settings"/> is <c>null</c>.
        /// </exception>
        public static void Start(CrashReportManagerSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            var logger = new LazyLogger(nameof(CrashReportManager));

            // Set before Start so the SDK's own start-up logging is verbose as well.
            AppCenter.LogLevel = LogLevel.Verbose;
            // Only the Crashes service is started. AppSecret is passed as given, and this method
            // does not check it for empty.
            AppCenter.Start(settings.AppSecret, typeof(Crashes));

            logger.Info("Crash report manager started");

            // Fire-and-forget: Start returns before the last-session check finishes, and a failure
            // of that check is only logged.
            Task.Run(async () =>
            {
                try
                {
                    if (await Crashes.HasCrashedInLastSessionAsync().ConfigureAwait(false))
                    {
                        logger.Info("Found a crash from the last session");
                    }
                }
                catch (Exception exception)
                {
                    logger.Error($"Unable to find a crash from the last session - {exception}");
                }
            });
        }

        /// <summary>
        /// Generates a request to the crash report service to check if it is enabled.
        /// </summary>
        /// <returns> An awaitbale boolean task to be <c>true</c> if the crash report service is enabled; otherwise <c>false</c>. </returns>
        public static Task<bool> IsEnabledAsync()
        {
            return Crashes.IsEnabledAsync();
        }

        /// <summary>
        /// Generates a request to the crash report service to disable or enable its functionality.
        /// </summary>
        /// <param name="enabled"> Setting this flag to true will start the service, while setting it to
        /// false will disable it. </param>
        /// <returns> An awaitbale task. </returns>
        public static Task SetEnabledAsync(bool enabled)
        {
            return Crashes.SetEnabledAsync(enabled);
        }

        /// <summary>
        /// Generates a logging report of a custom error.
        /// </summary>
        /// <param name="exception"> An exception that will be logged regardless of the log level configured. </param>
        /// <param name="properties">The properties that will be recorded with the custom error.</param>
        public static void TrackError(Exception exception, IDictionary<string, string> properties = default)
        {
            // A null properties dictionary, the default, is passed straight through.
            Crashes.TrackError(exception, properties);
        }

        /// <summary>
        /// Generates a logging report of a custom error.
        /// </summary>
        /// <param name="exception">Exception that will be logged regardless the log level configured.</param>
        /// <param name="timeout">Timeout in msec that the caller should wait to adapt for the log completion.
        /// Caution: Improper use may cause a delayed on calling thread. Consider using the <see cref="TrackError(Exception, IDictionary{string, string})"/>.</param>
        /// <param name="properties">The properties that will be recorded with the custom error.</param>
        public static void TrackError(Exception exception, int timeout, IDictionary<string, string> properties = default)
        {
            // Reports first, then blocks the calling thread for the full timeout in milliseconds,
            // even if the report is already done. A timeout of 0 returns at once and -1 blocks
            // forever. Other negative values make Thread.Sleep throw ArgumentOutOfRangeException
            // after the error has already been tracked.
            TrackError(exception, properties);
            System.Threading.Thread.Sleep(timeout);
        }

        /// <summary>
        /// Placeholder for crash tests; does nothing.
        /// </summary>
        public static void GenerateTestCrash()
        {
        }

        #endregion
    }
}
