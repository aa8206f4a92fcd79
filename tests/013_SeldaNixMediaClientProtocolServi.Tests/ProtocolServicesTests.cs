/*
 * Exercises the protocol layer over a loopback TCP socket, and separately the error path of
 * ProtocolDispatcherService. In the first test, a server session listens on a free port and a
 * client session dials it. The client's MessageDispatcher hands incoming notifications to its
 * default handler, ProtocolDispatcherService.DispatchNotification, and the test reads them back as
 * a Prism ProtocolNotificationEvent. The second test calls DispatchError directly and inspects the
 * ProtocolResponseEvent it publishes, with no network involved.
 */
using System;
using System.Net;
using System.Threading;
using Prism.Events;
using SeldaNix.Logging;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Messages;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Services.Events;
using SeldaNix.MediaClient.Protocol.Services.Services;
using SeldaNix.MediaClient.Protocol.Session;
using SeldaNix.MediaClient.Protocol.Transport.TCP;
using Xunit;

namespace SeldaNix.MediaClient.Protocol.Services.Tests
{
    public class ProtocolServicesTests
    {
        [Fact]
        public void NotificationFromTheServerReachesTheClientsEventSubscriber()
        {
            // The port is chosen before either end is built, because the server binds it and the
            // client dials it.
            int port = FreePort();
            var facade = new DisabledLoggerFacade();
            // Both ping timings are five minutes, far longer than the test's longest wait of 20
            // seconds.
            var settings = new ProtocolSessionSettings { PingSendInternal = TimeSpan.FromMinutes(5), PingExpirationTimeout = TimeSpan.FromMinutes(5) };
            // MinPort and MaxPort are equal, so the server's port range holds exactly the one port
            // the client is given.
            var server = new ProtocolSessionServer(settings, new TCPServerConnection(
                new TCPServerConnectionSettings { SkipRemotingServerApp = true, Address = IPAddress.Loopback, MinPort = port, MaxPort = port }, facade), facade);
            var client = new ProtocolSessionClient(settings, new TCPClientConnection(
                new TCPClientConnectionSettings { Address = IPAddress.Loopback, Port = port }, facade), facade);
            // The finally block closes both sessions even when an assertion throws.
            try
            {
                var services = new ProtocolDispatcherService(new EventAggregator());
                // The dispatcher is assigned before connecting, so a notification arriving right
                // after the connect already has a handler.
                client.MessageDispatcher = new MessageDispatcher(facade) { DefaultNotificationHandler = services.DispatchNotification };
                ProtocolNotification received = null;
                // The subscriber runs on whatever thread publishes the event. It writes the
                // received notification before calling Set, so once Wait returns true the test
                // thread can read it.
                var arrived = new ManualResetEventSlim();
                services.EventAggregator.GetEvent<ProtocolNotificationEvent>().Subscribe(notification =>
                {
                    received = notification;
                    arrived.Set();
                });

                // The server's connect is started but not awaited, because it completes only when
                // the client connects, which Connect below retries until it does.
                var serverConnected = server.ConnectAsync();
                Connect(client);
                Assert.True(serverConnected.Wait(TimeSpan.FromSeconds(10)));
                // The notification is sent only after both ends report connected.
                server.SendNotification(new MediaLostEvent { EventArgs = new MediaLostEventArgs { EventType = MediaFlowEventType.VideoLost } });

                Assert.True(arrived.Wait(TimeSpan.FromSeconds(20)));
                Assert.Equal(MessageType.MediaLostEvent, received.MessageType);
                // The direction is Receiving because the notification is recorded on the client's
                // side.
                Assert.Equal(ProtocolDirection.Receiving, received.Direction);
                // Assert.IsType both checks the runtime type and returns the cast message, so
                // EventArgs can be read in the same expression.
                Assert.Equal(MediaFlowEventType.VideoLost, Assert.IsType<MediaLostEvent>(received.Message).EventArgs.EventType);
            }
            finally
            {
                client.Close();
                server.Close();
            }
        }

        [Fact]
        public void ErrorIsPublishedAsAFailedResponseWithTheInnerMessages()
        {
            var services = new ProtocolDispatcherService(new EventAggregator());
            ProtocolResponse published = null;
            services.EventAggregator.GetEvent<ProtocolResponseEvent>().Subscribe(response => published = response);

            services.DispatchError(9, new InvalidOperationException("outer", new ArgumentException("inner")));

            Assert.Equal(9, published.RequestId);
            var generic = Assert.IsType<GenericResponse>(published.Message);
            Assert.False(generic.Success);
            // The expected text joins the outer exception's message and the inner one with " --->
            // ": "outer" plus "inner" gives "outer ---> inner".
            Assert.Equal("outer ---> inner", generic.Message);
        }

        /// <summary>
        /// Makes up to 50 attempts. Each attempt waits up to 10 seconds for the connect task and
        /// returns on a successful result; otherwise it sleeps 100 ms and tries again. After the
        /// 50th failure it throws.
        /// </summary>
        private static void Connect(ProtocolSessionBase session)
        {
            for (int attempt = 0; attempt < 50; attempt++)
            {
                var result = session.ConnectAsync();
                if (result.Wait(TimeSpan.FromSeconds(10)) && result.Result.Success)
                {
                    return;
                }
                Thread.Sleep(100);
            }
            throw new InvalidOperationException("Client session did not connect.");
        }

        /// <summary>
        /// Binding to port 0 lets the OS assign an unused port, which is read and then released by
        /// stopping the listener so the sessions can bind it.
        /// </summary>
        private static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
