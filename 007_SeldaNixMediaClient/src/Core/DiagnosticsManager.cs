using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaFacade.Interfaces;
using IMediaFacade = SeldaNix.MediaFacade.Interfaces.IMediaFacade;
using IDiagnosticsEventSource = SeldaNix.MediaFacade.Interfaces.IDiagnosticsEventSource;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Logging;

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// Manager for facilitating diagnostics operations
    /// </summary>
    [SuppressMessage("ReSharper", "UnusedVariable")]
    internal class DiagnosticsManager : MediaFacadeHost, IDiagnosticsManager
    {
        #region Private Fields

        /// <summary>
        /// The logger will be used by this class
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// Returns true if subscribed to media session statistics event
        /// </summary>
        private bool subscribedToMediaSessionStatisticsEvent;

        #endregion

        #region Private Properties

        /// <summary>
        /// Diagnostics event source
        /// </summary>
        private IDiagnosticsEventSource DiagnosticsEventSource => GetDiagnosticsEventSource();

        #endregion

        #region Public Events

        /// <summary>
        /// Generates an event when media session statistics are received.
        /// </summary>
        public event EventHandler<MediaSessionStatisticsEventArgs> MediaSessionStatsReceived;

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns true if the diagnostics manager is successfully initialized
        /// </summary>
        public bool IsInitialized { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mediaFacade">Media Facade object</param>
        public DiagnosticsManager(IMediaFacade mediaFacade) : this(mediaFacade, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mediaFacade">Media Facade object</param>
        /// <param name="loggerFacade">Logger Facade object</param>
        public DiagnosticsManager(IMediaFacade mediaFacade, ILoggerFacade loggerFacade) : base(mediaFacade)
        {
            // The logger facade may be null, since the one-argument constructor passes null here.
            logger = new LazyLogger<DiagnosticsManager>(loggerFacade);
            logger.Trace("Created");
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Releases all resources consumed by object.
        /// </summary>
        /// <param name="disposing">Dispose method is called explicitly.</param>
        protected override void Dispose(bool disposing)
        {
            // A second Dispose skips the unsubscribe and only forwards to the base class.
            if (CheckDisposed())
            {
                base.Dispose(disposing);
                return;
            }

            try
            {
                logger.Trace("Disposing");
                IsDisposing = true;

                // Detaching the handler stops the media engine's event source from holding this
                // manager after disposal.
                UnsubscribeFromMediaSessionStatisticsEvent();
            }
            catch (Exception e)
            {
                logger.Error($"An exception occurred while disposing component - {e}");
            }
            finally
            {
                // The finally block always clears IsInitialized and disposes the base, even when
                // unsubscribing throws.
                logger.Trace("Disposed");
                IsInitialized = false;
                base.Dispose(disposing);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Request media statistics.
        /// </summary>
        /// <returns>Task representing the request</returns>
        public async Task RequestMediaSessionStatisticsAsync()
        {
            AssertDisposed();
            AssertMediaFacade();

            // The manager subscribes before sending the request so that statistics returned for
            // this request are not missed.
            SubscribeToMediaSessionStatisticsEvent();
            await MediaFacade.RequestMediaSessionStatisticsAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Request local media statistics.
        /// </summary>
        /// <returns>Task representing the request</returns>
        public async Task RequestLocalMediaSessionStatisticsAsync()
        {
            // Only the local peer connection statistics type is requested.
            var statsTypesFilter = new MediaSessionStatsTypesFilterCollection() { MediaSessionStatsTypes.Local };
            var filter = new MediaSessionStatsFilter(statsTypesFilter);
            // The second argument, "LOCAL", is passed with the request.
            var request = new MediaSessionStatsRequest(filter, "LOCAL");
            await RequestMediaSessionStatisticsAsync(request).ConfigureAwait(false);
        }

        /// <summary>
        /// Request remote media statistics.
        /// </summary>
        /// <returns>Task representing the request</returns>
        public async Task RequestRemoteMediaSessionStatisticsAsync()
        {
            // Only the remote peer connection statistics type is requested.
            var statsTypesFilter = new MediaSessionStatsTypesFilterCollection() { MediaSessionStatsTypes.Remote };
            var filter = new MediaSessionStatsFilter(statsTypesFilter);
            // The second argument, "REMOTE", is passed with the request.
            var request = new MediaSessionStatsRequest(filter, "REMOTE");
            await RequestMediaSessionStatisticsAsync(request).ConfigureAwait(false);
        }

        /// <summary>
        /// Request media statistics.
        /// </summary>
        /// <param name="filter">Media statistics filter</param>
        /// <returns>Task representing the request</returns>
        public async Task RequestMediaSessionStatisticsAsync(MediaSessionStatsFilter filter)
        {
            AssertDisposed();
            AssertMediaFacade();

            // A null filter becomes a default filter, so a null argument still produces a complete
            // request.
            var statsFilter = filter ?? new MediaSessionStatsFilter();
            var request = new MediaSessionStatsRequest(statsFilter);
            await RequestMediaSessionStatisticsAsync(request).ConfigureAwait(false);
        }

        /// <summary>
        /// Request media statistics.
        /// </summary>
        /// <param name="request">Media statistics request</param>
        /// <returns>Task representing the request</returns>
        public async Task RequestMediaSessionStatisticsAsync(MediaSessionStatsRequest request)
        {
            AssertDisposed();
            AssertMediaFacade();

            // This is the same ordering as the parameterless overload: subscribe first, then send
            // the request.
            SubscribeToMediaSessionStatisticsEvent();
            // A null request is replaced by a default request instead of being passed on to the
            // facade.
            var statsRequest = request ?? new MediaSessionStatsRequest();
            await MediaFacade.RequestMediaSessionStatisticsAsync(statsRequest).ConfigureAwait(false);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Subscribe to media session statistics event
        /// </summary>
        private void SubscribeToMediaSessionStatisticsEvent()
        {
            // The flag keeps repeated requests from adding the handler again. Without it, each
            // request would add one more handler, and the application would receive every
            // notification once for each request made.
            if (subscribedToMediaSessionStatisticsEvent)
            {
                return;
            }

            // This reads MediaFacade.DiagnosticsEventSource through the property and throws
            // ComponentDependencyException when it is null. In that case the flag stays false, so
            // the next request tries again.
            DiagnosticsEventSource.MediaSessionStatsReceived += OnMediaSessionStatsReceivedEvent;
            // The flag is set only after the handler was added successfully.
            subscribedToMediaSessionStatisticsEvent = true;
        }

        /// <summary>
        /// Unsubscribe from media session statistics event
        /// </summary>
        private void UnsubscribeFromMediaSessionStatisticsEvent()
        {
            // DiagnosticsEventSource throws ComponentDependencyException rather than returning
            // null, so this check never returns early; when the facade has no source, the throw
            // reaches the catch in Dispose.
            if (DiagnosticsEventSource == null)
            {
                return;
            }

            DiagnosticsEventSource.MediaSessionStatsReceived -= OnMediaSessionStatsReceivedEvent;
            subscribedToMediaSessionStatisticsEvent = false;
        }

        /// <summary>
        /// Handle and pass media session statistics from media facade to application
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The media session statistics event arg</param>
        private void OnMediaSessionStatsReceivedEvent(object sender, MediaSessionStatisticsEventArgs e)
        {
            // Notifications that arrive after disposal are dropped instead of reaching the
            // application.
            if (IsDisposed)
            {
                return;
            }

            // The manager is passed as the sender, so handlers see this object and not the
            // engine's event source.
            MediaSessionStatsReceived?.Invoke(this, e);
        }

        /// <summary>
        /// Returns the configured DiagnosticsEventSource
        /// </summary>
        /// <returns>The diagnostics event source</returns>
        private IDiagnosticsEventSource GetDiagnosticsEventSource()
        {
            // The source is fetched from the facade each time it is used and is not cached.
            IDiagnosticsEventSource eventSource = MediaFacade.DiagnosticsEventSource;

            if (eventSource == null)
            {
                throw new ComponentDependencyException(nameof(IDiagnosticsEventSource), "Diagnostics event source dependency is required!");
            }

            return eventSource;
        }

        #endregion
    }
}
