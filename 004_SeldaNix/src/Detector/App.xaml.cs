/*
 * Starts and stops the detector process under WPF. Startup first builds the logger from the role
 * found in the command-line arguments, so every later step, the catch block included, can log. It
 * then moves the working directory to the application folder and hands the arguments to
 * DetectorService.Run, shutting down with DetectorNotRun when that returns false. On exit the
 * closing banner is written before the logger manager is disposed, because disposal sets both the
 * manager and the logger to null.
 */
using SeldaNix.Common.App.Config;
using SeldaNix.Detector.Config;
using SeldaNix.Detector.Detector;
using SeldaNix.Diagnostics.Managers;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;

namespace SeldaNix.Detector
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// Owns the logging setup for the process lifetime; it is created in
        /// InitializeLoggerManager and disposed in DestroyLoggerManager.
        /// </summary>
        private LoggerManager loggerManager;
        private ILogger logger;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // Must run before the try block: the catch below and SynchronizeWorkingDirectory both
            // write through logger, which is null until this call.
            InitializeLoggerManager(e.Args);

            try
            {
                SynchronizeWorkingDirectory();

                // A false result ends the application with the DetectorNotRun exit code;
                // exceptions are logged and rethrown, so a start failure still propagates.
                if (!DetectorService.Run(e.Args))
                    Current.Shutdown((int)DetectorServiceExitCode.DetectorNotRun);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to start detector - {ex}");
                throw;
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // Logged first, since DestroyLoggerManager disposes the manager and sets logger to
            // null.
            LogApplicationExit(e.ApplicationExitCode);
            DestroyLoggerManager();

            base.OnExit(e);
        }

        #region private.

        /// <summary>
        /// Picks the logging role from the arguments, each matched whole and case-insensitively
        /// against Utils.Detector and Utils.Watcher. The detector check comes first, so arguments
        /// holding both give Detector. Null, empty or unmatched arguments also give Detector. For
        /// example, ["role.watcher"] gives Watcher.
        /// </summary>
        private static string ParseDetectorRole(IReadOnlyCollection<string> args)
        {
		    if (args == null || args.Count == 0)
		    {
		        return "Detector";
		    }

		    if (args.Any(str => string.Compare(Utils.Detector, str, StringComparison.OrdinalIgnoreCase) == 0))
		    {
		        return "Detector";
		    }

		    if (args.Any(str => string.Compare(Utils.Watcher, str, StringComparison.OrdinalIgnoreCase) == 0))
		    {
		        return "Watcher";
		    }

		    return "Detector";
        }

		/// <summary>
		/// Makes relative paths resolve against the application folder by switching the current
		/// directory to it when the two differ. A missing application path or working directory is
		/// logged and left alone. Paths that differ only in letter case, such as C:\App and c:\app,
		/// count as the same.
		/// </summary>
		private void SynchronizeWorkingDirectory()
		{
			var applicationPath = ApplicationConstants.AppDirectory;
			if (string.IsNullOrEmpty(applicationPath))
			{
			    logger.Error("Failed to get application location...");
				return;
			}

			var workingPath = Directory.GetCurrentDirectory();
			if (string.IsNullOrEmpty(workingPath))
			{
			    logger.Error("Failed to get current working directory...");
				return;
			}

			if (string.Compare(applicationPath, workingPath, StringComparison.OrdinalIgnoreCase) == 0)
			{
				return;
			}

			logger.Warn($"Application location [{applicationPath}] and current working directory [{workingPath}] are not the same...");

			// Adjust the current directory to be the same as the application path.
			Directory.SetCurrentDirectory(applicationPath);

			// Set the path variable to the new location.
			workingPath = Directory.GetCurrentDirectory();
			logger.Info($"Current working directory is now {workingPath}");
		}
        private void InitializeLoggerManager(string[] args)
        {
            var role = ParseDetectorRole(args);

            loggerManager = new LoggerManager();

            var developerConfig = new DetectorLogConfiguration(role);
            loggerManager.Initialize(developerConfig);

            // Named after the process id, for example App(4120), so lines from several detector
            // processes can be told apart in one log.
            var loggerName = $"App({Process.GetCurrentProcess().Id})";
            logger = new LazyLogger(loggerName);

            LogApplicationStart(args);
        }

        private void DestroyLoggerManager()
        {
            // Null-conditional, so a second call, or a call when initialisation never ran, does
            // nothing.
            loggerManager?.Dispose();

            loggerManager = null;
            logger = null;
        }

        private void LogApplicationStart(string[] args)
        {
            logger.Info("=============================================================================== ");
            logger.Info("==================================== START ==================================== ");
            logger.Info("=============================================================================== ");

            // Arguments are joined with commas, for example [a,b]; null and empty arrays both log
            // the no-arguments line.
            if (args != null && args.Length > 0)
            {
                var strArgs = string.Join(",", args);
                logger.Info($"Detector instance is launching with arguments [{strArgs}]...");
            }
            else
            {
                logger.Info("Detector instance is launching with no arguments...");
            }

            logger.Info("Detector is now running...");

            PrintApplicationInfo();
        }

        private void LogApplicationExit(int exitCode)
        {
            logger.Info($"Detector is shutting down with exit code [{exitCode}]...");

            logger.Info("=============================================================================== ");
            logger.Info("===================================== END ===================================== ");
            logger.Info("=============================================================================== ");
        }

        /// <summary>
        /// Writes the path, working directory and product details after the start banner. Any
        /// failure is caught and logged here, so missing version data cannot stop startup.
        /// </summary>
        private void PrintApplicationInfo()
        {
            try
            {
                // The executable path is logged with the local application data folder shown as
                // %LOCALAPPDATA%. A per-user install under C:\Users\x\AppData\Local\... is
                // therefore logged as %LOCALAPPDATA%\...
                var versionInfo = ApplicationConstants.AppFileVersion;

                // Get local application data folder.
                var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

                // Replace this path with %LOCALAPPDATA% for security...
                var fileName = versionInfo.FileName.Contains(localAppData) ? 
                    versionInfo.FileName.Replace(localAppData, "%LOCALAPPDATA%") : versionInfo.FileName;

                var workingPath = Directory.GetCurrentDirectory();

                logger.Info("Application Path: [" + fileName + "]");
                logger.Info("Current Working Directory: [" + workingPath + "]");
                logger.Info("Product Name: [" + versionInfo.ProductName + "]");
                logger.Info("Product Version: [" + versionInfo.ProductVersion + "]");
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to log all application data - {ex}");
            }
        }

        #endregion
    }
}
