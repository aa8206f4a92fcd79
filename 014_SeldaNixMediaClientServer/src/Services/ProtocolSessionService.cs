using System;
using System.Threading.Tasks;

using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Services.Events;
using SeldaNix.MediaClient.Protocol.Services.Interfaces;
using SeldaNix.MediaClient.Protocol.Session;
using SeldaNix.MediaClient.Protocol.Transport;
using SeldaNix.MediaClient.Server.Interfaces;

using Prism.Events;

namespace SeldaNix.MediaClient.Server.Services
{
    /// <summary>
    /// The server end of the media protocol session over the connection that the module registers:
    /// requests and notifications from the main program go to the protocol dispatcher service,
    /// the responses and notifications that are dispatched go back over the session, and a
    /// shutdown command raises <see cref="ShutdownEvent"/>.
    /// </summary>
    internal sealed class ProtocolSessionService : Disposable, IProtocolSessionService
    {
        #region Fields

        private readonly ILogger logger;

        private readonly ProtocolSessionServer session;

        private SubscriptionToken responseSubscriptionToken;

        private SubscriptionToken notificationSubscriptionToken;

        #endregion // Fields

        #region Constructor

        public ProtocolSessionService(IConnection connection,
                                      IProtocolDispatcherService protocolDispatcherService,
                                      ILoggerFacade loggerFacade)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection), "Connection argument is required!");
            }

            ProtocolDispatcherService = protocolDispatcherService ?? throw new ArgumentNullException(nameof(protocolDispatcherService), "Protocol dispatcher service argument is required!");

            logger = new LazyLogger<ProtocolSessionService>(loggerFacade);

            var messageDispatcher = new MessageDispatcher(loggerFacade)
            {
                DefaultRequestHandler = request => ProtocolDispatcherService.DispatchRequest(request),
                DefaultNotificationHandler = notification => ProtocolDispatcherService.DispatchNotification(notification)
            };
            messageDispatcher.SubscribeToNotification(MessageType.ShutdownCommand, OnShutdownCommand);

            session = new ProtocolSessionServer(new ProtocolSessionSettings { Name = "MediaClient" }, connection, loggerFacade)
            {
                MessageDispatcher = messageDispatcher
            };

            // Only what this process dispatches goes back: received notifications carry the
            // Receiving direction.
            IEventAggregator eventAggregator = ProtocolDispatcherService.EventAggregator;
            responseSubscriptionToken = eventAggregator.GetEvent<ProtocolResponseEvent>()
                .Subscribe(response => session.SendResponse(response.RequestId, response.Message), ThreadOption.PublisherThread, true);
            notificationSubscriptionToken = eventAggregator.GetEvent<ProtocolNotificationEvent>()
                .Subscribe(notification => session.SendNotification(notification.Message), ThreadOption.PublisherThread, true,
                           notification => notification.Direction == ProtocolDirection.Sending);

            logger.Info("Created");
        }

        #endregion // Constructor

        #region IProtocolSessionService

        /// <inheritdoc />
        public event EventHandler ShutdownEvent;

        /// <inheritdoc />
        public Task<IResult> ConnectAsync()
        {
            return session.ConnectAsync();
        }

        /// <inheritdoc />
        public void Connect(ConnectHandler onConnect, ConnectErrorHandler onConnectError)
        {
            session.Connect(onConnect, onConnectError);
        }

        /// <inheritdoc />
        public void Disconnect()
        {
            session.Disconnect();
        }

        #endregion // IProtocolSessionService

        #region Private methods

        private IProtocolDispatcherService ProtocolDispatcherService { get; }

        private void OnShutdownCommand(ProtocolNotification notification)
        {
            logger.Info("Shutdown command received");
            ShutdownEvent?.Invoke(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed && disposing)
            {
                IEventAggregator eventAggregator = ProtocolDispatcherService.EventAggregator;
                eventAggregator.GetEvent<ProtocolResponseEvent>().Unsubscribe(responseSubscriptionToken);
                eventAggregator.GetEvent<ProtocolNotificationEvent>().Unsubscribe(notificationSubscriptionToken);
                session.Close();
            }

            base.Dispose(disposing);
        }

        #endregion // Private methods
    }
}
