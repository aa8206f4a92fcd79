/*
 * Exposes the problem report manager to React Native JavaScript. It forwards cancel, delete,
 * report and DxDiag calls, and turns the manager's progress and upload completion events into JS
 * events. Resume subscribes to the events and starts the manager, and suspend unsubscribes and
 * stops it. Destroy stops the manager, unsubscribes, disposes a manager the module owns and clears
 * the reference. A manager can be injected through the constructor, or through the property before
 * initialization; only one the module created itself is disposed.
 */
using System;
using System.Threading.Tasks;
using SeldaNix.ReactExtensions.Abstract;
using SeldaNix.SendReportHandler.DTOs;
using SeldaNix.SendReportHandler.Events;
using SeldaNix.SendReportHandler.Interfaces;
using SeldaNix.SendReportHandler.Managers;
using ReactNative.Bridge;

namespace SeldaNix.SendReportHandler.React
{
    public sealed class SendReportHandlerModule : ReactNativeModuleEx , ISendReportHandlerModule
    {
        private readonly object objectLocker = new object();
        private readonly Logging.Interfaces.ILogger logger = new Logging.LazyLogger<SendReportHandlerModule>();
        private IProblemReportManager problemReportManager;
        /// <summary>
        /// True only when the module built its own ProblemReportManager. Injected managers are not
        /// disposed here.
        /// </summary>
        private bool shouldDisposeDependency;

        public IProblemReportManager ProblemReportManager
        {
            get => problemReportManager;
            // The setter throws once the module is initialized or destroyed, and marks the manager
            // as not owned.
            set => SetProblemReportManager(value);
        }

        public SendReportHandlerModule(ReactContext reactContext) : base(reactContext)
        {
            problemReportManager = new ProblemReportManager();
            shouldDisposeDependency = true;
        }
        
        public SendReportHandlerModule(ReactContext context, IProblemReportManager problemReportManager): base(context)
        {
            this.problemReportManager = problemReportManager
                ?? throw new ArgumentNullException(nameof(problemReportManager), "The IProblemReportManager argument is required!");
        }

        public override string Name => "SendReportHandlerNativeComponent";

        public override void OnResume()
        {
            logger.Trace("Resuming module...");
            // AddEventEmitters removes the handlers before adding them, so repeated resumes never
            // subscribe them twice.
            AddEventEmitters();
            ProblemReportManager.Start();
            base.OnResume();
        }

        public override void OnSuspend()
        {
            logger.Trace("Suspending module...");
            RemoveEventEmitters();
            // Null-conditional because destroy clears the manager reference.
            ProblemReportManager?.Stop();
            base.OnSuspend();
        }

        protected override void DestroyModule()
        {
            logger.Info("Destroying module...");
            
            ProblemReportManager?.Stop();
            // The lock makes unsubscribing, disposing and nulling the reference one step, guarded
            // against concurrent destroy calls.
            lock (objectLocker)
            {
                RemoveEventEmitters();
                switch (shouldDisposeDependency)
                {
                    // Disposes only when the module owns the manager and the instance is the
                    // concrete ProblemReportManager type.
                    case true when problemReportManager is ProblemReportManager manager:
                        manager.Dispose();
                        break;
                }

                problemReportManager = null;
            }

            base.DestroyModule();
        }
        
        [ReactMethod]
        public void cancel()
        {
            ProblemReportManager.Cancel();
        }
        
        /// <summary>
        /// Like the other async void bridge methods, this returns to JavaScript as soon as the
        /// awaited task yields, and passes no value back.
        /// </summary>
        [ReactMethod]
        public async void deleteLogs(int days)
        {
            await ProblemReportManager.DeleteLogsAsync(days).ConfigureAwait(false);
        }

        [ReactMethod]
        public async void deleteCrashReports(int days)
        {
            await ProblemReportManager.DeleteCrashReportsAsync(days).ConfigureAwait(false);
        }

        [ReactMethod]
        public async void sendReport(DiagnosticsReportDetails details)
        {
            await ProblemReportManager.SendReportAsync(details).ConfigureAwait(false);
        }

        [ReactMethod]
        public async void generateDxDiag()
        {
            await ProblemReportManager.GenerateDxDiagReportAsync().ConfigureAwait(false);
        }

        private void AddEventEmitters()
        {
            // Ensures there are no duplicates
            RemoveEventEmitters();
            
            // Add new event handlers
            ProblemReportManager.ProgressEvent += OnSendProblemReportProgressEvent;
            ProblemReportManager.UploadCompletedEvent += OnSendProblemReportCompletedEvent;
        }

        private void RemoveEventEmitters()
        {
            // Reads the field directly, so calls after destroy has set it to null return without
            // touching the manager.
            if (problemReportManager == null)
            {
                return;
            }
            
            ProblemReportManager.ProgressEvent -= OnSendProblemReportProgressEvent;
            ProblemReportManager.UploadCompletedEvent -= OnSendProblemReportCompletedEvent;
        }

        private void OnSendProblemReportProgressEvent(object sender, SendReportProgressEventArgs e) =>
            RaiseEvent("SendReportHandler_ProgressChanged", e.Progress);

        private void OnSendProblemReportCompletedEvent(object sender, SendReportCompletedEventArgs e)
        {
            logger.Info($"report upload status {e.Result}");
            // Success and Cancelled map to their own statuses, while Failed and any other result
            // map to showFailed.
            var status = e.Result switch
            {
                SendReportResult.Success => "showSuccess",
                SendReportResult.Cancelled => "showCancelled",
                _ => "showFailed"
            };

            // Alert to the React Native UI that the report has been uploaded        
            RaiseEvent("SendReportHandler_LogsUploaded", status);
            
            // Also raise the below event to ensure backward compatibility with the older code that raised an
            // event for indicating the send action was failed!!!!
            if (e.Result == SendReportResult.Failed)
            {
                // A Failed result therefore sends two events: LogsUploaded with showFailed, then
                // LogsUploadFailed with no payload.
                RaiseEvent("SendReportHandler_LogsUploadFailed", null);
            }
        }
        
        /// <summary>
        /// Rejected after destroy or initialization. A null dependency throws before the
        /// assignment, so the current manager and ownership flag stay as they were.
        /// </summary>
        private void SetProblemReportManager(IProblemReportManager dependency)
        {
            // No longer able to set the dependency at all
            if (IsDestroyed)
            {
                throw new InvalidOperationException("Dependency cannot be set after the module has been destroyed");
            }
            
            if (IsInitialized)
            {
                throw new InvalidOperationException("Dependency cannot be set once the module is initialized");
            }
            
            problemReportManager = dependency 
                                   ?? throw new ArgumentNullException(nameof(dependency), "Failed to set IProblemReportManager dependency");
            shouldDisposeDependency = false;
        }
    }
}
