using System;
using System.Threading;
using System.Threading.Tasks;

using SeldaNix.ReactExtensions.Abstract;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.OutlookIntegrator.DTOs;
using SeldaNix.OutlookIntegrator.Exceptions;
using SeldaNix.OutlookIntegrator.Interfaces;
using SeldaNix.OutlookIntegrator.Managers;

using Newtonsoft.Json;
using ReactNative.Bridge;

namespace SeldaNix.OutlookIntegrator.React
{
    /// <summary>
    /// Script-facing module; it owns the OutlookManager it creates itself, but not one passed in by
    /// the caller.
    /// </summary>
    public sealed class OutlookIntegratorModule : ReactNativeModuleEx,
        IOutlookIntegratorModule
    {
        private const string ErrorNoCalendarItems = "E_NO_CALENDAR_ITEMS";
        private const string ErrorUnableToLookUpOutlook = "E_LOOKUP_FAILURE";
        private const string ErrorOutlookNotInstalled = "E_OUTLOOK_NOT_INSTALLED";
        private const string ErrorOutlookIntegrationTimeout = "E_OUTLOOK_INTEGRATION_TIMEOUT";

        // cancellation token
        private CancellationTokenSource cts;

        private readonly object objectLocker = new object();
        private readonly ILogger logger = new LazyLogger<OutlookIntegratorModule>();

        private IOutlookManager outlookManager;
        private bool shouldDisposeDependency;

        /// <summary>
        /// Mutex used to only allow running one fetchMeeting at a time
        /// </summary>
        private readonly SemaphoreSlim mutexOutlookAccess = new SemaphoreSlim(1);
        private readonly EventWaitHandle eventOutlookReleased = new EventWaitHandle(
            initialState: true, EventResetMode.AutoReset);

        /// <summary>
        /// Constructs the native module
        /// </summary>
        public OutlookIntegratorModule(ReactContext reactContext)
            : base(reactContext)
        {
            outlookManager = new OutlookManager();
            shouldDisposeDependency = true;
        }

        /// <summary>
        /// Constructs the native module
        /// </summary>
        public OutlookIntegratorModule(ReactContext reactContext, IOutlookManager outlookManager)
            : base(reactContext)
        {
            // shouldDisposeDependency stays false, so an injected manager is never disposed by
            // this module.
            this.outlookManager = outlookManager ??
                throw new ArgumentNullException(nameof(outlookManager), "The IOutlookManager argument is required!");
        }

        /// <summary>
        /// Gets the dependency interface if any, otherwise null.
        /// </summary>
        public IOutlookManager OutlookManager
        {
            get => outlookManager;
            set => SetOutlookManager(value);
        }

        /// <summary>
        /// The name of the module.
        /// </summary>
        public override string Name { get; } = "OutlookIntegratorNativeComponent";


        /// <summary>
        /// Called when the module resumes.
        /// </summary>
        public override void OnResume()
        {
            logger.Trace("Resuming module...");
            base.OnResume();
        }

        /// <summary>
        /// Called when the module suspends.
        /// </summary>
        public override void OnSuspend()
        {
            logger.Trace("Suspending module...");
            base.OnSuspend();
        }

        /// <summary>
        /// Destroys the module.
        /// </summary>
        protected override void DestroyModule()
        {
            logger.Info("Destroying module...");
            // Cancelling the running fetch makes it finish early through its timeout path, which
            // sets eventOutlookReleased.
            cts?.Cancel();

            // Wait for the Outlook timeout or until it is released
            eventOutlookReleased.WaitOne(OutlookManagerConstants.WaitOutlookTimeout * 1000);
            eventOutlookReleased.Dispose();
            // Taken under the same lock as SetOutlookManager so the manager is not swapped while
            // it is being disposed.
            lock(objectLocker)
            {
                // Only a manager created by this module is disposed; an injected one belongs to
                // whoever passed it in.
                if (shouldDisposeDependency)
                {
                    (outlookManager as IDisposable)?.Dispose();
                }

                // Any call made after destruction fails on this null reference.
                outlookManager = null;
            }

            base.DestroyModule();
        }

        /// <summary>
        /// Checks whether Outlook is installed on the client
        /// </summary>
        /// <param name="promise">The async promise (non-null)</param>
        [ReactMethod]
        public void isOutlookInstalled(IPromise promise)
        {
            if (promise == null) throw new ArgumentNullException(nameof(promise));
            // Resolves with the current value of the manager's installed flag; a call after
            // DestroyModule fails because the manager is null.
            promise.Resolve(outlookManager.IsOutlookInstalled);
        }

        /// <summary>
        /// Checks whether the Outlook add-in is installed on the client
        /// </summary>
        /// <param name="promise">The async promise (non-null)</param>
        [ReactMethod]
        public void isRALSATIXOutlookAddinInstalled(IPromise promise)
        {
            if (promise == null) throw new ArgumentNullException(nameof(promise));
            promise.Resolve(outlookManager.IsOutlookAddinInstalled);
        }

        /// <summary>
        /// Fetches the list of meetings in outlook from today
        /// </summary>
        /// <param name="fetchParameters">The parameters</param>
        /// <param name="promise">The async promise (non-null)</param>
        [ReactMethod]
        public async void fetchMeetingList(FetchMeetingListParams fetchParameters, IPromise promise)
        {
            if (promise == null) throw new ArgumentNullException(nameof(promise));

            logger.Info($"Fetch meetings");

            // Checked before taking the mutex, so a missing install is rejected at once without
            // waiting behind a running fetch.
            if (!outlookManager.IsOutlookInstalled)
            {
                promise.Reject(ErrorOutlookNotInstalled, "Outlook not installed");
                return;
            }

            try
            {
                // Only one fetch runs at a time; later calls queue here until the running fetch
                // releases the semaphore in the finally block.
                await mutexOutlookAccess.WaitAsync().ConfigureAwait(false);
                // Cleared while a fetch holds the mutex so DestroyModule waits for it; set again
                // in finally whether the fetch succeeds or fails.
                eventOutlookReleased.Reset();

                // A timeout of zero or less falls back to
                // OutlookManagerConstants.WaitOutlookTimeout; both are in seconds, e.g. 30 becomes
                // a 30-second CancelAfter.
                var timeout = fetchParameters.Timeout > 0 ? 
                    fetchParameters.Timeout : OutlookManagerConstants.WaitOutlookTimeout;

                // Create a cancellation token for the maximum timeout duration
                cts = new CancellationTokenSource();
                cts.CancelAfter(new TimeSpan(0, 0, timeout));
                var completionSource = new TaskCompletionSource<OutlookMeetingDetailsCollection>();
                // When the timer fires, this task is cancelled, so the WhenAny below ends even if
                // the manager ignores the token.
                cts.Token.Register(() => completionSource.TrySetCanceled());

                // The same token goes to the manager so it can stop its own work on timeout or
                // module destruction.
                var outlookMeetings = outlookManager.FetchMeetingListAsync(fetchParameters, cts.Token);
                // Await until either the outlook fetch meetings finishes or the cancel token signals
                var json = JsonConvert.SerializeObject(
                    await Task.WhenAny(outlookMeetings, completionSource.Task).Unwrap().ConfigureAwait(false),
                    Formatting.Indented);
                promise.Resolve(json);
            }
            catch(OperationCanceledException)
            {
                // Reached on timeout and also when DestroyModule cancels the token, so both report
                // the timeout code.
                promise.Reject(ErrorOutlookIntegrationTimeout, "Outlook Integration timed out.");
            }
            catch (OutlookCalendarNotConfigureException)
            {
                promise.Reject(ErrorNoCalendarItems, "Outlook calendar not configured");
            }
            catch (OutlookCalendarAccessException)
            {
                promise.Reject(ErrorUnableToLookUpOutlook, "Outlook access denied");
            }
            catch (OutlookNotInstalledException)
            {
                promise.Reject(ErrorOutlookNotInstalled, "Outlook not installed");
            }
            catch (OutlookException)
            {
                // Any other OutlookException, and any unexpected exception below, are reported to
                // script with the not-installed code.
                promise.Reject(ErrorOutlookNotInstalled, "Generic Outlook error");
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to fetch outlook meeting list: {ex}");
                promise.Reject(ErrorOutlookNotInstalled, "Unknown exception");
            }
            finally
            {
                // Disposed and cleared before the event is set, so DestroyModule never cancels a
                // source that this fetch has already finished with.
                cts?.Dispose();
                cts = null;
                try
                {
                    eventOutlookReleased.Set();
                }
                catch (ObjectDisposedException)
                {
                    // The module was destroyed while this fetch was queued; nothing waits on the event.
                }
                // Released last, after the event is set, so a queued fetch can only reset the
                // event after this one has signalled.
                mutexOutlookAccess.Release();
            }
        }


        /// <summary>
        /// Sets the dependency.
        /// </summary>
        /// <param name="dependency">The outlook manager.</param>
        /// <exception cref="ArgumentNullException">If the dependency is null.</exception>
        /// <exception cref="InvalidOperationException">If the dependency cannot be set.</exception>
        private void SetOutlookManager(IOutlookManager dependency)
        {
            if (dependency == null) throw new ArgumentNullException(
                nameof(dependency), "Failed to set IOutlookManager dependency");

            if (IsDestroyed) throw new InvalidOperationException(
                "Dependency cannot be set after the module has been destroyed");

            // The dependency can only change before initialization, so a fetch never sees two
            // different managers.
            if (IsInitialized) throw new InvalidOperationException(
                "Dependency cannot be set once the module is initialized");

            lock (objectLocker)
            {
                outlookManager = dependency;
                // A manager set from outside is not owned, so DestroyModule will not dispose it.
                shouldDisposeDependency = false;
            }
        }
    }
}
