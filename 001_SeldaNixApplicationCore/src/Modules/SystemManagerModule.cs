using System;
using System.Threading.Tasks;
using SeldaNix.AppManager;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.ApplicationCore.Managers;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.ReactExtensions.Abstract;
using SeldaNix.ReactExtensions.Interfaces;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;

namespace SeldaNix.ApplicationCore.Modules
{
    /// <summary>
    /// An object that contains the native methods of the system manager, such as
    /// checking if system will be suspended, etc.
    /// </summary>
    public class SystemManagerModule : ReactNativeModuleEx, ISystemManagerModule
    {
        /// <summary>
        /// Guards the dependency and its ownership flag together, so destroying the module and
        /// setting a new manager cannot interleave.
        /// </summary>
        private readonly object objectLocker = new object();

        private readonly ILogger logger = new LazyLogger<SystemManagerModule>();

        private ISystemManager systemManager;

        /// <summary>
        /// True only when this module built the manager. An injected manager leaves it false, so
        /// the module never disposes it.
        /// </summary>
        private bool shouldDisposeDependency;

        public SystemManagerModule(ReactContext reactContext)
            : base(reactContext)
        {
            // initialize the dependencies inside the module
            this.systemManager = new SystemManager();
            this.shouldDisposeDependency = true;
        }

        /// <summary>
        /// Used when the caller supplies the manager. Ownership stays with the caller, so this
        /// manager is not disposed when the module is destroyed.
        /// </summary>
        public SystemManagerModule(ReactContext reactContext, ISystemManager dependency)
            : base(reactContext)
        {
            this.systemManager = dependency
                                 ?? throw new ArgumentNullException(
                                        paramName: nameof(dependency),
                                        message: "Failed to create system manager module");
        }

        #region Properties

        public override string Name
        {
            get
            {
                return "SystemManagerNativeComponent";
            }
        }

        public ISystemManager SystemManager
        {
            get
            {
                return this.systemManager;
            }

            set
            {
                this.SetSystemManager(value);
            }
        }

        #endregion

        #region Life-Cycle

        /// <summary>
        /// Subscribes here and unsubscribes in OnSuspend, so system events reach script only while
        /// the module is resumed.
        /// </summary>
        public override void OnResume()
        {
            this.logger.Trace("Resuming module...");

            this.AddEventEmitters();

            base.OnResume();
        }

        public override void OnSuspend()
        {
            this.logger.Trace("Suspending module...");

            this.RemoveEventEmitters();

            base.OnSuspend();
        }

        /// <summary>
        /// Unsubscribes before the manager is disposed and cleared; once the reference is null, the
        /// handlers can no longer be detached from it.
        /// </summary>
        protected override void DestroyModule()
        {
            this.logger.Info("Destroying module...");

            lock (this.objectLocker)
            {
                // unsubscribe from events
                this.RemoveEventEmitters();

                // Only an owned, concrete SystemManager is disposed; an injected manager is just
                // released.
                if (this.shouldDisposeDependency
                    && this.systemManager != null)
                {
                    (this.systemManager as SystemManager)?.Dispose();
                }

                this.systemManager = null;
            }

            base.DestroyModule();
        }

        #endregion

        #region Methods


        /// <summary>
        /// Returns the name of this computer.
        /// </summary>
        [ReactMethod]
        public void getMachineName(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var result = this.systemManager.MachineName;

            promise.Resolve(result);
        }

        /// <summary>
        /// Gets the network domain name associated with the current user.
        /// </summary>
        [ReactMethod]
        public void getUserDomainName(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var result = this.systemManager.UserDomainName;

            promise.Resolve(result);
        }

        /// <summary>
        /// Gets the user name of the person associated with the current thread.
        /// </summary>
        [ReactMethod]
        public void getUserName(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var result = this.systemManager.UserName;

            promise.Resolve(result);
        }

        /// <summary>
        /// Gets the friendly name of the person associated with the current thread.
        /// </summary>
        [ReactMethod]
        public void getFriendlyUserName(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var result = this.systemManager.FriendlyUserName;

            promise.Resolve(result);
        }

