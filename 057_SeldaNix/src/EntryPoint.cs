/*
 * Starts the WPF application and manages the process from launch to exit. The static constructor
 * runs before Main: it builds the shared Container, checks settings, sets up ApplicationConstants
 * and the logger, command-line and protocol-handler managers, and gives the installer/updater its
 * settings. Main then checks the .NET version and runs the pre-launch checks. It claims
 * single-instance status, takes the named storage mutex and runs the first-instance checks before
 * calling App.Run. Each failure exits through ExitApplication with its own code (1 to 4, or 100
 * for unhandled exceptions). The normal path releases the mutex, may restart the application, and
 * tears down with Deinitialize(0).
 */
namespace SeldaNix
{
	using SeldaNix.ApplicationCore.DTOs;
	using SeldaNix.Bootstrapper;
	using SeldaNix.Common.App.Config;
	using SeldaNix.Common.App.Managers;
	using SeldaNix.Common.App.Utilities;
	using SeldaNix.Config;
	using SeldaNix.Diagnostics.Managers;
	using SeldaNix.Logging;
	using SeldaNix.Logging.Core;
	using SeldaNix.Logging.Interfaces;
	using SeldaNix.Managers;
	using SeldaNix.Protocol.Managers;
	using Microsoft.Win32;
	using System;
	using System.Configuration;
	using System.Diagnostics;
	using System.Linq;
	using System.Threading;
	using System.Windows;
	using SeldaNix.Updater.DTOs;
	using System.Collections.Generic;

	public sealed class EntryPoint
	{
		/// <summary>
		/// Key that SingleInstance uses to tell whether another process already holds
		/// first-instance status.
		/// </summary>
		private const string SingleInstanceUniqueKey = "C81D4654-E94B-48E8-9055-08A69FF37DF0";

		/// <summary>
		/// Non-null only while this process owns the named storage mutex. The release code relies
		/// on that, so a second release does nothing.
		/// </summary>
		private static Mutex asyncStorageMutex = null;

		private static ILogger Logger { get; set; }

		private static BlueContainer Container { get; }

		/// <summary>
		/// Copied from the App after Run returns. Null means no restart is attempted.
		/// </summary>
		private static RestartParams RestartParams { get; set; }

		/// <summary>
		/// Runs before Main, so Logger is ready for LogApplicationStart. ApplicationConstants is
		/// set up before Initialize because the logger source name and the installer settings read
		/// its values.
		/// </summary>
		static EntryPoint()
		{
			// Container
			Container = new BlueContainer();

			// Check settings first
			ApplicationSettingsHelper.CheckApplicationSettings(ConfigurationUserLevel.PerUserRoamingAndLocal);

			// Assembly
			ApplicationConstants.Initialize();

			// Initialize
			Initialize();
		}

		/// <summary>
		/// WPF requires the UI thread to be single-threaded apartment.
		/// </summary>
		[STAThread]
		public static int Main(string[] args)
		{
			// 1) Ensure .Net framework is compatible before doing anything
			if (!DotNetVersionChecker.CheckDotNetVersion())
				return -1;

			// 2) Log application start
			LogApplicationStart(args);

			// 3) Run a few checks as preparation for launching the application
			if (RunApplicationPreLaunchChecks(args))
			{
				Logger.Info("Application instance is okay to launch...");

				// Application instance can launch...
				if (SingleInstance<App>.InitializeAsFirstInstance(SingleInstanceUniqueKey))
				{
					Logger.Info("Application instance is the first instance...");

					// Log any fatal errors
					AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
					// Check known antagonists
					CheckForKnownAntagonists();

					// Check and try to initialize our async storage mutex
					if (!InitializeAsyncStorageMutex())
					{
						Logger.Info("Application instance is exiting because the async storage mutex could not be obtained...");

						// Environment.Exit does not return, so nothing below runs on this path.
						// Code 4 means the mutex wait timed out.
						ExitApplication(4);
					}

					// Run a few preparations as first instance
					if (RunApplicationFirstInstanceChecks(args))
					{
						// 3) Prepare the application
						App app = new App(Container);

						Logger.Info("Application is preparing to run...");

						// Catch-all global (application open) exception handler
						Application.Current.DispatcherUnhandledException += OnDispatcherUnhandledException;

						// 4) Run the application
						// This is done via the xaml object
						app.InitializeComponent();

						// 5) Run
						app.Run();

						// Done with the global (application dead) exception handler
						AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;

						// Save restart params if any
						RestartParams = app.RestartParams;

						// 6) Exiting the application now...
						SingleInstance<App>.Cleanup();

						// Log
						Logger.Info("Application instance is exiting...");
					}
					else
					{
						// Reached when RunApplicationFirstInstanceChecks returns false, for
						// example when a "closeapp" protocol request arrives with no other
						// instance running.
						Logger.Info("Application instance is exiting because a first instance check/condition has failed...");

						// Exit
						ExitApplication(3);
					}

					// Done with the async storage mutex
					ReleaseAsyncStorageMutex();

					// Check if we need to restart the application
					CheckForRestart();
				}
				else
				{
					Logger.Info("Application instance is exiting because another instance is already running...");

					// Exit because another process already launched the application
					ExitApplication(2);
				}
			}
			else
			{
				Logger.Info("Application instance is exiting because a pre-launch check/condition has failed...");

				// Exit
				ExitApplication(1);
			}

			// Reached only on the normal path. ReleaseAsyncStorageMutex has already run and nulled
			// the field, so the second release inside Deinitialize does nothing.
			Deinitialize(0);
			return 0;
		}

