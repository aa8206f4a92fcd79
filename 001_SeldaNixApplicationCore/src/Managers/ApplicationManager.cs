/*
 * Wraps a WPF Application and re-raises its Activated, Deactivated and Exit events as lock-guarded
 * events of its own, while tracking IsActivated and IsExiting. The constructor stores the
 * application, builds a DispatcherFacade over its dispatcher, fixes the details object, and
 * attaches handlers on the dispatcher thread. Dispose detaches them again. Restart and Shutdown
 * first raise a request event and then call the action registered through SetRestartAction or
 * SetShutdownAction. Once Exit has fired, Activated and Deactivated are no longer forwarded and
 * Shutdown does nothing. Detail properties read from AppDetails on every access, and window
 * lookups are marshalled to the dispatcher thread.
 */
using System;
using System.Threading.Tasks;
using SeldaNix.ApplicationCore.Utilities;
using SeldaNix.ApplicationCore.Events;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.ApplicationCore.Extentions;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.Interfaces;
using System.Diagnostics;
using System.Globalization;
using System.Windows;

namespace SeldaNix.ApplicationCore.Managers
{
    public class ApplicationManager : IApplicationManager, IDisposable
    {
        /// <summary>
        /// Each backing event starts with a no-op handler, so raising it with no subscribers does
        /// nothing.
        /// </summary>
        private event EventHandler activatedEvent = (e, m) => { };
        private event EventHandler deactivatedEvent = (e, m) => { };
        private event ExitEventHandler exitEvent = (e, m) => { };
        private event EventHandler<RestartRequestedEventArgs> restartRequestedEvent = (e, m) => { };
        private event EventHandler<ShutdownRequestedEventArgs> shutdownRequestedEvent = (e, m) => { };

        /// <summary>
        /// Guards the add and remove accessors, the IsActivated and IsExiting updates, and every
        /// Fire method. Handlers therefore run while this lock is held.
        /// </summary>
        private readonly object objectLocker = new object();
        private readonly DispatcherFacade dispatcher;

        /// <summary>
        /// Set through SetRestartAction and SetShutdownAction. While null, Restart and Shutdown
        /// only raise their events.
        /// </summary>
        private Action<RestartParams> restartAction;
        private Action<ShutdownParams> shutdownAction;

        /// <summary>
        /// Set once by Dispose(bool). Later Dispose calls return straight away.
        /// </summary>
        private bool disposeValue;

        protected Application Application { get; }

        /// <summary>
        /// Application.Current is null when no WPF Application exists, and the main constructor
        /// then throws ArgumentNullException.
        /// </summary>
        public ApplicationManager() :
            this(Application.Current)
        {
        }

        public ApplicationManager(ApplicationDetails details) :
            this(Application.Current, details)
        {
        }

        public ApplicationManager(Application application) :
            this(application, null)
        {
        }

        /// <summary>
        /// exceptionManager may be left null, but EnableCrashReportingAsync calls it directly, so
        /// it must be supplied before that method is used.
        /// </summary>
        public ApplicationManager(
            Application application,
            ApplicationDetails details,
            IExceptionManager exceptionManager = null)
        {
            if (application == null)
            {
                throw new ArgumentNullException(nameof(application), "Failed to create application manager");
            }

            Application = application;
            // The facade must exist before SubscribeToEvents runs, because subscription checks its
            // thread access.
            dispatcher = new DispatcherFacade(Application.Dispatcher);

            // Supplied details go through DeepCopy. With null, GetAppDetails builds fallback
            // details from the process and the entry assembly.
            AppDetails = details?.DeepCopy() ?? GetAppDetails();
            ExceptionManager = exceptionManager;

            SubscribeToEvents();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposeValue)
            {
                return;
            }

