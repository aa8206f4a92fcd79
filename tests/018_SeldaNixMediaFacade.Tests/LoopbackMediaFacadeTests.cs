using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Messages;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Session;
using SeldaNix.MediaClient.Protocol.Transport.TCP;
using SeldaNix.MediaFacade.Core;
using Xunit;

namespace SeldaNix.MediaFacade.Remoting.Tests
{
    /// <summary>
    /// The main program's facade (LoopbackMediaFacade) listening on 127.0.0.1, and the test doing
    /// the media client server's part: it connects, runs the local facade (DefaultMediaFacade over
    /// the engine stand-in), answers the connect request with it and sends its connected event back.
    /// </summary>
    public sealed class LoopbackMediaFacadeTests : IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);
        private readonly DefaultMediaFacade serverFacade = new DefaultMediaFacade(new MediaClientSettings());
        private readonly LoopbackMediaFacade remote;
        private readonly ProtocolSessionServer server;

        public LoopbackMediaFacadeTests()
        {
            var log = new DisabledLoggerFacade();
            int port = FreePort();
            remote = new LoopbackMediaFacade(new MediaClientSettings(), null, log, new TCPServerConnectionSettings
            {
                SkipRemotingServerApp = true, Address = IPAddress.Loopback, MinPort = port, MaxPort = port
            });
            serverFacade.InitializeAsync().Wait();
            var listening = Task.Run(() => remote.InitializeAsync());
            // The server's end connects once the main program listens: a session whose connect
            // was refused is dropped and a new one tries again.
            for (int attempt = 0; server == null && attempt < 50; attempt++)
            {
                var session = new ProtocolSessionServer(new ProtocolSessionSettings(),
                    new TCPClientConnection(new TCPClientConnectionSettings { Address = IPAddress.Loopback, Port = port }, log), log);
                session.MessageDispatcher = CreateServerDispatcher(session, log);
                if (Connected(session.ConnectAsync()))
                {
                    server = session;
                }
                else
                {
                    session.Close();
                    Thread.Sleep(100);
                }
            }
            serverFacade.MediaEventSource.ConnectedEvent += (s, e) => server.SendNotification(new MediaSessionConnectedEvent { EventArgs = e });
            Assert.True(listening.Wait(Wait));
        }

        /// <summary>
        /// The media client server's request handling: the connect request runs on the local
        /// facade, and its outcome is the response.
        /// </summary>
        private MessageDispatcher CreateServerDispatcher(ProtocolSessionServer session, DisabledLoggerFacade log)
        {
            var dispatcher = new MessageDispatcher(log);
            dispatcher.SubscribeToRequest(MessageType.ConnectMediaSessionRequest, async request =>
            {
                try
                {
                    await serverFacade.ConnectAsync(request.GetMessage<ConnectMediaSessionRequest>().Settings);
                    session.SendSuccessfulResponse(request.RequestId);
                }
                catch (Exception e)
                {
                    session.SendErrorResponse(request.RequestId, e);
                }
            });
            return dispatcher;
        }

        [Fact]
        public async Task ARequestRunsOnTheServersLocalFacadeAndItsResultAndEventComeBack()
        {
            var connected = new TaskCompletionSource<MediaSessionConnectedEventArgs>();
            remote.MediaEventSource.ConnectedEvent += (s, e) => connected.TrySetResult(e);
            await serverFacade.InitializeMediaAsync(new MediaClientInitializationSettings());

            await Within(remote.ConnectAsync(new MediaSessionConnectSettings { MeetingId = "123456789" }));

            Assert.NotNull(await Within(connected.Task));
        }

        [Fact]
        public async Task ARequestThatFailsOnTheServerSurfacesAsRemoteRequestException()
        {
            // The engine refuses to connect a media session before the media stack is initialized.
            var error = await Assert.ThrowsAsync<RemoteRequestException>(
                () => Within(remote.ConnectAsync(new MediaSessionConnectSettings { MeetingId = "123456789" })));
            Assert.Contains("ConnectMediaSessionRequest", error.Message);
            Assert.Contains("Connect", error.Message.Substring(error.Message.IndexOf("remoting host", StringComparison.Ordinal)));
        }

        private static async Task Within(Task task)
        {
            Assert.Same(task, await Task.WhenAny(task, Task.Delay(Wait)));
            await task;
        }

        private static async Task<T> Within<T>(Task<T> task)
        {
            await Within((Task)task);
            return task.Result;
        }

        private static bool Connected(Task<IResult> connecting)
        {
            return connecting.Wait(Wait) && connecting.Result.Success;
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            remote.Close();
            server.Close();
            serverFacade.Close();
        }
    }
}
