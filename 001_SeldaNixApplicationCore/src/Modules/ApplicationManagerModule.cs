/*
 * Bridges application-level queries and commands from JavaScript to an IApplicationManager.
 * Getters resolve a promise with a value read from the manager, setters write through and log the
 * change, and other methods restart, close or forward arbitrary commands. The default constructor
 * creates and owns the manager, while a manager supplied from outside is never disposed by the
 * module. Focus and blur from the manager are re-emitted to JavaScript while the module is
 * resumed. OnResume subscribes, while OnSuspend and DestroyModule unsubscribe, all under
 * objectLocker. Screen saver state is changed through SetThreadExecutionState on the WPF
 * dispatcher thread, and the last requested state is cached in a field.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Events;
using SeldaNix.ApplicationCore.Exceptions;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.ApplicationCore.Managers;
using SeldaNix.ApplicationCore.Native;
using SeldaNix.Logging;
using SeldaNix.Logging.Extensions;
using SeldaNix.Logging.Interfaces;
using SeldaNix.ReactExtensions.Abstract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using static SeldaNix.ApplicationCore.Native.NativeMethods;

namespace SeldaNix.ApplicationCore.Modules
{
	public class ApplicationManagerModule : ReactNativeModuleEx, IApplicationManagerModule
	{
		// This object can be used for locking resource while module lifecycle events are handled
		private readonly object objectLocker = new object();
		private readonly ILogger logger = new LazyLogger<ApplicationManagerModule>();
		private IApplicationManager applicationManager;
		/// <summary>
		/// True only when the default constructor created the manager, which is the only case in
		/// which DestroyModule disposes it.
		/// </summary>
		private bool shouldDisposeDependency;
		/// <summary>
		/// Reflects the last enable or disable call made through this module, not a value read back
		/// from the operating system.
		/// </summary>
		private bool isScreenSaverDisabled;

		/// <summary>
		/// Setting goes through SetApplicationManager, which rejects null and any change once the
		/// module is initialized or destroyed, and marks the new manager as not owned.
		/// </summary>
		public IApplicationManager ApplicationManager
		{
			get
			{
				return applicationManager;
			}
			set
			{
				SetApplicationManager(value);
			}
		}

		public ApplicationManagerModule(ReactContext reactContext) : base(reactContext)
		{
			applicationManager = new ApplicationManager();
			shouldDisposeDependency = true;
		}

		// This constructor should be used for allowing developers to set a mock for the IApplicationManager instance
		public ApplicationManagerModule(ReactContext reactContext, IApplicationManager dependency) : base(reactContext)
		{
			if (dependency == null)
			{
				throw new ArgumentNullException(nameof(dependency), "Failed to create application manager module");
			}

			// shouldDisposeDependency stays false, so the caller keeps ownership of the supplied
			// manager.
			applicationManager = dependency;
		}

		public override JObject ModuleConstants
		{
			get
			{
				// vdiMode is the only constant, read from the manager each time the bridge asks
				// for the constants.
				return JObject.FromObject(new Dictionary<string, object>()
				{
					{ "vdiMode", applicationManager.VdiMode },
				});
			}
		}

		public override string Name
		{
			get
			{
				return "AppManagerNativeComponent";
			}
		}

		public override void OnResume()
		{
			logger.Trace("Resuming module...");

			AddEventEmitters();

			base.OnResume();
		}

		public override void OnSuspend()
		{
			logger.Trace("Suspending module...");

			RemoveEventEmitters();

			base.OnSuspend();
		}

		protected override void DestroyModule()
		{
			logger.Info("Destroying module...");

			lock (objectLocker)
			{
				RemoveEventEmitters();

				// When shouldDisposeDependency is true, the manager came from the default
				// constructor, so the cast to ApplicationManager succeeds and Dispose runs.
				if (shouldDisposeDependency && applicationManager != null)
				{
					(applicationManager as ApplicationManager)?.Dispose();
				}
				// With the field null, later RemoveEventEmitters calls return early instead of
				// touching a disposed manager.
				applicationManager = null;
			}

			base.DestroyModule();
		}

		[ReactMethod]
		public void getAppId(IPromise promise)
		{
			if (promise == null)
			{
				throw new ArgumentNullException(nameof(promise));
			}

			int appId = applicationManager.AppId;

			promise.Resolve(appId);
		}

		[ReactMethod]
		public void getAppPath(IPromise promise)
		{
			if (promise == null)
			{
				throw new ArgumentNullException(nameof(promise));
			}

			string appPath = applicationManager.AppPath;

			promise.Resolve(appPath);
		}

		[ReactMethod]
		public void getAppDirectory(IPromise promise)
		{
			if (promise == null)
			{
				throw new ArgumentNullException(nameof(promise));
			}

			string appDirectory = applicationManager.AppDirectory;

			promise.Resolve(appDirectory);
		}

		[ReactMethod]
		public void getAppFileName(IPromise promise)
		{
			if (promise == null)
			{
				throw new ArgumentNullException(nameof(promise));
			}

			string appFileName = applicationManager.AppFileName;

			promise.Resolve(appFileName);
		}

		[ReactMethod]
		public void getAppName(IPromise promise)
		{
			if (promise == null)
			{
				throw new ArgumentNullException(nameof(promise));
			}

			string appName = applicationManager.AppName;

			promise.Resolve(appName);
		}

		[ReactMethod]
		public void getAppDataPath(IPromise promise)
		{
			if (promise == null)
			{
				throw new ArgumentNullException(nameof(promise));
			}

			string dataPath = applicationManager.AppDataPath;

			promise.Resolve(dataPath);
		}

		[ReactMethod]
		public void setAppDataPath(string value)
		{
			var oldValue = applicationManager.AppDataPath;
			// A null from JavaScript is stored as an empty string. The log and resource path
			// setters below follow the same rule.
			applicationManager.AppDataPath = value ?? string.Empty;
			logger.Info($"The application's data directory was changed from {oldValue} to {applicationManager.AppDataPath}...");
		}

		[ReactMethod]
		public void getAppLogPath(IPromise promise)
		{
			if (promise == null)
			{
				throw new ArgumentNullException(nameof(promise));
			}

			string logPath = applicationManager.AppLogPath;

			promise.Resolve(logPath);
		}

		[ReactMethod]
		public void setAppLogPath(string value)
		{
			var oldValue = applicationManager.AppLogPath;
			applicationManager.AppLogPath = value ?? string.Empty;
			logger.Info($"The application's log directory was changed from {oldValue} to {applicationManager.AppLogPath}...");
		}

		[ReactMethod]
		public void getAppResourcePath(IPromise promise)
		{
			if (promise == null)
			{
				throw new ArgumentNullException(nameof(promise));
			}

			string resourcePath = applicationManager.AppResourcePath;

			promise.Resolve(resourcePath);
		}

		[ReactMethod]
		public void setAppResourcePath(string value)
		{
			var oldValue = applicationManager.AppResourcePath;
			applicationManager.AppResourcePath = value ?? string.Empty;
			logger.Info($"The application's resource directory was changed from {oldValue} to {applicationManager.AppResourcePath}...");
		}

		[ReactMethod]
		public void getAppVersion(IPromise promise)
		{
			if (promise == null)
			{
				throw new ArgumentNullException(nameof(promise));
			}

			// Stays empty when AppVersion is null, so JavaScript then receives "" rather than JSON
			// text.
			string appVersion = string.Empty;
			try
			{
				var version = applicationManager.AppVersion;

				if (version != null)
				{
					// Each System.Version component becomes a field. A version built from fewer
					// parts reports -1 for the missing ones: new Version(1, 2) gives build -1,
					// revision -1 and version "1.2". MajorRevision and MinorRevision are the high
					// and low 16 bits of Revision.
					var jversion = new JObject();
					jversion["build"] = version.Build;
					jversion["major"] = version.Major;
					jversion["majorrevision"] = version.MajorRevision;
					jversion["minor"] = version.Minor;
					jversion["minorrevision"] = version.MinorRevision;
					jversion["revision"] = version.Revision;
					jversion["version"] = version.ToString();

					// JObject.ToString produces indented JSON text, so the promise resolves with a
					// string, not an object.
					appVersion = jversion.ToString();
				}

				promise.Resolve(appVersion);
			}
			catch (Exception e)
			{
				promise.Reject(e);
			}
		}

		[ReactMethod]
		public void getAppFileVersion(IPromise promise)
		{
			if (promise == null)
			{
				throw new ArgumentNullException(nameof(promise));
			}

			try
			{
				// Serialized to indented JSON text as well, matching the string form returned by
				// getAppVersion.
				var version = JsonConvert.SerializeObject(applicationManager.AppFileVersion, Formatting.Indented);

				promise.Resolve(version);
			}
			catch (Exception e)
			{
				promise.Reject(e);
			}
		}

		[ReactMethod]
		public void getLocale(IPromise promise)
		{
			if (promise == null)
			{
				throw new ArgumentNullException(nameof(promise));
			}

			CultureInfo locale = applicationManager.Locale;

			promise.Resolve(locale);
		}

		[ReactMethod]
		public void getLanguage(IPromise promise)
		{
			if (promise == null)
			{
				throw new ArgumentNullException(nameof(promise));
			}

			CultureInfo language = applicationManager.Language;

			promise.Resolve(language);
		}

		[ReactMethod]
		public void getAppProperty(string key, IPromise promise)
		{
			if (promise == null)
			{
				throw new ArgumentNullException(nameof(promise));
			}

			var value = applicationManager.GetProperty(key);

			promise.Resolve(value);
		}

		[ReactMethod]
		public void setAppProperty(string key, string value)
		{
			applicationManager.SetProperty(key, value);

			logger.Info($"An application property has been changed {key}={value}...");
		}

		[ReactMethod]
		public void getAppConfigProperty(string key, IPromise promise)
		{
			if (promise == null)
			{
				throw new ArgumentNullException(nameof(promise));
			}

			var value = applicationManager.GetConfigProperty(key);

			promise.Resolve(value);
		}

		[ReactMethod]
		public void setAppConfigProperty(string key, string value)
		{
			applicationManager.SetConfigProperty(key, value);

			logger.Info($"An application configuration property has been changed {key}={value}...");
		}

		[ReactMethod]
		public void restartApplication(JObject settings)
		{
			logger.Info($"A restart application request ocurred with parameters={settings}");
			try
			{
				RestartParams restartParams = null;
				if (settings != null)
				{
					// The JObject is turned back into text so Json.NET can bind it to
					// RestartParams.
					restartParams = JsonConvert.DeserializeObject<RestartParams>(settings.ToString());
				}

				// With no settings from JavaScript, a Normal restart is requested.
				if (restartParams == null)
				{
					restartParams = new RestartParams()
					{
						RestartType = RestartAppType.Normal
					};
				}

				// Exceptions from parsing or from Restart are caught and dropped here, so
				// JavaScript receives no error.
				applicationManager.Restart(restartParams);
			}
			catch (Exception)
			{
			}
		}

		[ReactMethod]
		public void closeApplication(int exitCode)
		{
			logger.Info($"A close application request ocurred with exitcode={exitCode}");
			applicationManager.Shutdown(exitCode);
		}

		[ReactMethod]
		public void getIsScreenSaverDisabled(IPromise promise)
		{
			if (promise == null)
			{
				throw new ArgumentNullException(nameof(promise));
			}

			promise.Resolve(isScreenSaverDisabled);
		}

		[ReactMethod]
		public void disableScreenSaver()
		{
			DisableScreenSaver();
		}

		[ReactMethod]
		public void enableScreenSaver()
		{
			EnableScreenSaver();
		}

		[ReactMethod]
		public void getCrashesCount(IPromise promise)
		{
			if (promise == null)
			{
				throw new ArgumentNullException(nameof(promise));
			}

			promise.Resolve(this.applicationManager.CrashesCount);
		}

		[ReactMethod]
		public async void enableCrashReporting(bool enable)
		{
			this.logger.Info($"enableCrashReporting {enable}");
			// As an async void method, the bridge call returns at the first await, and the outcome
			// is never reported back to JavaScript.
			await this.applicationManager.EnableCrashReportingAsync(enable);
		}

		[ReactMethod]
		public void sendCommand(string command, JObject commandParameter, IPromise promise)
		{
			if (promise == null)
			{
				throw new ArgumentNullException(nameof(promise));
			}

			object result = ApplicationManager.SendCommand(command, commandParameter);
			promise.Resolve(result);
		}

		private void AddEventEmitters()
		{
			lock (objectLocker)
			{
				// Removing first keeps handlers from being attached twice when OnResume runs more
				// than once, because removing a handler that was never attached does nothing. The
				// nested lock is re-entered on the same thread, so it does not block.
				RemoveEventEmitters();

				applicationManager.Activated += OnApplicationActivated;
				applicationManager.Deactivated += OnApplicationDeactivated;
			}
		}

		private void RemoveEventEmitters()
		{
			lock (objectLocker)
			{
				// After DestroyModule the manager is null, so a later suspend or destroy skips
				// unsubscribing.
				if (applicationManager == null)
				{
					return;
				}

				applicationManager.Activated -= OnApplicationActivated;
				applicationManager.Deactivated -= OnApplicationDeactivated;
			}
		}

		private void OnApplicationActivated(object sender, EventArgs e)
		{
			// Activated maps to onFocus and Deactivated to onBlur. Both are dispatched through
			// this module's React context.
			var appManagerEvent = new AppManagerEvent(AppManagerEventType.onFocus);
			appManagerEvent.Dispatch(this.Context);
		}

		private void OnApplicationDeactivated(object sender, EventArgs e)
		{
			var appManagerEvent = new AppManagerEvent(AppManagerEventType.onBlur);
			appManagerEvent.Dispatch(this.Context);
		}

		private void SetApplicationManager(IApplicationManager dependency)
		{
			if (dependency == null)
			{
				throw new ArgumentNullException(nameof(dependency), "Failed to set application manager dependency");
			}
			else if (IsDestroyed == true)
			{
				throw new InvalidOperationException("Dependency cannot be set after the module has been destroyed");
			}
			else if (IsInitialized == true)
			{
				throw new InvalidOperationException("Dependency cannot be set once the module is initialized");
			}

			// Once replaced, the external manager is not disposed by DestroyModule.
			lock (objectLocker)
			{
				this.applicationManager = dependency;
				shouldDisposeDependency = false;
			}
		}

		private void DisableScreenSaver()
		{
			// ES_CONTINUOUS keeps these requirements in force until the next call with
			// ES_CONTINUOUS. DISPLAY_REQUIRED and SYSTEM_REQUIRED stop the display from blanking
			// and the system from sleeping on idle.
			SetThreadExecutionStateInternal(EXECUTION_STATE.ES_CONTINUOUS | EXECUTION_STATE.ES_DISPLAY_REQUIRED | EXECUTION_STATE.ES_SYSTEM_REQUIRED);
			isScreenSaverDisabled = true;
			logger.Info($"The system screen saver has been disabled");
		}

		private void EnableScreenSaver()
		{
			// Passing ES_CONTINUOUS alone clears the earlier requirements, letting the screen
			// saver and idle sleep work again.
			SetThreadExecutionStateInternal(EXECUTION_STATE.ES_CONTINUOUS);
			isScreenSaverDisabled = false;
			logger.Info("The system screen saver has been re-enabled");
		}

		private static void SetThreadExecutionStateInternal(EXECUTION_STATE esFlags)
		{
			// The execution state belongs to the calling thread, so both enable and disable are
			// run on the dispatcher thread. Calls arriving from a bridge worker thread would
			// otherwise set and clear state on different threads. Dispatcher.Invoke blocks until
			// the call has run.
			if (Application.Current.Dispatcher.CheckAccess())
			{
				SeldaNix.ApplicationCore.Native.NativeMethods.SetThreadExecutionState(esFlags);
				return;
			}

			Application.Current.Dispatcher.Invoke(new Action(() =>
			{
				SeldaNix.ApplicationCore.Native.NativeMethods.SetThreadExecutionState(esFlags);
			}));
		}
	}
}
