using SeldaNix.Interfaces;
using SeldaNix.Logging;
using SeldaNix.Logging.Attributes;
using SeldaNix.Logging.Interfaces;
using System;
using System.Windows;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace SeldaNix.Managers
{
    /// <summary>
    /// Exception Manager
    /// </summary>
    [Logger(Name = "ExceptionManager")]
    internal abstract class ExceptionManager : IExceptionManager, IDisposable
    {
        /// <summary>
        /// Logger
        /// </summary>
        private readonly ILogger logger = new LazyLogger<ExceptionManager>();

        /// <summary>
        /// Constructor.
        /// </summary>
        protected ExceptionManager()
        {
            // Subscribing from the base constructor means the handlers are live before any derived
            // constructor body runs. It needs a running WPF application, because
            // Application.Current is dereferenced here.
            SubscribeToUnhandledExceptionEvents();
        }

        /// <summary>
        /// Dispose member variable
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// Handle Generic Exception
        /// </summary>
        /// <param name="ex"></param>
        public abstract void HandleGenericException(Exception ex);

        /// <summary>
        /// Handle Native Exception
        /// </summary>
        /// <param name="ex"></param>
        public abstract void HandleNativeException(Exception ex);

        /// <summary>
        /// Handle Javascript Exception
        /// </summary>
        /// <param name="ex"></param>
        public abstract void HandleJavascriptException(Exception ex);

        public abstract Task EnableCrashReportingAsync(bool enable);

        /// <summary>
        /// Dispose method
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // Calls after the first do nothing, so Dispose may be called more than once.
            if (isDisposed) return;
            // Only an explicit Dispose unsubscribes. The finalizer passes false and only marks the
            // object disposed.
            if (disposing)
            {
                // free all managed resources
                UnsubscribeFromUnhandledExceptionEvents();
            }
            isDisposed = true;
        }

        /// <summary>
        /// States finalizer of ExceptionManager
        /// </summary>
        ~ExceptionManager()
        {
            Dispose(false);
        }

        /// <summary>
        /// Dispose ExceptionManager
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After unsubscribing there is nothing left for the finalizer to do.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Total number of native crash occurred
        /// </summary>
        public int CrashesCount { get; }

        #region Private

        /// <summary>
        /// Subscribe to unhandled exception events
        /// </summary>
        private void SubscribeToUnhandledExceptionEvents()
        {
            // To make sure event subscription is not duplicated
            UnsubscribeFromUnhandledExceptionEvents();

            // The three sources cover exceptions from non-UI threads, exceptions on the WPF
            // dispatcher thread, and faulted tasks whose exceptions were never observed.
            AppDomain.CurrentDomain.UnhandledException += OnCurrentDomainUnhandledException;
            Application.Current.DispatcherUnhandledException += OnAppDispatcherUnhandledException;
            TaskScheduler.UnobservedTaskException += OnTaskSchedulerUnobservedTaskException;
        }

        /// <summary>
        /// Unsubscribe from unhandled exception events
        /// </summary>
        private void UnsubscribeFromUnhandledExceptionEvents()
        {
            // Removing a handler that was never added is a no-op, which lets the subscribe path
            // call this first without error.
            AppDomain.CurrentDomain.UnhandledException -= OnCurrentDomainUnhandledException;
            Application.Current.DispatcherUnhandledException -= OnAppDispatcherUnhandledException;
            TaskScheduler.UnobservedTaskException -= OnTaskSchedulerUnobservedTaskException;
        }

        #region Implementation

        /// <summary>
        /// Called when current domain unhandled exception.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="UnhandledExceptionEventArgs"/> instance containing the event data.</param>
        void OnCurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception, so the handler can receive null here.
            HandleNativeException(e.ExceptionObject as Exception);
        }

        /// <summary>
        /// Called when App dispatcher unhandled exception.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DispatcherUnhandledExceptionEventArgs"/> instance containing the event data.</param>
        void OnAppDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Only the exception is passed on and e.Handled is not set in this method.
            HandleNativeException(e.Exception);
        }

        /// <summary>
        /// Called when task scheduler unobserved task exception.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="UnobservedTaskExceptionEventArgs"/> instance containing the event data.</param>
        void OnTaskSchedulerUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            // Unobserved task errors are only logged, not routed to HandleNativeException, and
            // SetObserved is not called.
            logger.Fatal($"Unobserved Task Exception[Native]: {e.Exception}");
        }

        #endregion Implementation

        #endregion Private
    }
}
