/*
 * Runs the process around the WPF application. The static constructor sets DPI awareness and
 * creates the configuration and logging manager before Main runs. Main logs the start banner,
 * parses the command line and starts a background cleanup of old diagnostics files. When the
 * pre-launch check passes, it then constructs and runs App with those three objects. Shared state
 * lives in static properties, so Logger is usable from Main onward and becomes null once
 * Deinitialize disposes the logging manager. The process ends either through ExitApplication,
 * which App's shutdown and unhandled-exception paths also call, or through Main returning after
 * Application.Run ends.
 */
using SeldaNix.MediaClient.Server.Configuration;
using SeldaNix.MediaClient.Server.DTOs;
using SeldaNix.MediaClient.Server.Managers;
using SeldaNix.MediaClient.Server.Services;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Utilities;
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Windows;

namespace SeldaNix.MediaClient.Server
{
    /// <summary>
    /// Encapsulates application entry point.
    /// </summary>
    public static class EntryPoint
    {
        #region Constructors

        // Static constructor. Note: This constructor is called only once as soon as...the static data members are accessed...
        static EntryPoint()
        {
            // Note: DPI awareness should be set as early in process startup as possible.
            InitializeDpiAwareness();
            // Calling the static Main triggers this constructor first. DPI awareness is set before
            // the logging manager exists, which is why its outcome is kept in message properties
            // and logged later by LogApplicationStart.
            Initialize();
        }

        #endregion // Constructors

        #region Entry point

        /// <summary>
        /// Returns 0 after Run ends; the failed-check branch never reaches the return because
        /// ExitApplication calls Environment.Exit.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // Log application startup
            LogApplicationStart();

            // [INITIALIZE] Application command line
            InitializeApplicationCommandLine(args);

            // Delete diagnostics files
            DeleteDiagnosticsFiles();

            // Fingers crossed. May we run the application ok.
            if (RunApplicationPreLaunchChecks())
            {
                Logger.Info("Application instance is okay to launch...");

                // App receives the configuration, command line and logging manager built here and
                // in the static constructor, and its constructor throws if any is null.
                App application = new App(ApplicationConfiguration, ApplicationCommandLine, LoggingManager);

                // [INITIALIZE] Application
                Logger.Info("Application is preparing to run...");
                // InitializeComponent loads the App.xaml markup before Run starts the dispatcher
                // loop; Run blocks until the application shuts down.
                application.InitializeComponent();

                // [RUN] Application
                application.Run();
            }
            else
            {
                Logger.Info("Application instance is exiting because a pre-launch check/condition has failed...");
                ExitApplication((int)ApplicationExitCode.ApplicationLaunchCheckFailure);
            }

            // Reached only after Run returns; logs exit code 0 and disposes logging.
            Deinitialize(0);

            return 0;
        }

        /// <summary>
        /// Called from App's unhandled-exception action; logs the full exception text and ends the
        /// process with the UnhandledException exit code, so it never returns.
        /// </summary>
        internal static void HandleException(Exception ex)
        {
            string message = $"Application instance is exiting because of an unhandled exception\n\r{ex}";

            Logger.Error(message);
            ExitApplication((int)ApplicationExitCode.UnhandledException);
        }
        #endregion //Entry point

        #region Properties

        private static ApplicationConfiguration ApplicationConfiguration { get; set; }

        private static ApplicationCommandLine ApplicationCommandLine { get; set; }

        private static LoggingManager LoggingManager { get; set; }

        private static ILogger Logger { get; set; }

        /// <summary>
        /// Hold the DPI outcome until the logger exists. The info message is set before
        /// SetProcessDpiAwareness is called, so a failure in that call leaves both set and both are
        /// logged.
        /// </summary>
        private static string DpiAwarenessInitializationInfoLogMessage { get; set; }
        private static string DpiAwarenessInitializationErrorLogMessage { get; set; }

        #endregion //Properties

        #region Constants

        private const string SingleInstanceUniqueKey = "12965C11-7C45-4F7A-BDFE-9BFE64359CDB";
        private const string CitrixReceiverProcessName = "CDViewer";

        #endregion //Constants

        #region Process control

        /// <summary>
        /// Logs the exit banner, disposes the logging manager and terminates with Environment.Exit,
        /// which does not return, so no code after a call to it runs.
        /// </summary>
        internal static void ExitApplication(int exitCode)
        {
            Deinitialize(exitCode);

            // Exit process
            Environment.Exit(exitCode);
        }

        #endregion // Process control

        #region Application pre-launch checks

        /// <summary>
        /// Returns true, so Main always takes the launch branch.
        /// </summary>
        private static bool RunApplicationPreLaunchChecks()
        {
            return true;
        }

        #endregion //Application pre-launch checks

        #region Initialization methods