		/// <summary>
		/// Used by every failure path and by the exception handlers. Teardown and the exit log
		/// happen before the process ends with this code.
		/// </summary>
		public static void ExitApplication(int exitCode)
		{
			Deinitialize(exitCode);
			Environment.Exit(exitCode);
		}

		/// <summary>
		/// Calls compile away outside DEBUG builds. When AllowDebuggerToAttach is true, the modal
		/// box pauses startup until it is closed.
		/// </summary>
		[Conditional("DEBUG")]
		private static void WaitForDebuggerToAttach()
		{
			if (Properties.Settings.Default.AllowDebuggerToAttach)
			{
				MessageBox.Show("Try attaching debugger manually and then close this message to continue");
			}
		}

		/// <summary>
		/// Uses |= rather than || so all three names are queried and logged even after an earlier
		/// hit. The module scan runs only if at least one entry exists.
		/// </summary>
		private static void CheckForKnownAntagonists()
		{
			bool found = false;
			found |= CheckForImageFileExecutionOptions("seldanix.exe");
			found |= CheckForImageFileExecutionOptions("seldaNix.detector.exe");
			found |= CheckForImageFileExecutionOptions("ralsatixAppCapture64.exe");
			if (found)
				CheckForVerifierDLL();
		}

		private static void CheckForVerifierDLL()
		{
			try
			{
				// Enumerating the modules can throw; the catch below logs the error and startup
				// continues.
				ProcessModuleCollection modules = Process.GetCurrentProcess().Modules;
				foreach (ProcessModule module in modules)
				{
					// Match is case-insensitive. Only the first matching module is logged before
					// the loop stops.
					if (0 == string.Compare(module.ModuleName, "verifier.dll", StringComparison.OrdinalIgnoreCase))
					{
						Logger.Warn(string.Format(@"Verifier.dll was found as a module to this application with FileName[{0}] and Version[{1}]", module.FileName, module.FileVersionInfo.FileVersion));
						break;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Error(string.Format(@"Failed to check for verifier.dll - {0}", ex));
			}
		}

		private static bool CheckForImageFileExecutionOptions(string exeName)
		{
			try
			{
				// Opened read-only. OpenSubKey returns null when no entry exists for the name,
				// which leads to the false result below.
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey($@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Image File Execution Options\{exeName}"))
				{
					if (key != null)
					{
						Logger.Warn($@"{exeName} found in Image File Execution Options with {key.ValueCount} values...");
						foreach (string name in key.GetValueNames())
						{
							// Null values are logged as empty text.
							object value = key.GetValue(name) ?? string.Empty;
							Logger.Warn($@"{name}: {value}");
						}
						// True means an entry exists, whether or not it has any values.
						return true;
					}
				}
			}
			catch (Exception ex)
			{
				// A registry access failure counts as "not found" after it is logged.
				Logger.Error(string.Format(@"Failed to query Image File Execution Options register for [{0}] - {1}", exeName, ex));
			}
			return false;
		}

		private static void Initialize()
		{
			// Initialize container
			InitializeContainer();

			// Initialize installer/updater
			InitializeInstallerUpdater();
		}

		/// <summary>
		/// The logger manager is disposed last so that LogApplicationExit can still write. Logger
		/// is null afterwards.
		/// </summary>
		private static void Deinitialize(int exitCode)
		{
			// Release mutex if any
			ReleaseAsyncStorageMutex();

			// Destroy container
			DestroyContainer();
			
			// Log application exit
			LogApplicationExit(exitCode);
			
			// Deinitialize logger manager
			DeinitializeLoggerManager();
		}

		/// <summary>
		/// Returning false makes Main exit with code 1. A very first run stops here before the
		/// installer/updater or the protocol checks run.
		/// </summary>
		private static bool RunApplicationPreLaunchChecks(string[] args)
		{
			// First run?
			if (InstallUpdateManager.IsFirstRun(args))
			{
				Logger.Info("Application instance is very first launch...");
				return false;
			}

			// Install/updater
			InstallUpdateManager.Run(args);

			// Protocol handling
			if (!RunProtocolHandlerPreLaunchChecks(args))
			{
				Logger.Warn("Application instance was launched with a non-approved protocol - Application will be shutdown.");
				return false;
			}

			return true;
		}

		private static bool RunProtocolHandlerPreLaunchChecks(string[] args)
		{
			// Passes when the arguments hold no protocol request, or hold one that validates. No
			// request gives true; an invalid request gives false and exit code 1.
			return !Container.ProtocolHandlerManagerImpl.ContainsProtocolRequest(args) || Container.ProtocolHandlerManagerImpl.ValidateProtocolRequest(args);
		}

		private static bool RunProtocolHandlerFirstInstanceChecks(string[] args)
		{
			// A "closeapp" request that reaches a first instance has nothing to close, so the
			// launch is refused.
			if (Container.ProtocolHandlerManagerImpl.ContainsProtocolRequest(args) && Container.ProtocolHandlerManagerImpl.HasProtocolRequestWithPart(args, "closeapp"))
			{
				Logger.Warn("The \"closeapp\" protocol was invoked for an application first instance - The application will exit normally.");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Runs only in the first instance and only after the storage mutex is held. Storage setup,
		/// settings migration and the video-effects update therefore run in one process at a time.
		/// </summary>
		private static bool RunApplicationFirstInstanceChecks(string[] args)
		{
			// Initialize storage manager
			StorageManager.Initialize(prefer64Bit: true);

			// Migrate install/upgrade user settings
			InstallUpdateManager.MigrateApplicationSettings();

			// Check if we need to update the video effects module since there was no new installer
			InstallUpdateManager.CheckUpdateVideoEffectsModule();

			return RunProtocolHandlerFirstInstanceChecks(args);
		}

		private static bool InitializeAsyncStorageMutex()
		{
			// The mutex is named, so it is shared across processes. It is created unowned and
			// claimed by WaitOne, which gives up after 15 seconds and returns false.
			asyncStorageMutex = new Mutex(false, "986CAE46-F47F-4C93-9375-EB7DB4C1D149");
			try
			{
				if (asyncStorageMutex.WaitOne(TimeSpan.FromSeconds(15)))
					return true;
			}
			catch (AbandonedMutexException)
			{
				// Ownership is acquired when the previous owner exited without releasing
				return true;
			}

			// Not owned, so it must not be released later
			asyncStorageMutex.Dispose();
			asyncStorageMutex = null;
			return false;
		}

		private static void ReleaseAsyncStorageMutex()
		{
			try
			{
				// ReleaseMutex throws ApplicationException when the calling thread does not own
				// the mutex; that case is ignored.
				asyncStorageMutex?.ReleaseMutex();
			}
			catch (ApplicationException)
			{
				// Calling thread does not own the mutex
			}
			asyncStorageMutex?.Dispose();
			asyncStorageMutex = null;
		}

		/// <summary>
		/// Runs after the mutex release and SingleInstance cleanup. A failed restart is logged and
		/// the process still exits normally.
		/// </summary>
		private static void CheckForRestart()
		{
			// Restart params
			if (RestartParams == null)
				return;

			try
			{
				Logger.Info("Attempting to restart application...");
				ApplicationRestartHelper.Restart(RestartParams);
			}
			catch (Exception ex)
			{
				Logger.Error(string.Format(@"Failed to restart application - {0}", ex));
			}
		}

		/// <summary>
		/// The logger comes first because the protocol handler manager takes its LoggerFacade. The
		/// command-line manager comes before it because the handler is added as its watcher.
		/// </summary>
		private static void InitializeContainer()
		{
			// Initialize logger manager
			InitializeLoggerManager();

			// Initialize command-line manager
			InitializeCommandLineManager();

			// Initialize protocol handler manager
			InitializeProtocolHandlerManager();
		}

		/// <summary>
		/// Removes the protocol watcher before the command-line manager is disposed, which reverses
		/// the setup order.
		/// </summary>
		private static void DestroyContainer()
		{
			// Deinitialize protocol handler manager
			DeinitializeProtocolHandlerManager();

			// Deinitialize command-line manager
			DeinitializeCommandLineManager();
		}

		private static void InitializeLoggerManager()
		{
			Container.SetLoggerManager(new LoggerManager());
			LoggingConfiguration configuation = new ApplicationLogConfiguration();
			Container.LoggerManagerImpl.Initialize(configuation);
			string name = ApplicationConstants.AppName;
			// Adds the process id so that entries from separate instances can be told apart, e.g.
			// "AppName(1234)".
			string sourceName = $"{name}({Process.GetCurrentProcess().Id})";
			Logger = Container.LoggerManagerImpl.GetLogger(sourceName);
		}

		private static void DeinitializeLoggerManager()
		{
			try
			{
				if (Container.LoggerManagerImpl != null)
				{
					Container.LoggerManagerImpl?.Dispose();
				}
				Logger = null;
			}
			catch (Exception ex)
			{
				// The logger may be unusable here, so the failure goes to Trace and the Windows
				// "Application" event log instead.
				Trace.WriteLine($"Failed while deinitializing the logger manager - {ex}");
				EventLog.WriteEntry($"Application", $"Failed while deinitializing the logger manager - {ex}", EventLogEntryType.Error);
			}
		}

		private static void LogApplicationStart(System.Collections.Generic.IReadOnlyCollection<string> args)
		{
			Logger.Info("=============================================================================== ");
			Logger.Info("==================================== START ==================================== ");
			Logger.Info("=============================================================================== ");
			string path = ApplicationConstants.AppDirectory;
			if (args != null && args.Count > 0)
			{
				string[] obfuscatedArgs = ObfuscationHelper.ObfuscateSensitiveValues(args.ToArray());
				string obfuscatedArgsString = string.Join(",", obfuscatedArgs);
				Logger.Info($"Application instance [{path}] is launching with arguments [{obfuscatedArgsString}]");
			}
			else
			{
				Logger.Info($"Application instance [{path}] is launching with no arguments...");
			}
		}

		private static void LogApplicationExit(int exitCode)
		{
			Logger.Info($"Application has exited with code [{exitCode}].");
			Logger.Info("=============================================================================== ");
			Logger.Info("===================================== END ===================================== ");
			Logger.Info("=============================================================================== ");
		}

		private static void InitializeCommandLineManager()
		{
			Container.SetCommandLineManager(new CommandLineManager());
		}

		private static void DeinitializeCommandLineManager()
		{
			if (Container.CommandLineManagerImpl != null)
			{
				Container.CommandLineManagerImpl?.Dispose();
			}
		}

		private static void InitializeProtocolHandlerManager()
		{
			Container.SetProtocolHandlerManager(new ProtocolHandlerManager(Container.LoggerManager.LoggerFacade));
			Container.CommandLineManager.AddWatcher(Container.ProtocolHandlerManagerImpl);
			ObfuscationHelper.AddPlugin(Container.ProtocolHandlerManagerImpl.Obfuscator);
		}

		private static void DeinitializeProtocolHandlerManager()
		{
			Container.CommandLineManager.RemoveWatcher(Container.ProtocolHandlerManagerImpl);
		}

		private static void HandleException(Exception ex)
		{
			Logger.Error($"Application instance is exiting because of an unhandled exception\n\r{ex}");
			// Any unhandled exception ends the process with code 100 after logging and teardown.
			ExitApplication(100);
		}

		private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			HandleException((Exception)e.ExceptionObject);
		}

		private static void OnDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
		{
			HandleException(e.Exception);
		}

		private static void InitializeInstallerUpdater()
		{
			var installerUpdaterSettings = new InstallUpdateSettings
			{
				AppPath = ApplicationConstants.AppPath,
				AppName = ApplicationConstants.AppFileName,
				AppShortcut = ApplicationConstants.AppShortcut,
				AppDataPath = ApplicationConstants.BaseDataPath,
				AppUpgradeCode = "{46113380-F9B9-4D59-BBF7-39333B26960A}"
			};

			// Set in the static constructor because Main calls InstallUpdateManager.IsFirstRun and
			// Run, which follow these settings.
			InstallUpdateManager.SetSettings(installerUpdaterSettings);
		}
	}
}
