/*
 * Lets other parts of the server change the active log level by publishing SetLogLevelEvent on the
 * Prism event aggregator. The constructor subscribes once, and each published LogLevel is written
 * to the logging manager. No unsubscribe exists, so the handler stays attached as long as the
 * aggregator holds it.
 */
using System;

using SeldaNix.Logging;
using SeldaNix.Logging.Core;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Server.Events;
using SeldaNix.MediaClient.Server.Interfaces;

using Prism.Events;

namespace SeldaNix.MediaClient.Server.Services
{
    /// <summary>
    /// The Logging Service
    /// </summary>
    internal sealed class LoggingService : ILoggingService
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
        /// Both arguments are required. The logger is built from the manager's facade after the
        /// subscription is made.
        /// </summary>
        public LoggingService(ILoggingManager loggingManager, IEventAggregator eventAggregator)
        {
            this.LoggingManager = loggingManager ?? throw new ArgumentNullException(nameof(loggingManager), "Logging manager argument is required!");
            this.EventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator), "Event aggregator argument is required!");

            SubscribeToEvents();

            this.logger = new LazyLogger<LoggingService>(this.LoggingManager?.LoggerFacade);
            this.logger.Info("Created");
        }

        /// <summary>
        /// Gets the Logging Manager
        /// </summary>
        public ILoggingManager LoggingManager { get; }

        #region Private Methods

        /// <summary>
        /// Subscribe to events
        /// </summary>
        private void SubscribeToEvents()
        {
            // ThreadOption.BackgroundThread runs the handler on a background thread, not on the
            // publisher's thread. Passing true keeps a strong reference, so the subscription is
            // not dropped when nothing else references this service.
            this.EventAggregator.GetEvent<SetLogLevelEvent>().Subscribe(OnSetLogLevelEvent, ThreadOption.BackgroundThread, true);
        }

        /// <summary>
        /// Handle the SetLogLevelEvent 
        /// </summary>
        private void OnSetLogLevelEvent(LogLevel logLevel)
        {
            // Assigns the level as published, with no validation. Concurrent publishes may reach
            // this setter from different threads.
            this.LoggingManager.LogLevel = logLevel;
        }

        #endregion Private Methods
    }
}