        /// <summary>
        /// Order matters: InitializeLoggingManager reads LoggingConfiguration and AppName from the
        /// configuration object created first.
        /// </summary>
        private static void Initialize()
        {
            InitializeApplicationConfiguration();
            InitializeLoggingManager();
        }

        /// <summary>
        /// Logs through Logger before disposing the logging manager; afterwards Logger is null.
        /// </summary>
        private static void Deinitialize(int exitCode)
        {
            LogApplicationExit(exitCode);
            DestroyLoggingManager();
        }

        private static void InitializeApplicationConfiguration()
        {
            // Note this must be called as early as possible...
            ApplicationConfiguration = new ApplicationConfiguration();
        }

        /// <summary>
        /// Reads the DPI awareness of another running process, looked up by the process-name
        /// constant above, and applies the same awareness to this process. Any exception from the
        /// lookup or either call is stored as an error message rather than thrown, so startup
        /// continues.
        /// </summary>
        private static void InitializeDpiAwareness()
        {
            try
            {
                PROCESS_DPI_AWARENESS awareness;

                ProcessUtilities.GetProcessDpiAwareness(ProcessUtilities.FindProcess(CitrixReceiverProcessName).Handle, out awareness);

                string awarenessDescription;

                // Only maps the enum to a log label; the awareness value itself is applied
                // unchanged below.
                switch (awareness)
                {
                    case PROCESS_DPI_AWARENESS.PROCESS_PER_MONITOR_DPI_AWARE:
                        awarenessDescription = "Per-Monitor";
                        break;
                    case PROCESS_DPI_AWARENESS.PROCESS_SYSTEM_DPI_AWARE:
                        awarenessDescription = "System";
                        break;
                    case PROCESS_DPI_AWARENESS.PROCESS_DPI_UNAWARE:
                        awarenessDescription = "Unaware";
                        break;
                    default:
                        awarenessDescription = "Unknown";
                        break;
                }
                DpiAwarenessInitializationInfoLogMessage = $"Set DPI awareness to '{awarenessDescription}'";
                ProcessUtilities.SetProcessDpiAwareness(awareness);
            }
            catch (Exception ex)
            {
                DpiAwarenessInitializationErrorLogMessage = $"Failed to initialize application DPI awareness - {ex}";
            }
        }

        /// <summary>
        /// Wraps the raw args and logs them; the resulting object is later passed to App.
        /// </summary>
        private static void InitializeApplicationCommandLine(string[] args)
        {
            ApplicationCommandLine = new ApplicationCommandLine(args);

            PrintCommandlineArguments();
        }

        private static void PrintCommandlineArguments()
        {
            var arguments = ApplicationCommandLine.CommandLineArguments;

            // Log all arguments - if any
            if (arguments != null && arguments.Count > 0)
            {
                // Arguments are joined with single spaces, so [-a b] in the log may stand for two
                // arguments or for one containing a space.
                string joinedArguments = string.Join(" ", arguments);

                Logger.Info($"Application instance is launching with arguments [{joinedArguments}]...");
            }
            else
            {
                Logger.Info("Application instance is launching with no arguments...");
            }
        }

        /// <summary>
        /// Starts the cleanup on the thread pool without awaiting it, so Main goes on to run the
        /// application while files are deleted. Each file type has its own try/catch, so a failure
        /// for one type is logged and the others still run. Logger and the configuration are read
        /// with ?. because the task may outlive DestroyLoggingManager, which sets Logger to null.
        /// </summary>
        private static void DeleteDiagnosticsFiles()
        {
            // maxAge is captured before the task starts; a zero age makes every DeleteFiles call
            // return 0.
            TimeSpan maxAge = ApplicationConfiguration.MaxDiagnosticsFileAge;

            Task.Run(() =>
            {
                // Days truncates, so an age of 36 hours is logged as 1 day.
                Logger?.Info($"Delete diagnostics files older than {maxAge.Days} days");
                int totalFiles = 0;

                // Delete *.log files
                string logOutputDirectory = ApplicationConfiguration?.LoggingConfiguration?.LoggingOutputDirectory;
                try
                {
                    totalFiles += DeleteFiles(logOutputDirectory, "*.log", maxAge);
                }
                catch (Exception ex)
                {
                    Logger?.Error($"An exception occurred while deleting *.log files from {logOutputDirectory} - {ex}");
                }

                // Delete *.dec files
                try
                {
                    totalFiles += DeleteFiles(logOutputDirectory, "*.dec", maxAge);
                }
                catch (Exception ex)
                {
                    Logger?.Error($"An exception occurred while deleting *.dec files from {logOutputDirectory} - {ex}");
                }

                // Delete *.dmp files - maybe in diffrerent folder
                string dmpOutputDirectory = ApplicationConfiguration?.MediaClientConfiguration?.MediaClientSettings?.CrashHandlerSettings?.CrashDumpSettings?.CrashDumpOutputPath;
                try
                {
                    // Dump files come from the crash dump output path. A null anywhere in that
                    // chain makes DeleteFiles throw, and then only this type is skipped.
                    totalFiles += DeleteFiles(dmpOutputDirectory, "*.dmp", maxAge);
                }
                catch (Exception ex)
                {
                    Logger?.Error($"An exception occurred while deleting *.dmp files from {dmpOutputDirectory} - {ex}");
                }

                Logger?.Info($"{totalFiles} diagnostics files has/have been deleted");
            });
        }

