/*
 * Tests the protocol session layer. ProtocolSessionClient talks to a server session over TCP
 * through SessionPair, and sessions are also built on test IConnection and ConnectionBase classes.
 * The TCP tests check that responses are matched to requests by request id, that an unhandled
 * request gets an error reply, and how versions are negotiated at startup. They also check that a
 * broken packet is dropped while the connection stays up. The in-memory connections reproduce
 * timings that are hard to arrange over a socket: a reply that arrives inside Send, a request
 * still pending at disconnect, and an IO error whose handler disconnects.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Messages;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Session;
using SeldaNix.MediaClient.Protocol.Transport;
using SeldaNix.MediaClient.Protocol.Versioning;
using Xunit;

namespace SeldaNix.MediaClient.Protocol.Tests
{
    public class ProtocolSessionTests
    {
        /// <summary>
        /// Every network wait is bounded by twenty seconds, so a lost answer fails the test instead
        /// of hanging it.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(20);

        [Fact]
        public void RequestsOverTcpGetTheirOwnAnswers()
        {
            using (var pair = new SessionPair())
            {
                var dispatcher = new MessageDispatcher(new DisabledLoggerFacade());
                // The handler answers with the request's own mute flag, so each response can be
                // tied to the request that caused it.
                dispatcher.SubscribeToRequest(MessageType.MuteAudioRequest, request =>
                {
                    bool mute = request.GetMessage<MuteAudioRequest>().Mute;
                    pair.Server.SendResponse(request.RequestId, new BoolGenericResponse { Result = new Result<bool>(true, string.Empty, mute) });
                });
                pair.Server.MessageDispatcher = dispatcher;

                // Six requests alternate false and true and are all sent before any is awaited, so
                // they are in flight together. Index 0 expects false, index 1 true, and so on.
                Task<IResponse>[] answers = Enumerable.Range(0, 6)
                    .Select(i => pair.Client.SendRequestAsync(new MuteAudioRequest { Mute = i % 2 == 1 }, Timeout))
                    .ToArray();

                Assert.True(Task.WaitAll(answers, Timeout));
                for (int i = 0; i < answers.Length; i++)
                {
                    var response = Assert.IsType<BoolGenericResponse>(answers[i].Result);
                    Assert.True(response.Success);
                    // A mix-up of request ids would show here as a wrong value.
                    Assert.Equal(i % 2 == 1, response.Value);
                }
            }
        }

        [Fact]
        public void RequestWithoutHandlerIsAnsweredWithAnError()
        {
            using (var pair = new SessionPair())
            {
                // No dispatcher is set on the server in this test, so the request finds no
                // handler.
                IResponse response = pair.Client.SendRequestAsync(new MuteVideoRequest { Mute = true }, Timeout).Result;

                var generic = Assert.IsType<GenericResponse>(response);
                Assert.False(generic.Success);
                Assert.Equal("Request doesn't have handler", generic.Message);
            }
        }

        [Fact]
        public void ResponseThatArrivesBeforeSendReturnsReachesTheRequest()
        {
            // The connection answers inside Send, so the response arrives before SendRequestAsync
            // returns. The test passes only if the client has recorded the pending request before
            // it calls Send.
            var client = new ProtocolSessionClient(null, new AnsweringConnection(), new DisabledLoggerFacade());

            Task<IResponse> answer = client.SendRequestAsync(new MuteAudioRequest { Mute = true }, TimeSpan.FromSeconds(2));

            Assert.True(answer.Wait(Timeout));
            Assert.True(Assert.IsType<GenericResponse>(answer.Result).Success);
            client.Close();
        }

        [Fact]
        public void DisconnectWithARequestPendingThatHasNoHandlerClearsIt()
        {
            // Silent drops the request, so it stays pending.
            var client = new ProtocolSessionClient(null, new AnsweringConnection { Silent = true }, new DisabledLoggerFacade());
            bool expired = false;
            // The expiry callback has a 200 ms timeout. After Disconnect it must never run, and
            // the 600 ms sleep gives it three times that long to fire.
            client.SendRequest(new PingRequest(), null, (_, __) => expired = true, TimeSpan.FromMilliseconds(200));

            client.Disconnect();

            Thread.Sleep(600);
            Assert.False(expired);
            client.Close();
        }

        [Fact]
        public void StartupAcceptsAPeerOfTheSameVersion()
        {
            using (var pair = new SessionPair())
            {
                Assert.True(pair.Client.StartupAsync(Timeout).Result.Success);
            }
        }

        [Fact]
        public void StartupRefusesAPeerWhoseVersionTheServerDeclines()
        {
            var newer = new VersionInfo(new System.Version(1, 0), new System.Version(2, 0), new System.Version(1, 0));
            // The callback always answers false, so the server's strategy declines any peer it
            // would otherwise have to ask about.
            var strategy = new DefaultProtocolVersioningStrategy((local, remote) => false, newer);
            using (var pair = new SessionPair(strategy))
            {
                IResult result = pair.Client.StartupAsync(Timeout).Result;

                Assert.False(result.Success);
                Assert.Contains("not compatible", result.Message);
            }
        }

        [Fact]
        public void VersioningStrategyDefersToANewerPeerAndAsksAboutAnOlderOne()
        {
            var local = new VersionInfo(null, new System.Version(2, 0), null);
            var older = new VersionInfo(null, new System.Version(1, 0), null);
            var newer = new VersionInfo(null, new System.Version(3, 0), null);

            // With local version 2.0, a 3.0 peer gives Defer. A 1.0 peer gives Accept without a
            // callback and Decline when the callback says false. An equal version is accepted even
            // with a callback that says false.
            Assert.Equal(VersionResult.Defer, new DefaultProtocolVersioningStrategy(null, local).IsCompatible(newer));
            Assert.Equal(VersionResult.Accept, new DefaultProtocolVersioningStrategy(null, local).IsCompatible(older));
            Assert.Equal(VersionResult.Decline, new DefaultProtocolVersioningStrategy((l, r) => false, local).IsCompatible(older));
            Assert.Equal(VersionResult.Accept, new DefaultProtocolVersioningStrategy((l, r) => false, local).IsCompatible(local));
        }

        [Fact]
        public void BrokenPacketIsDroppedAndTheSessionKeepsAnswering()
        {
            // The pair's client is not connected, so the raw socket is the server's only peer.
            using (var pair = new SessionPair(connectClient: false))
            using (var raw = new TcpClient())
            {
                // The raw socket speaks the packet format by hand.
                ConnectRaw(raw, pair.Port);
                NetworkStream stream = raw.GetStream();

                // A header with a wrong magic number, then a well-formed ping request.
                byte[] garbage = { 0x01, 0x02, 0x03, 0x04, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00 };
                var ping = new PacketPayload { PacketType = PacketType.Request, RequestID = 4242, Message = new PingRequest() };
                byte[] packet = PacketWriter.Write(ping);
                stream.Write(garbage, 0, garbage.Length);
                // The session drops the broken header; what came in the same read waits for the
                // next data, so the ping goes on its own once the garbage is handled.
                System.Threading.Thread.Sleep(500);
                stream.Write(packet, 0, packet.Length);

                PacketPayload answer = ReadPacket(stream);
                Assert.Equal(PacketType.Response, answer.PacketType);
                Assert.Equal(4242, answer.RequestID);
                Assert.True(Assert.IsType<GenericResponse>(answer.Message).Success);
                // The status is still Connected, so the broken header did not close the session.
                Assert.Equal(SeldaNix.MediaClient.Protocol.DTOs.ProtocolSessionConnectionStatus.Connected, pair.Server.Status);
            }
        }

        [Fact]
        public void DisconnectFromTheIOErrorOfAFailedSendReturns()
        {
            var connection = new FailingSendConnection();
            var connected = new ManualResetEventSlim();
            var disconnected = new ManualResetEventSlim();
            connection.OnConnected += (_, __) => connected.Set();
            // The IO error handler calls Disconnect from inside the error report. The test expects
            // that call to return, and the event to be set, within five seconds.
            connection.OnIOError += (_, __) => { connection.Disconnect(); disconnected.Set(); };
            connection.Connect();
            Assert.True(connected.Wait(Timeout));

            connection.Send(new byte[] { 1 });

            Assert.True(disconnected.Wait(TimeSpan.FromSeconds(5)));
        }

        /// <summary>
        /// Every send throws IOException. ReceiveSync sleeps 50 ms and returns null on each call,
        /// so no data ever arrives.
        /// </summary>
        private sealed class FailingSendConnection : ConnectionBase
        {
            public FailingSendConnection() : base(null) { }
            protected override void ConnectSync() { }
            protected override void DisconnectSync() { }
            protected override void SendSync(byte[] data) => throw new System.IO.IOException("send failed");
            protected override byte[] ReceiveSync() { Thread.Sleep(50); return null; }
        }

        /// <summary>
        /// Answers each request before Send returns, as a fast peer's reply can come in on the
        /// receive thread.
        /// </summary>
        private sealed class AnsweringConnection : IConnection
        {
            public bool Silent { get; set; }
            public bool IsConnected => true;
            public void Connect() { }
            public void Disconnect() { }
            public void Send(byte[] data)
            {
                if (Silent)
                {
                    return;
                }

                // The sent request is decoded only to copy its request id into a success reply.
                // That reply is raised on OnReceive before Send returns.
                var reader = new PacketReader();
                reader.Append(data);
                reader.Read(out PacketPayload request);
                var response = new PacketPayload { PacketType = PacketType.Response, RequestID = request.RequestID, Message = GenericResponse.SuccessfullResponse };
                OnReceive?.Invoke(this, new ReceiveEventArgs(PacketWriter.Write(response)));
            }
#pragma warning disable CS0067
            public event EventHandler<EventArgs> OnConnected, OnDisconnected, OnPause, OnResume;
            public event EventHandler<ErrorEventArgs> OnConnectError, OnIOError;
#pragma warning restore CS0067
            public event EventHandler<ReceiveEventArgs> OnReceive;
        }

        private static void ConnectRaw(TcpClient client, int port)
        {
            // Attempts 0 to 49 fail into a 100 ms sleep and retry, about five seconds in all. The
            // 51st failure no longer matches the filter and is thrown.
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    client.Connect(IPAddress.Loopback, port);
                    return;
                }
                catch (SocketException) when (attempt < 50)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
        }

        private static PacketPayload ReadPacket(NetworkStream stream)
        {
            // With ReadTimeout set, a missing answer makes Read throw IOException after twenty
            // seconds instead of blocking.
            stream.ReadTimeout = (int)Timeout.TotalMilliseconds;
            var reader = new PacketReader();
            var buffer = new byte[4096];
            while (true)
            {
                // Read returns 0 when the server closes the connection.
                int count = stream.Read(buffer, 0, buffer.Length);
                Assert.True(count > 0, "connection closed before an answer came");
                reader.Append(buffer, 0, count);
                // One packet may span several reads, so bytes are appended until a whole packet
                // can be read.
                if (reader.Read(out PacketPayload payload))
                {
                    return payload;
                }
            }
        }
    }
}
