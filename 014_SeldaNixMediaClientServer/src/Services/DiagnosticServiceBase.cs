/*
 * Catches exceptions that no code handled, from three process-wide sources: the AppDomain, the WPF
 * application dispatcher, and the TaskScheduler's unobserved task faults. Each source's handler
 * logs the exception and passes it to ProcessException. When a debugger is attached,
 * ProcessException breaks into it; otherwise it invokes a replaceable action, which by default
 * does nothing. HandleException follows the same break-or-invoke path for callers that report
 * exceptions directly. Subscription happens in the constructor, and unsubscription happens on an
 * explicit Dispose.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.Server.Interfaces;

namespace SeldaNix.MediaClient.Server.Services
{
    internal class DiagnosticServiceBase : Disposable, IDiagnosticService
    {
        #region Properties

        protected ILogger Logger { get; set; }
        /// <summary>
        /// The setter turns null into a no-op delegate, so the action is never null once it has
        /// been set.
        /// </summary>
        protected Action<Exception> UnhandledExceptionAction
        {
            get => this.unhandledExceptionAction;
            set => this.unhandledExceptionAction = value ?? (_ => 
                {
                    // No-Op
                });
        }

        /// <summary>
        /// The default is a no-op, so unhandled exceptions are only logged until
        /// SetUnhandledExceptionAction is called.
        /// </summary>
        private Action<Exception> unhandledExceptionAction = _ =>
            {
                // No-Op
            };

        #endregion Properties

        /// <summary>
        /// Requires Application.Current to be set, because the subscription dereferences it. The
        /// logger is typed to DiagnosticService, whichever subclass is created.
        /// </summary>
        protected DiagnosticServiceBase(ILoggerFacade loggerFacade)
        {
            // Handlers are attached before Logger is assigned. If an event fires in that window,
            // the handler would find Logger still null.
            SubscribeToUnhandledExceptionEvents();

            Logger = new LazyLogger<DiagnosticService>(loggerFacade);
            Logger.Info("Created");
        }

        /// <summary>
        /// Dispose the object
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.IsDisposed ||
                this.IsDisposing)
            {
                base.Dispose(disposing);
                return;
            }

            try
            {
                // Marks disposal in progress so that a re-entrant call returns through the guard
                // above.
                this.IsDisposing = true;
                Logger.Info("Disposing...");

                if (disposing)
                {
                    // Detaching matters here because the three events are process-wide and would
                    // otherwise keep this instance reachable and still handling exceptions.
                    UnsubscribeFromUnhandledExceptionEvents();
                }
            }
            finally
            {
                base.Dispose(disposing);
                Logger.Info("Disposed...");
            }
        }

        #region IDiagnosticService

        /// <summary>
        /// Reports an exception directly, rather than through an event, and is overridable by
        /// subclasses.
        /// </summary>
        public virtual void HandleException(Exception ex)
        {
            Logger.Fatal($"Unhandled exception[Generic]: {ex}");

            // With a debugger attached, execution pauses here and the action is skipped, so the
            // action runs only in non-debug sessions.
            if (Debugger.IsAttached)
            {
                Debugger.Break();
                return;
            }

            this.UnhandledExceptionAction?.Invoke(ex);
        }

        /// <summary>
        /// Passing null restores the no-op behaviour through the property setter.
        /// </summary>
        public void SetUnhandledExceptionAction(Action<Exception> action)
        {
            this.UnhandledExceptionAction = action;
        }

        #endregion IDiagnosticService
        
        #region Protected Methods

        /// <summary>
        /// Process the appdomain unhandled exception
        /// </summary>
        protected virtual void HandleUnhandledException(UnhandledExceptionEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e), "Argument is required!");
            }

            // ExceptionObject may be something other than an Exception. In that case ex is null,
            // and the null is still logged and passed on to the action.
            var ex = e.ExceptionObject as Exception;
            this.Logger.Error($"Application Domain Unhandled exception - IsTerminating[{e.IsTerminating}] - {ex}");
            this.ProcessException(ex);
        }

        /// <summary>
        /// Process the dispatcher unhandled exception
        /// </summary>
        protected virtual void HandleDispatcherException(DispatcherUnhandledExceptionEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e), "Argument is required!");
            }

            this.Logger.Error($"Dispatcher Unhandled exception: {e.Exception}");
            this.ProcessException(e.Exception);

            // Marking the exception handled stops WPF's default processing for that dispatcher
            // exception, so the application keeps running after the action.
            e.Handled = true;
        }

        /// <summary>
        /// Process the task scheduler unobserved exception
        /// </summary>
        protected virtual void HandleUnobservedTaskExceptionException(UnobservedTaskExceptionEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e), "Argument is required!");
            }

            this.Logger.Error($"Unobserved task exception: {e.Exception}");
            this.ProcessException(e.Exception);

            // Marks the task exception observed, so the runtime does not treat it as unobserved
            // after this handler.
            e.SetObserved();
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Subscribe to the unhandled exceptions
        /// </summary>
        private void SubscribeToUnhandledExceptionEvents()
        {
            // Detaching first keeps each handler attached at most once.
            UnsubscribeFromUnhandledExceptionEvents();

            AppDomain.CurrentDomain.UnhandledException += OnCurrentDomainUnhandledException;
            // Application.Current must be non-null here, or this line throws during construction.
            Application.Current.DispatcherUnhandledException += OnAppDispatcherUnhandledException;
            TaskScheduler.UnobservedTaskException += OnTaskSchedulerUnobservedTaskException;
        }

        /// <summary>
        /// Unsubscribe to the unhandled exceptions
        /// </summary>
        private void UnsubscribeFromUnhandledExceptionEvents()
        {
            AppDomain.CurrentDomain.UnhandledException -= OnCurrentDomainUnhandledException;
            Application.Current.DispatcherUnhandledException -= OnAppDispatcherUnhandledException;
            TaskScheduler.UnobservedTaskException -= OnTaskSchedulerUnobservedTaskException;
        }

        /// <summary>
        /// Handle the AppDomain unhandled exception event
        /// </summary>
        private void OnCurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            HandleUnhandledException(e);
        }

        /// <summary>
        /// Handle the Application dispatcher unhandled exception event
        /// </summary>
        private void OnAppDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            HandleDispatcherException(e);
        }

        /// <summary>
        /// Handle the TaskScheduler unobserved exception event
        /// </summary>
        private void OnTaskSchedulerUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            HandleUnobservedTaskExceptionException(e);
        }

        /// <summary>
        /// Process the exception
        /// </summary>
        private void ProcessException(Exception ex)
        {
            // Duplicates the break-or-invoke logic of HandleException but skips its Fatal log,
            // because each caller has already logged at Error level.
            if (Debugger.IsAttached)
            {
                Debugger.Break();
                return;
            }

            this.UnhandledExceptionAction?.Invoke(ex);
        }

        #endregion Private Methods
    }
}
