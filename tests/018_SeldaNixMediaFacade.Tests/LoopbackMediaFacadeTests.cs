/*
 * The test plays the media client server against LoopbackMediaFacade, which listens on loopback.
 * It builds a ProtocolSessionServer over a TCPClientConnection that dials the facade's port. That
 * session's dispatcher maps each request type to a call on a local DefaultMediaFacade and sends
 * back the outcome. Two of the local facade's events are forwarded as notifications. A call on the
 * remote facade therefore becomes a request, runs on the local facade, and returns either as a
 * response or as a RemoteRequestException. Steps that have no request handler here, such as media
 * initialization and starting a content share, are called on the local facade directly.
 */
using System;
using System.Collections.Concurrent;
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
    /// the engine stand-in), answers the requests with it and sends its connected and statistics
    /// events back.
    /// </summary>
    public sealed class LoopbackMediaFacadeTests : IDisposable
    {
        /// <summary>
        /// One limit for connecting, listening, each remote call and each awaited event.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);
        /// <summary>
        /// Created at field initialization, before the constructor body, which initializes it.
        /// </summary>
        private readonly DefaultMediaFacade serverFacade = new DefaultMediaFacade(new MediaClientSettings());
        private readonly LoopbackMediaFacade remote;
        /// <summary>
        /// Assigned only by a connect attempt that succeeds; it stays null if all 50 attempts fail.
        /// </summary>
        private readonly ProtocolSessionServer server;

        public LoopbackMediaFacadeTests()
        {
            var log = new DisabledLoggerFacade();
            int port = FreePort();
            // The listening port is pinned to the one free port, and the server's end below dials
            // it.
            remote = new LoopbackMediaFacade(new MediaClientSettings(), null, log, new TCPServerConnectionSettings
            {
                SkipRemotingServerApp = true, Address = IPAddress.Loopback, MinPort = port, MaxPort = port
            });
            // Blocks until the local facade is initialized, before any request can reach it.
            serverFacade.InitializeAsync().Wait();
            // Runs on a pool thread so the constructor can go on to connect the server's end while
            // the remote facade initializes. It is checked at the end of the constructor.
            var listening = Task.Run(() => remote.InitializeAsync());
            // The server's end connects once the main program listens: a session whose connect
            // was refused is dropped and a new one tries again.
            for (int attempt = 0; server == null && attempt < 50; attempt++)
            {
                var session = new ProtocolSessionServer(new ProtocolSessionSettings(),
                    new TCPClientConnection(new TCPClientConnectionSettings { Address = IPAddress.Loopback, Port = port }, log), log);
                // The dispatcher is set before connecting, so a request sent right after the
                // connect is handled.
                session.MessageDispatcher = CreateServerDispatcher(session, log);
                // Each attempt waits up to 20 seconds for the connect result.
                if (Connected(session.ConnectAsync()))
                {
                    server = session;
                }
                else
                {
                    // A refused session is closed before the next attempt, which comes after 100
                    // ms.
                    session.Close();
                    Thread.Sleep(100);
                }
            }
            // Hooked after the loop, and the handlers read the server field when an event fires.
            // The local facade's connected and statistics events become notifications to the
            // remote facade.
            serverFacade.MediaEventSource.ConnectedEvent += (s, e) => server.SendNotification(new MediaSessionConnectedEvent { EventArgs = e });
            serverFacade.DiagnosticsEventSource.MediaSessionStatsReceived += (s, e) => server.SendNotification(new MediaSessionStatsReceivedEvent { EventArgs = e });
            // The remote facade's initialization must have finished once the server's end is
            // connected.
            Assert.True(listening.Wait(Wait));
        }

        /// <summary>
        /// The media client server's request handling: each request runs on the local facade, and
        /// its outcome is the response.
        /// </summary>
        private MessageDispatcher CreateServerDispatcher(ProtocolSessionServer session, DisabledLoggerFacade log)
        {
            var dispatcher = new MessageDispatcher(log);
            // For each message type, subscribes a handler that runs the call. A null result sends
            // a successful response carrying only the request id, and a message result is sent as
            // the response. Any exception is caught and sent as an error response, so an engine
            // failure reaches the remote caller instead of escaping the dispatcher.
            void Answer(MessageType type, Func<ProtocolRequest, Task<IMessage>> run) => dispatcher.SubscribeToRequest(type, async request =>
            {
                try
                {
                    var response = await run(request);
                    if (response == null)
                    {
                        session.SendSuccessfulResponse(request.RequestId);
                    }
                    else
                    {
                        session.SendResponse(request.RequestId, response);
                    }
                }
                catch (Exception e)
                {
                    session.SendErrorResponse(request.RequestId, e);
                }
            });
            // Adapts calls that return no value: the null it returns selects the
            // successful-response path in Answer.
            void Run(MessageType type, Func<Task> run) => Answer(type, async request => { await run(); return null; });

            // Connect uses Answer directly because it needs the settings carried in the request
            // message.
            Answer(MessageType.ConnectMediaSessionRequest, async request =>
            {
                await serverFacade.ConnectAsync(request.GetMessage<ConnectMediaSessionRequest>().Settings);
                return null;
            });
            // Each method group converts to Func<Task>, so these facade methods must take no
            // arguments.
            Run(MessageType.DeinitializeMediaClientRequest, serverFacade.DeinitializeMediaAsync);
            Run(MessageType.StopContentShareRequest, serverFacade.StopContentShareAsync);
            Run(MessageType.PauseContentShareRequest, serverFacade.PauseContentShareAsync);
            Run(MessageType.ResumeContentShareRequest, serverFacade.ResumeContentShareAsync);
            Run(MessageType.StartContentShareReflectionRequest, serverFacade.StartContentShareReflectionAsync);
            Run(MessageType.StopContentShareReflectionRequest, serverFacade.StopContentShareReflectionAsync);
            Run(MessageType.StopAudioContentShareRequest, serverFacade.StopAudioContentShareAsync);
            Run(MessageType.ReleaseCollaborationTokenRequest, serverFacade.ReleaseCollaborationTokenAsync);
            // The only handler here that returns a message. The bool result travels wrapped in
            // Result<bool>, and the remote facade returns it as a bool, as the content-share test
            // asserts.
            Answer(MessageType.RevokeCollaborationTokenRequest, async request =>
                new RevokeCollaborationTokenResponse { Result = new Result<bool>(await serverFacade.RevokeCollaborationTokenAsync()) });
            // The statistics do not come back in this response. They come back as the notification
            // forwarded from MediaSessionStatsReceived in the constructor.
            Run(MessageType.RequestMediaSessionStatisticsRequest, serverFacade.RequestMediaSessionStatisticsAsync);
            return dispatcher;
        }

        [Fact]
        public async Task ARequestRunsOnTheServersLocalFacadeAndItsResultAndEventComeBack()
        {
            var connected = new TaskCompletionSource<MediaSessionConnectedEventArgs>();
            remote.MediaEventSource.ConnectedEvent += (s, e) => connected.TrySetResult(e);
            // The local facade is initialized directly, since no initialize request is handled
            // here.
            await serverFacade.InitializeMediaAsync(new MediaClientInitializationSettings());

            await Within(remote.ConnectAsync(new MediaSessionConnectSettings { MeetingId = "123456789" }));

            // The event reaches the remote facade through the notification forwarded from the
            // local facade's ConnectedEvent.
            Assert.NotNull(await Within(connected.Task));
        }

        [Fact]
        public async Task ARequestThatFailsOnTheServerSurfacesAsRemoteRequestException()
        {
            // The engine refuses to connect a media session before the media stack is initialized.
            var error = await Assert.ThrowsAsync<RemoteRequestException>(
                () => Within(remote.ConnectAsync(new MediaSessionConnectSettings { MeetingId = "123456789" })));
            // The remote exception's text names the request type.
            Assert.Contains("ConnectMediaSessionRequest", error.Message);
            // The text must contain "remoting host", or Substring gets -1 and throws. The part
            // from that marker onwards carries the server side's error, which names the facade
            // method.
            Assert.Contains("Connect", error.Message.Substring(error.Message.IndexOf("remoting host", StringComparison.Ordinal)));
        }

        [Fact]
        public async Task ContentShareAndCollaborationCallsRunOnTheServersEngine()
        {
            await serverFacade.InitializeMediaAsync(new MediaClientInitializationSettings());
            await Within(remote.ConnectAsync(new MediaSessionConnectSettings { MeetingId = "123456789" }));
            // Started directly on the local facade, since no request starts a content share here.
            await serverFacade.StartContentShareAsync(new ContentShareSettings());

            // The calls run in this order on the local facade's engine. Pause precedes resume and
            // reflection start precedes its stop, all while the share is running.
            await Within(remote.PauseContentShareAsync());
            await Within(remote.ResumeContentShareAsync());
            await Within(remote.StartContentShareReflectionAsync());
            await Within(remote.StopContentShareReflectionAsync());
            await Within(remote.StopAudioContentShareAsync());
            await Within(remote.ReleaseCollaborationTokenAsync());
            Assert.True(await Within(remote.RevokeCollaborationTokenAsync()));
            await Within(remote.StopContentShareAsync());

            // The engine has nothing left to stop: its refusal is the answer.
            var error = await Assert.ThrowsAsync<RemoteRequestException>(() => Within(remote.StopContentShareAsync()));
            // The second stop fails on the server side, and the error text names the request type.
            Assert.Contains("StopContentShareRequest", error.Message);
        }

        [Fact]
        public async Task StatisticsRequestedThroughEitherCallComeBackOnTheDiagnosticsEventSource()
        {
            // Events arrive on another thread. BlockingCollection with a timed TryTake lets the
            // test wait for each one in turn.
            var received = new BlockingCollection<MediaSessionStatisticsEventArgs>();
            remote.DiagnosticsEventSource.MediaSessionStatsReceived += (s, e) => received.Add(e);
            await serverFacade.InitializeMediaAsync(new MediaClientInitializationSettings());
            await Within(remote.ConnectAsync(new MediaSessionConnectSettings { MeetingId = "123456789" }));

            await Within(remote.RequestMediaSessionStatisticsAsync());
            // The handler calls the facade's no-argument statistics method whatever the request
            // carries, so both calls yield the same kind of event.
            await Within(remote.RequestMediaSessionStatisticsAsync(new MediaSessionStatsRequest(new MediaSessionStatsFilter(), "view")));

            // One event is expected per call, each within 20 seconds.
            for (int i = 0; i < 2; i++)
            {
                Assert.True(received.TryTake(out var statistics, Wait));
                Assert.False(statistics.HasError);
                // The camera the connected engine receives, carried over the protocol.
                Assert.Single(statistics.Statistics.VideoStats.VideoReceiveStats);
            }
        }

        [Fact]
        public async Task DeinitializeLeavesTheServersEngineReadyToInitializeAgain()
        {
            await serverFacade.InitializeMediaAsync(new MediaClientInitializationSettings());

            // If this deinitialize did not reach the local facade, the second initialization below
            // would be refused and throw.
            await Within(remote.DeinitializeMediaAsync());

            // The engine refuses a second initialization while the first one stands.
            await serverFacade.InitializeMediaAsync(new MediaClientInitializationSettings());
        }

        /// <summary>
        /// Fails the test if the delay finishes first; otherwise it awaits the task to surface its
        /// exception.
        /// </summary>
        private static async Task Within(Task task)
        {
            Assert.Same(task, await Task.WhenAny(task, Task.Delay(Wait)));
            await task;
        }

        /// <summary>
        /// By the time Result is read, the non-generic Within has already awaited the task, so it
        /// does not block.
        /// </summary>
        private static async Task<T> Within<T>(Task<T> task)
        {
            await Within((Task)task);
            return task.Result;
        }

        /// <summary>
        /// The &amp;&amp; means Result is read only after the task has completed within the wait.
        /// </summary>
        private static bool Connected(Task<IResult> connecting)
        {
            return connecting.Wait(Wait) && connecting.Result.Success;
        }

        /// <summary>
        /// Binds port 0 so the OS assigns an unused port, reads it, and frees it again for the
        /// facade to listen on.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Closes the remote facade, then the server's session, then the local facade.
        /// </summary>
        public void Dispose()
        {
            remote.Close();
            server.Close();
            serverFacade.Close();
        }
    }
}