        /// <summary>
        /// Gets the operating system version information.
        /// </summary>
        [ReactMethod]
        public void getOSVersion(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // The version is sent as an indented JSON string, so script receives text that it
                // must parse itself. A serialization failure rejects the promise.
                var result = JsonConvert.SerializeObject(
                    this.systemManager.OSVersion,
                    Formatting.Indented);

                promise.Resolve(result);
            }
            catch (Exception ex)
            {
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Gets the .Net framework versions installed on this machine.
        /// </summary>
        [ReactMethod]
        public void getDotNetVersions(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }


            try
            {
                // Sent as JSON text, the same way as getOSVersion.
                var result = JsonConvert.SerializeObject(
                    this.systemManager.DotNetVersions,
                    Formatting.Indented);
                promise.Resolve(result);
            }
            catch (Exception ex)
            {
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Gets the CLR version associated with this app.
        /// </summary>
        [ReactMethod]
        public void getCLRVersion(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // Sent as JSON text, the same way as getOSVersion.
                var result = JsonConvert.SerializeObject(
                    this.systemManager.CLRVersion,
                    Formatting.Indented);

                promise.Resolve(result);
            }
            catch (Exception ex)
            {
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Gets the number of logical processors on the current machine.
        /// </summary>
        [ReactMethod]
        public void getProcessorCount(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var result = this.systemManager.ProcessorCount;

            promise.Resolve(result);
        }

        /// <summary>
        /// Gets the amount of physical memory mapped to the process context.
        /// </summary>
        [ReactMethod]
        public void getMemoryUsage(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var result = this.systemManager.MemoryUsage;

            promise.Resolve(result);
        }

        /// <summary>
        /// Gets a stack trace that represents the sequence of calls from the beginning
        /// of the application to when the method is called.
        /// </summary>
        /// <returns>
        /// A string that represents the sequence of calls from the beginning of the
        /// application to when the method is called.
        /// </returns>
        [ReactMethod]
        public void getStackTrace(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var result = this.systemManager.StackTrace;

            promise.Resolve(result);
        }

        /// <summary>
        /// Returns true if the desktop in the current user session is locked,
        /// otherwise false is returned. The desktop cannot be determined to be locked
        /// if this application is not on the default desktop. The explorer process
        /// must be running in the user session.
        /// </summary>
        /// <returns>
        /// True if the desktop in the current user session is locked, otherwise false.
        /// </returns>
        [ReactMethod]
        public void getIsSessionLocked(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var result = this.systemManager.IsSessionLocked;

            promise.Resolve(result);
        }

        /// <summary>
        /// Returns true if the current response to the HandleShutdown event is
        /// ShutdownReason.SystemShutdown, otherwise false is returned. This method
        /// always returns false if this method is called outside the event
        /// handler for HandleShutdown.
        /// </summary>
        /// <returns>
        /// True if the operating system has indicated that the state of the system user
        /// session is ending, otherwise false.
        /// </returns>
        [ReactMethod]
        public void getIsSessionEnding(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var result = this.systemManager.IsSessionEnding;

            promise.Resolve(result);
        }

        /// <summary>
        /// Returns true if the current application is watching for system events from
        /// the operating system. Applications that require system event notifications
        /// must keep references to all event handlers while monitoring is enabled.
        /// </summary>
        /// <returns>
        /// True if the current application is watching for system events from
        /// the operating system, otherwise false.
        /// </returns>
        [ReactMethod]
        public void getIsSessionEnded(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var result = this.systemManager.IsSessionEnded;

            promise.Resolve(result);
        }

        [ReactMethod]
        public void saveImageToClipboard(string base64Content, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // The manager's result is resolved as it is returned. This call is not wrapped in a
            // try, so an exception from the manager does not become a rejection.
            var result = this.systemManager.SaveImageToClipboard(base64Content);

            promise.Resolve(result);
        }

        /// <summary>
        /// Gets the value of the specified environment variable.
        /// </summary>
        /// <param name="variable">
        /// The environment variable name.
        /// </param>
        /// <returns>
        /// A string containing the value of the environment variable,
        /// or a null reference if the variable was not defined.
        /// </returns>
        [ReactMethod]
        public void getEnvironmentVariable(string variable, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var result = this.systemManager.GetEnvironmentVariable(variable);

            promise.Resolve(result);
        }

        /// <summary>
        /// Sets the value of a system environment variable.
        /// </summary>
        /// <param name="variable">
        /// The environment variable name.
        /// </param>
        /// <param name="value">
        /// The value of the environment variable;
        /// specify null to remove the variable.
        /// </param>
        [ReactMethod]
        public void setEnvironmentVariable(string variable, string value, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // The change is logged after it is made, with the name and value as given, including a
            // null value.
            var result = this.systemManager.SetEnvironmentVariable(variable, value);

            this.logger.Info(
                $"A system environment variable has been changed: {variable}={value}...");

            promise.Resolve(result);
        }

        /// <summary>
        /// Sends a system command to an embedded browser.
        /// </summary>
        /// <param name="command">
        /// The system command.
        /// </param>
        /// <param name="commandParameter">
        /// The system command parameter.
        /// </param>
        [ReactMethod]
        public void sendCommand(
            string command,
            JObject commandParameter,
            IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var result = this.systemManager.SendCommand(command, commandParameter);

            promise.Resolve(result);
        }

        /// <summary>
        /// Gets a value indicating if an internet proxy server
        /// is in use by this machine.
        /// </summary>
        /// <returns>
        /// True if an Internet proxy server is already in use by machine,
        /// otherwise false.
        /// </returns>
        [ReactMethod]
        public void getInternetProxyEnabled(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var result = this.systemManager.IsInternetProxyEnabled;

            promise.Resolve(result);
        }

        /// <summary>
        /// Gets a value indicating if an internet proxy server
        /// is in use by this machine, and the value bypass proxy
        /// for local addresses setting is disabled.
        /// </summary>
        /// <returns>
        /// True if an Internet proxy server is already in use by machine which
        /// is configured to bypass the proxy server for local addresses, otherwise
        /// false.
        /// </returns>
        [ReactMethod]
        public void getInternetProxyEnabledWithNoLocalOverride(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var result = this.systemManager.IsInternetProxyEnabledWithNoLocalOverride;

            promise.Resolve(result);
        }

        /// <summary>
        /// Gets a value indicating if the user is an administrator.
        /// </summary>
        /// <returns>
        /// True if the current application is running under an administrator account,
        /// otherwise false.
        /// </returns>
        [ReactMethod]
        public async void isUserAdmin(IPromise promise)
        {
            // The admin check runs on a pool thread, so the bridge thread is not held while it
            // completes.
            bool isUserAdmin = await Task.Run(() => this.systemManager.IsUserAdmin);

            promise.Resolve(isUserAdmin);
        }

        /// <summary>
        /// Gets a value indicating if the user accout control is enabled.
        /// </summary>
        /// <returns>
        /// True if the current user account is administrator and user account control
        /// enabled, otherwise false.
        /// </returns>
        [ReactMethod]
        public async void isUacEnabled(IPromise promise)
        {
            // Runs on a pool thread for the same reason as isUserAdmin.
            bool isUacEnabled = await Task.Run(() => this.systemManager.IsUacEnabled);

            promise.Resolve(isUacEnabled);
        }

        /// <summary>
        /// Opens the emoji picker field for the current focused window (if any).
        /// </summary>
        [ReactMethod]
        public void openEmojiPicker()
        {
            // A zero delay asks for the picker immediately.
            this.OpenEmojiPicker(TimeSpan.Zero);
        }

        /// <summary>
        /// Opens the emoji picker field for the current focused window (if any)
        /// with the specified delay.
        /// </summary>
        [ReactMethod]
        public void openEmojiPickerWithDelay(int delayInMilliseconds)
        {
            // The delay arrives from script in milliseconds; for example 250 becomes a TimeSpan of
            // 0.25 seconds.
            this.OpenEmojiPicker(TimeSpan.FromMilliseconds(delayInMilliseconds));
        }

        /// <summary>
        /// Detaches first so repeated resumes never attach a handler twice. The += lines need a
        /// non-null manager, so this must not run after the module is destroyed.
        /// </summary>
        private void AddEventEmitters()
        {
            // ensure all event emitters are removed
            this.RemoveEventEmitters();

            this.systemManager.SessionSwitched += this.OnSystemEventsSessionSwitch;
            this.systemManager.SessionEnding += this.OnSystemEventsSessionEnding;
            this.systemManager.SessionEnded += this.OnSystemEventsSessionEnded;
            this.systemManager.DisplaySettingsChanging += this.OnSystemEventsDisplaySettingsChanging;
            this.systemManager.DisplaySettingsChanged += this.OnSystemEventsDisplaySettingsChanged;
            this.systemManager.PowerModeChanged += this.OnSystemEventsPowerModeChanged;
        }

        private void RemoveEventEmitters()
        {
            // Lets suspend or destroy run safely after the manager has already been cleared.
            if (this.systemManager == null)
            {
                return;
            }

            this.systemManager.SessionSwitched -= this.OnSystemEventsSessionSwitch;
            this.systemManager.SessionEnding -= this.OnSystemEventsSessionEnding;
            this.systemManager.SessionEnded -= this.OnSystemEventsSessionEnded;
            this.systemManager.DisplaySettingsChanging -= this.OnSystemEventsDisplaySettingsChanging;
            this.systemManager.DisplaySettingsChanged -= this.OnSystemEventsDisplaySettingsChanged;
            this.systemManager.PowerModeChanged -= this.OnSystemEventsPowerModeChanged;
        }

        /// <summary>
        /// Each session handler logs the reason and forwards its enum name to script as a string
        /// payload.
        /// </summary>
        private void OnSystemEventsSessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            this.logger.Info($"The logged-in user's session has changed with reason: {e.Reason}...");
            new SystemManagerEvent(SystemManagerEventType.onSessionSwitch)
                .Dispatch(this.Context, e.Reason.ToString());
        }

        private void OnSystemEventsSessionEnding(object sender, SessionEndingEventArgs e)
        {
            this.logger.Info($"The logged-in user's session is ending with reason: {e.Reason}...");
            new SystemManagerEvent(SystemManagerEventType.onSessionEnding)
                .Dispatch(this.Context, e.Reason.ToString());
        }

        private void OnSystemEventsSessionEnded(object sender, SessionEndedEventArgs e)
        {
            this.logger.Info($"The logged-in user's session has ended with reason: {e.Reason}...");
            new SystemManagerEvent(SystemManagerEventType.onSessionEnded)
                .Dispatch(this.Context, e.Reason.ToString());
        }

        private void OnSystemEventsDisplaySettingsChanging(object sender, EventArgs e)
        {
            this.logger.Info("The system's display settings are changing...");
            // Display events carry no payload.
            new SystemManagerEvent(SystemManagerEventType.onDisplaySettingsChanging)
                .Dispatch(this.Context, null);
        }

        private void OnSystemEventsDisplaySettingsChanged(object sender, EventArgs e)
        {
            this.logger.Info("The system's display settings have changed...");
            new SystemManagerEvent(SystemManagerEventType.onDisplaySettingsChanged)
                .Dispatch(this.Context, null);
        }

        private void OnSystemEventsPowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            this.logger.Info($"The system's power mode has changed to {e.Mode}...");
            // The power mode is forwarded by its enum name, for example "Resume".
            new SystemManagerEvent(SystemManagerEventType.onPowerModeChanged)
                .Dispatch(this.Context, e.Mode.ToString());
        }

        /// <summary>
        /// The dependency may be replaced only before initialization and never after destroy. The
        /// state checks run outside the lock, and the assignment runs inside it.
        /// </summary>
        private void SetSystemManager(ISystemManager dependency)
        {
            if (dependency == null)
            {
                throw new ArgumentNullException(
                    paramName: nameof(dependency),
                    message: "Failed to set ISystemManager dependency");
            }

            if (this.IsDestroyed)
            {
                throw new InvalidOperationException(
                    "Dependency cannot be set after the module has been destroyed");
            }

            if (this.IsInitialized)
            {
                throw new InvalidOperationException(
                    "Dependency cannot be set once the module is initialized");
            }

            lock (this.objectLocker)
            {
                // set the module dependency
                this.systemManager = dependency;

                // do not dispose this dependency as it was created elsewhere
                this.shouldDisposeDependency = false;
            }
        }

        /// <summary>
        /// Failures are only logged. The bridge methods that call this take no promise, so script
        /// never learns the outcome. A false result means no picker was available.
        /// </summary>
        private void OpenEmojiPicker(TimeSpan delay)
        {
            try
            {
                var focusedWindows = this.systemManager.OpenEmojiPicker(delay);

                if (focusedWindows)
                {
                    this.logger.Trace($"Open emoji picker with delay " +
                        $"[{ delay.TotalMilliseconds }] ms.");
                }
                else
                {
                    this.logger.Info("Unable to open emoji picker because it is not available.");
                }
            }
            catch (Exception ex)
            {
                this.logger.Error($"Failed to open the emoji picker - { ex }");
            }
        }

        #endregion
    }
}
