/*
 * Exposes the application manager, together with its details and configuration, to the rest of the
 * server, and relays the manager's lifecycle events onto the Prism event aggregator. Handlers
 * attached to the manager's Activated, Deactivated and ShutdownRequested events each publish the
 * matching aggregator event without arguments, so subscribers do not need a reference to the
 * manager. Shutdown hands the manager's shutdown to a thread-pool task. Disposing with disposing
 * set to true detaches the handlers, which stops the relaying.
 */
using System;

using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.Server.Configuration;
using SeldaNix.MediaClient.Server.Events;
using SeldaNix.MediaClient.Server.Interfaces;

using Prism.Events;

using Task = System.Threading.Tasks.Task;

namespace SeldaNix.MediaClient.Server.Services
{
    /// <summary>
    /// The Application Service
    /// </summary>
    internal sealed class ApplicationService : Disposable, IApplicationService
    {
        #region Instance Data

        /// <summary>
        /// The logger.
        /// </summary>
        private readonly ILogger logger;

        #endregion

        /// <summary>
        /// Gets the event aggregator
        /// </summary>
        private IEventAggregator EventAggregator { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationService"/> class.
        /// </summary>
        public ApplicationService(IApplicationManager applicationManager,
                                  IEventAggregator eventAggregator,
                                  ILoggerFacade loggerFacade)
        {
            // Both the manager and the aggregator are required, because the subscription below and
            // every handler dereference them.
            this.ApplicationManager = applicationManager ?? throw new ArgumentNullException(nameof(applicationManager), "Application manager argument is required!");
            this.EventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator), "Event aggregator argument is required!");

            // Subscribes before the logger exists. This works because none of the event handlers
            // log.
            SubscribeToEvents();

            // The logger is created from the facade passed in. The facade is not null-checked
            // here.
            this.logger = new LazyLogger<ApplicationService>(loggerFacade);
            this.logger.Info("Created");
        }

        #region IDisposable Implementation

        /// <summary>
        /// Runs the teardown only once. A second call, or a call made during disposal, goes
        /// straight to the base class.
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
                // Set before the detaching work so that a re-entrant Dispose call takes the
                // early-return branch above.
                this.IsDisposing = true;
                // The null-conditional operator means logging is skipped if the logger was never
                // assigned.
                this.logger?.Info("Disposing...");

                // Handlers are detached only on an explicit Dispose, not on the finalizer path.
                if (disposing)
                {
                    this.UnsubscribeFromEvents();
                }
            }
            finally
            {
                // The base disposal runs in finally, so it happens even if detaching the handlers
                // throws.
                base.Dispose(disposing);
                this.logger?.Info("Disposed...");
            }
        }

        #endregion IDisposable Implementation

        #region IApplicationService

        /// <summary>
        /// Gets the Application Manager
        /// </summary>
        public IApplicationManager ApplicationManager { get; }

        /// <summary>
        /// Gets the application details
        /// </summary>
        public IApplicationDetailsRepository ApplicationDetails => ApplicationManager.ApplicationDetails;

        /// <summary>
        /// Gets the application configuration
        /// </summary>
        public IApplicationConfiguration ApplicationConfiguration => ApplicationManager.ApplicationConfiguration;

        /// <summary>
        /// Shutdown the application
        /// </summary>
        public void Shutdown(int exitCode)
        {
            // The caller returns at once, and the manager's Shutdown runs on a thread-pool thread.
            // Exceptions thrown there are not seen by the caller, and the method cannot be
            // awaited.
            Task.Run(() =>
            {
                this.ApplicationManager.Shutdown(exitCode);
            });
        }

        #endregion IApplicationService

        #region Private Methods

        /// <summary>
        /// Subscribe to events
        /// </summary>
        private void SubscribeToEvents()
        {
            // Removing the handlers first means calling this method again does not attach each
            // handler twice.
            UnsubscribeFromEvents();

            ApplicationManager.Activated += this.OnApplicationActivated;
            ApplicationManager.Deactivated += this.OnApplicationDeactivated;
            ApplicationManager.ShutdownRequested += this.OnApplicationShutdownRequested;
        }

        /// <summary>
        /// Unsubscribe from events
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            // Also used by Dispose. Removing a handler that was never attached has no effect.
            ApplicationManager.Activated -= this.OnApplicationActivated;
            ApplicationManager.Deactivated -= this.OnApplicationDeactivated;
            ApplicationManager.ShutdownRequested -= this.OnApplicationShutdownRequested;
        }

        /// <summary>
        /// Handle the ApplicationActivated event
        /// </summary>
        private void OnApplicationActivated(object sender, EventArgs e)
        {
            // The sender and EventArgs are dropped; aggregator subscribers receive only the
            // notification.
            this.EventAggregator.GetEvent<ApplicationActivatedEvent>().Publish();
        }

        /// <summary>
        /// Handle the ApplicationDeactivated event
        /// </summary>
        private void OnApplicationDeactivated(object sender, EventArgs e)
        {
            this.EventAggregator.GetEvent<ApplicationDeactivatedEvent>().Publish();
        }

        /// <summary>
        /// Handle the ApplicationShutdownRequested event
        /// </summary>
        private void OnApplicationShutdownRequested(object sender, ShutdownRequestedEventArgs e)
        {
            // The ShutdownRequestedEventArgs are not forwarded, so aggregator subscribers cannot
            // see or change anything in them.
            this.EventAggregator.GetEvent<ApplicationShutdownRequestedEvent>().Publish();
        }

        #endregion Private Methods
    }
}