        /// <summary>
        /// Deletes top-level files in directoryPath that match wildcard and are older than maxAge,
        /// returning how many were deleted. A blank directory or wildcard throws
        /// ArgumentNullException; a zero maxAge deletes nothing.
        /// </summary>
        private static int DeleteFiles(string directoryPath, string wildcard, TimeSpan maxAge)
        {
            if (string.IsNullOrWhiteSpace(directoryPath))
            {
                throw new ArgumentNullException(nameof(directoryPath), "DirectoryPath argument is required!");
            }

            if (string.IsNullOrWhiteSpace(wildcard))
            {
                throw new ArgumentNullException(nameof(wildcard), "Wildcard argument is required!");
            }

            if (maxAge == TimeSpan.Zero)
            {
                return 0;
            }

            // Files to be deleted
            int totalFiles = 0;

            // Threshold is local now minus maxAge: with a 7-day age, a file last written 8 days
            // ago is deleted and one written 6 days ago is kept.
            DateTime lastWriteTimeToDeleteAt = DateTime.Now - maxAge;

            DirectoryInfo di = new DirectoryInfo(directoryPath);
            Logger?.Trace($"Delete diagnostics files {wildcard} older than {lastWriteTimeToDeleteAt} from {di.FullName}");

            // Find and delete 
            foreach (FileInfo file in di.EnumerateFiles(wildcard))
            {
                // LastWriteTime is local time, matching DateTime.Now above.
                if (file.LastWriteTime < lastWriteTimeToDeleteAt)
                {
                    // A file that cannot be deleted is logged and not counted, and the loop
                    // continues with the rest.
                    try
                    {
                        file.Delete();
                        totalFiles++;
                    }
                    catch (Exception ex)
                    {
                        Logger?.Error($"An exception occurred while deleting file {file.FullName} - {ex}");
                    }

                }
            }

            return totalFiles;
        }

        /// <summary>
        /// Initializes logging from LoggingConfiguration and names the logger after the app and
        /// process id. For example, an AppName of Server in process 4120 gives Server(4120), so
        /// lines from concurrent instances can be told apart.
        /// </summary>
        private static void InitializeLoggingManager()
        {
            LoggingManager = new LoggingManager();

            // Initialize logger.
            LoggingManager.Initialize(ApplicationConfiguration.LoggingConfiguration);

            string appName = ApplicationConfiguration.ApplicationDetails.AppName;
            string loggerName = $"{appName}({Process.GetCurrentProcess().Id})";
            Logger = LoggingManager.GetLogger(loggerName);
        }

        private static void DestroyLoggingManager()
        {
            LoggingManager?.Dispose();
            LoggingManager = null;
            Logger = null;
        }

        #endregion // Initialization methods

        #region Logging section

        /// <summary>
        /// Writes the start banner, then the DPI messages recorded by the static constructor, which
        /// ran before any logger existed.
        /// </summary>
        private static void LogApplicationStart()
        {
            Logger.Info("=============================================================================== ");
            Logger.Info("==================================== START ==================================== ");
            Logger.Info("=============================================================================== ");

            if (!string.IsNullOrEmpty(DpiAwarenessInitializationInfoLogMessage))
            {
                // Use logger to log the data
                Logger.Info(DpiAwarenessInitializationInfoLogMessage);
            }

            if (!string.IsNullOrEmpty(DpiAwarenessInitializationErrorLogMessage))
            {
                // Use logger to log the data
                Logger.Error(DpiAwarenessInitializationErrorLogMessage);
            }
        }

        private static void LogApplicationExit(int exitCode)
        {
            Logger.Info($"Application has exited with code [{exitCode}].");

            Logger.Info("=============================================================================== ");
            Logger.Info("===================================== END ===================================== ");
            Logger.Info("=============================================================================== ");
        }
        #endregion // Logging section

        #region Debug section

        /// <summary>
        /// The Conditional attribute removes calls to this method from non-DEBUG builds; where
        /// kept, it blocks on a message box when AllowDebuggerToAttach is set.
        /// </summary>
        [Conditional("DEBUG")]
        private static void WaitForDebuggerToAttach()
        {
            if (Server.Properties.Settings.Default.AllowDebuggerToAttach)
            {
                MessageBox.Show("Try attaching debugger manually and then close this message to continue");
            }
        }
        #endregion // Debug section
    }
}
