/*
 * Builds a pair of protocol sessions for tests: a ProtocolSessionServer bound to one free loopback
 * port and a ProtocolSessionClient connected to it over TCP. The constructor starts the server's
 * connect, then connects the client with retries, then waits for the server side to report
 * success. With connectClient false, only the server is started and Client stays null. Dispose
 * closes whichever sessions exist.
 */
using System;
using System.Net;
using System.Net.Sockets;
using SeldaNix.Logging;
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Session;
using SeldaNix.MediaClient.Protocol.Transport.TCP;
using SeldaNix.MediaClient.Protocol.Versioning;

namespace SeldaNix.MediaClient.Protocol.Tests
{
    /// <summary>
    /// A protocol session server listening on a free port of 127.0.0.1 and a client session
    /// connected to it, both over the part's own TCP connections.
    /// </summary>
    internal sealed class SessionPair : IDisposable
    {
        public ProtocolSessionServer Server { get; }
        public ProtocolSessionClient Client { get; }
        public int Port { get; }

        public SessionPair(IProtocolVersioningStrategy serverStrategy = null, bool connectClient = true)
        {
            // MinPort and MaxPort are both set to this port below, so the server listens exactly
            // where the client will connect.
            Port = FreePort();
            // A five-minute ping interval and timeout keep pings out of a test's run.
            var settings = new ProtocolSessionSettings { PingSendInternal = TimeSpan.FromMinutes(5), PingExpirationTimeout = TimeSpan.FromMinutes(5) };
            var facade = new DisabledLoggerFacade();
            var serverConnection = new TCPServerConnection(
                new TCPServerConnectionSettings { SkipRemotingServerApp = true, Address = IPAddress.Loopback, MinPort = Port, MaxPort = Port }, facade);
            Server = new ProtocolSessionServer(settings, serverConnection, serverStrategy ?? new DefaultProtocolVersioningStrategy(), facade);
            // Not waited on yet; it is checked only after the client has connected, with a
            // ten-second limit.
            var serverConnected = Server.ConnectAsync();
            if (!connectClient)
            {
                return;
            }
            var clientConnection = new TCPClientConnection(new TCPClientConnectionSettings { Address = IPAddress.Loopback, Port = Port }, facade);
            Client = new ProtocolSessionClient(settings, clientConnection, facade);
            Connect(Client);
            if (!serverConnected.Wait(TimeSpan.FromSeconds(10)) || !serverConnected.Result.Success)
            {
                throw new InvalidOperationException("Server session did not connect.");
            }
        }

        /// <summary>
        /// Connects a session, retrying while the server is not listening yet.
        /// </summary>
        private static void Connect(ProtocolSessionBase session)
        {
            // Up to 50 attempts, each waiting up to ten seconds for a result and then sleeping 100
            // ms; if the server refuses quickly each time, the retries span about five seconds.
            for (int attempt = 0; attempt < 50; attempt++)
            {
                var result = session.ConnectAsync();
                if (result.Wait(TimeSpan.FromSeconds(10)) && result.Result.Success)
                {
                    return;
                }
                System.Threading.Thread.Sleep(100);
            }
            throw new InvalidOperationException("Client session did not connect.");
        }

        public static int FreePort()
        {
            // Port 0 makes the system pick a free port; the listener is stopped again so the
            // server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            Client?.Close();
            Server.Close();
        }
    }
}