            // The finally block marks the object disposed even if unsubscribing throws, so a
            // failed detach is not retried.
            try
            {
                // With disposing false, nothing is detached and only the flag is set.
                if (disposing)
                {
                    UnsubscribeFromEvents();
                }
            }
            finally
            {
                disposeValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Custom accessors take objectLocker, so subscribing never overlaps a Fire method running
        /// on another thread.
        /// </summary>
        public event EventHandler Activated
        {
            add
            {
                lock (objectLocker)
                {
                    activatedEvent += value;
                }
            }
            remove
            {
                lock (objectLocker)
                {
                    activatedEvent -= value;
                }
            }
        }

        public event EventHandler Deactivated
        {
            add
            {
                lock (objectLocker)
                {
                    deactivatedEvent += value;
                }
            }
            remove
            {
                lock (objectLocker)
                {
                    deactivatedEvent -= value;
                }
            }
        }

        public event ExitEventHandler Exit
        {
            add
            {
                lock (objectLocker)
                {
                    exitEvent += value;
                }
            }
            remove
            {
                lock (objectLocker)
                {
                    exitEvent -= value;
                }
            }
        }

        public event EventHandler<RestartRequestedEventArgs> RestartRequested
        {
            add
            {
                lock (objectLocker)
                {
                    restartRequestedEvent += value;
                }
            }
            remove
            {
                lock (objectLocker)
                {
                    restartRequestedEvent -= value;
                }
            }
        }

        public event EventHandler<ShutdownRequestedEventArgs> ShutdownRequested
        {
            add
            {
                lock (objectLocker)
                {
                    shutdownRequestedEvent += value;
                }
            }
            remove
            {
                lock (objectLocker)
                {
                    shutdownRequestedEvent -= value;
                }
            }
        }

        public IDispatcher Dispatcher => dispatcher;

        public bool IsActivated { get; private set; }

        public bool IsExiting { get; private set; }

        public ApplicationDetails AppDetails { get; }

        public IExceptionManager ExceptionManager { get; }

        public int AppId => GetAppId();

        public string AppPath => GetAppPath();

        public string AppDirectory => GetAppDirectory();

        public string AppFileName => GetAppFileName();

        public string AppName => GetAppName();

        /// <summary>
        /// These three setters write into the manager's own AppDetails instance, which may be a
        /// copy of the caller's details.
        /// </summary>
        public string AppDataPath {get { return AppDetails.DataPath; }set { AppDetails.DataPath = value; }}

        public string AppLogPath {get { return AppDetails.LogPath; }set { AppDetails.LogPath = value; }}

        public string AppResourcePath {get { return AppDetails.ResourcePath; }set { AppDetails.ResourcePath = value; }}

        public Version AppVersion => GetAppVersion();

        public FileVersionInfo AppFileVersion => GetAppFileVersion();

        public bool VdiMode => GetVdiMode();

        public Window AppMainWindow => GetAppMainWindow();

        public WindowCollection AppWindowCollection => GetAppWindowCollection();

        public CultureInfo Locale => GetLocale();

        public CultureInfo Language => GetLanguage();

        public int CrashesCount { get; set; }

        public void Restart()
        {
            Restart(null);
        }

        public void Restart(RestartParams restartParams)
        {
            // A null argument becomes a Normal restart, so handlers always receive non-null
            // Params.
            var workingRestartParams = restartParams ?? new RestartParams {RestartType = RestartAppType.Normal};

            // The event is raised synchronously on the caller's thread before any restart work
            // starts.
            FireRestartRequestedEvent(new RestartRequestedEventArgs { Params = workingRestartParams });

            if (restartAction != null)
            {
                // The task is not kept. Restart returns before the action runs, and exceptions
                // thrown by the action never reach the caller.
                Task.Run(() => restartAction(workingRestartParams));
            }
        }

        public void Shutdown(int exitCode)
        {
            // IsExiting is set only by OnApplicationExit. Calls made before Exit fires raise the
            // event and run the action every time.
            if (IsExiting)
            {
                return;
            }

            // For example, Shutdown(1) passes ExitCode 1 to both the ShutdownRequested handlers
            // and the shutdown action.
            var e = new ShutdownParams {ExitCode = exitCode};

            FireShutdownRequestedEvent(new ShutdownRequestedEventArgs { Params = e });
            shutdownAction?.Invoke(e);
        }

        public bool HasProperty(string key)
        {
            // IsNullOrWhiteSpace already covers the IsNullOrEmpty cases, so null, "" and "   " all
            // give false.
            if (string.IsNullOrEmpty(key) ||
                string.IsNullOrWhiteSpace(key))
            {
                return false;
            }

            return Application.Properties.Contains(key);
        }

        public object GetProperty(string key)
        {
            // Returns null both for a missing key and for a key stored with a null value. Use
            // HasProperty to tell these apart.
            if (HasProperty(key))
            {
                return Application.Properties[key];
            }

            return null;
        }

        public void SetProperty(string key, object value)
        {
            // Blank keys are ignored silently. A null value is stored under the key rather than
            // removing it.
            if (string.IsNullOrEmpty(key) ||
                string.IsNullOrWhiteSpace(key))
            {
                return;
            }

            Application.Properties[key] = value;
        }

        public object GetConfigProperty(string key)
        {
            return null;
        }
        public void SetConfigProperty(string key, object value)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// The base implementation returns null for every command. Derived managers can override
        /// it.
        /// </summary>
        public virtual object SendCommand(string command, object commandParameter)
        {
            return default;
        }
        public Task EnableCrashReportingAsync(bool enable)
        {
            return ExceptionManager.EnableCrashReportingAsync(enable);
        }

        /// <summary>
        /// Each call replaces the previous action, and passing null clears it.
        /// </summary>
        public void SetRestartAction(Action<RestartParams> action)
        {
            restartAction = action;
        }

        public void SetShutdownAction(Action<ShutdownParams> action)
        {
            shutdownAction = action;
        }

        public void OverrideAppVersion(Version version)
        {
            if (version == null)
            {
                throw new ArgumentNullException(nameof(version), "Failed to override app version");
            }

            // The override is written into AppDetails, so AppVersion reports it from then on.
            AssertAppDetails();
            AppDetails.AppVersion = version;
        }

        private void SubscribeToEvents()
        {
            // Detaching first and then attaching keeps exactly one copy of each handler attached,
            // however often this runs.
            UnsubscribeFromEvents();

            if (dispatcher.HasThreadAccess)
            {
                SubscribeToEventsInternal();
            }
            else
            {
                // Runs the attachment on the dispatcher thread when the caller lacks access to it.
                dispatcher.Run(SubscribeToEventsInternal);
            }
        }

        private void SubscribeToEventsInternal()
        {
            // Removing a handler that was never added is a no-op, so this is harmless on the first
            // call.
            UnsubscribeFromEventsInternal();

            Application.Activated += OnApplicationActivated;
            Application.Deactivated += OnApplicationDeactivated;
            Application.Exit += OnApplicationExit;
        }

        private void UnsubscribeFromEvents()
        {
            // When the facade reports no available dispatcher, the handlers are left attached.
            if (!dispatcher.IsAvailable)
            {
                return;
            }

            if (dispatcher.HasThreadAccess)
            {
                UnsubscribeFromEventsInternal();
            }
            else
            {
                dispatcher.Run(UnsubscribeFromEventsInternal);
            }
        }

        private void UnsubscribeFromEventsInternal()
        {
            Application.Activated -= OnApplicationActivated;
            Application.Deactivated -= OnApplicationDeactivated;

            // While exiting, OnApplicationExit has already detached its own handler.
            if (!IsExiting)
            {
                Application.Exit -= OnApplicationExit;
            }
        }

        private void OnApplicationActivated(object sender, EventArgs e)
        {
            // IsActivated is updated even during exit. Only the forwarding of the event is
            // suppressed.
            lock (objectLocker)
            {
                IsActivated = true;

                // IsOkayToRaiseEvent takes objectLocker again. Monitor locks are reentrant, so
                // this does not block the thread already holding it.
                if (!IsOkayToRaiseEvent())
                {
                    return;
                }
            }

            FireActivatedEvent(e);
        }

        private void OnApplicationDeactivated(object sender, EventArgs e)
        {
            lock (objectLocker)
            {
                IsActivated = false;

                if (!IsOkayToRaiseEvent())
                {
                    return;
                }
            }

            FireDeactivatedEvent(e);
        }

        private void OnApplicationExit(object sender, ExitEventArgs e)
        {
            lock (objectLocker)
            {
                // IsExiting is set before the event is raised, so Activated and Deactivated events
                // arriving later are dropped and Shutdown becomes a no-op.
                IsExiting = true;
                // The handler detaches itself here, so it runs at most once while attached.
                Application.Exit -= OnApplicationExit;
            }

            FireExitEvent(e);
        }

        private void AssertAppDetails()
        {
            if (AppDetails == null)
            {
                throw new System.InvalidOperationException("Application details is missing");
            }
        }

        /// <summary>
        /// Fallback details: process id as AppId, the full path of the entry assembly and its
        /// version. When there is no managed entry assembly or it has no location, the path is
        /// empty; without an entry assembly the version is null.
        /// </summary>
        private ApplicationDetails GetAppDetails()
        {
            // While the constructor runs, AppDetails has not been assigned yet, so construction
            // always reaches the builder below.
            if (AppDetails != null)
            {
                return AppDetails;
            }

            var entryAssembly = System.Reflection.Assembly.GetEntryAssembly();
            var appBuilder = new ApplicationDetailsBuilder();

            // The fallback AppId is the current process id.
            appBuilder.SetAppId(Process.GetCurrentProcess().Id);
            var location = entryAssembly?.Location;
            appBuilder.SetAppPath(string.IsNullOrEmpty(location) ? string.Empty : System.IO.Path.GetFullPath(location));
            appBuilder.SetAppVersion(entryAssembly?.GetName().Version);

            return appBuilder.Build();
        }

        private int GetAppId()
        {
            AssertAppDetails();
            return AppDetails.AppId;
        }

        private string GetAppPath()
        {
            AssertAppDetails();
            return AppDetails.AppPath;
        }

        private string GetAppDirectory()
        {
            AssertAppDetails();
            return AppDetails.AppDirectory;
        }

        private string GetAppFileName()
        {
            AssertAppDetails();
            return AppDetails.AppFileName;
        }

        private string GetAppName()
        {
            AssertAppDetails();
            return AppDetails.AppName;
        }

        private Version GetAppVersion()
        {
            AssertAppDetails();
            return AppDetails.AppVersion;
        }

        private FileVersionInfo GetAppFileVersion()
        {
            AssertAppDetails();
            return AppDetails.AppFileVersion;
        }

        private bool GetVdiMode()
        {
            AssertAppDetails();
            return AppDetails.VdiMode;
        }

        private CultureInfo GetLocale()
        {
            AssertAppDetails();
            // The culture is read on each access. Without LocalizationDetails or a Locale, it
            // follows the thread's CurrentCulture at that moment.
            return AppDetails?.LocalizationDetails?.Locale ?? CultureInfo.CurrentCulture;
        }

        private CultureInfo GetLanguage()
        {
            AssertAppDetails();
            // Falls back the same way, but to CurrentUICulture.
            return AppDetails?.LocalizationDetails?.Language ?? CultureInfo.CurrentUICulture;
        }

        private bool IsOkayToRaiseEvent()
        {
            lock (objectLocker)
            {
                // Exiting is the only condition that blocks forwarding.
                return !IsExiting;
            }
        }

        private Window GetAppMainWindow()
        {
            if (Application == null)
            {
                return null;
            }

            Window result = null;

            if (dispatcher.HasThreadAccess)
            {
                result = GetAppMainWindowInternal();
            }
            else
            {
                // result is read right after Run, so this relies on Run finishing the delegate
                // before it returns.
                dispatcher.Run(() => result = GetAppMainWindowInternal());
            }

            return result;
        }

        private Window GetAppMainWindowInternal()
        {
            return Application?.MainWindow;
        }

        private WindowCollection GetAppWindowCollection()
        {
            if (Application == null)
            {
                return null;
            }

            WindowCollection result = null;

            if (dispatcher.HasThreadAccess)
            {
                result = GetAppWindowCollectionInternal();
            }
            else
            {
                // The collection is fetched on the dispatcher thread, but it is then handed back
                // to the calling thread.
                dispatcher.Run(() => result = GetAppWindowCollectionInternal());
            }

            return result;
        }

        private WindowCollection GetAppWindowCollectionInternal()
        {
            return Application?.Windows;
        }

        /// <summary>
        /// All Fire methods invoke their handlers synchronously under objectLocker. Application
        /// events arrive on the dispatcher thread, while Restart and Shutdown events run on
        /// whichever thread called them.
        /// </summary>
        private void FireActivatedEvent(EventArgs e)
        {
            lock (objectLocker)
            {
                activatedEvent?.Invoke(this, e);
            }
        }

        private void FireDeactivatedEvent(EventArgs e)
        {
            lock (objectLocker)
            {
                deactivatedEvent?.Invoke(this, e);
            }
        }

        private void FireExitEvent(ExitEventArgs e)
        {
            lock (objectLocker)
            {
                exitEvent?.Invoke(this, e);
            }
        }

        private void FireRestartRequestedEvent(RestartRequestedEventArgs e)
        {
            lock (objectLocker)
            {
                restartRequestedEvent?.Invoke(this, e);
            }
        }

        private void FireShutdownRequestedEvent(ShutdownRequestedEventArgs e)
        {
            lock (objectLocker)
            {
                shutdownRequestedEvent?.Invoke(this, e);
            }
        }
    }
}
