/*
 * Loads the media facade that the settings name and plays its server at the same time. While the
 * load runs unawaited, the test tries each port in LoopbackMediaFacade's range as a TCP client,
 * round after round. The first session whose connect succeeds becomes the server and answers every
 * ConnectMediaSessionRequest with success. The loaded facade is then checked by type name and
 * asked to join a meeting, and both sides are closed at the end.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Messages;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Session;
using SeldaNix.MediaClient.Protocol.Transport.TCP;
using SeldaNix.MediaFacade;
using Xunit;

namespace SeldaNix.Tests
{
    /// <summary>
    /// The remote facade that the main program's MediaClient section (its App.config, this test
    /// assembly's configuration too) declares, loaded by the name the media client settings give. It
    /// listens on 127.0.0.1 and starts the media client server beside the program, a WPF program
    /// that exits at once under Mono; the test connects in the server's place and answers.
    /// </summary>
    public class RemoteMediaFacadeTests
    {
        /// <summary>
        /// Bounds the load, each port's connect and the facade's meeting connect separately.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);

        [Fact]
        public async Task TheFacadeNamedBySettingsIsLoadedFromTheProgramsConfigurationAndReachesItsServer()
        {
            var log = new DisabledLoggerFacade();
            var settings = new MediaClientSettings();
            settings.MediaFacadeSettings.MediaFacadeType = MediaFacadeType.Custom;
            settings.MediaFacadeSettings.MediaFacadeName = "Remoting";
            settings.MediaFacadeSettings.FallbackState = MediaFacadeFallbackOption.Disallow;
            // Not awaited here, so the loop below can reach the listener while the load is still
            // running.
            var loading = new MediaFacadeLoader(log).LoadAsync(settings);

            ProtocolSessionServer server = null;
            // Runs up to 100 rounds over the whole port range, 100 ms apart, and stops at the
            // first port that accepts.
            for (int attempt = 0; server == null && attempt < 100; attempt++)
            {
                for (int port = LoopbackMediaFacade.MinPort; server == null && port <= LoopbackMediaFacade.MaxPort; port++)
                {
                    var session = new ProtocolSessionServer(new ProtocolSessionSettings(),
                        new TCPClientConnection(new TCPClientConnectionSettings { Address = IPAddress.Loopback, Port = port }, log), log);
                    var dispatcher = new MessageDispatcher(log);
                    // Replies with success under the request's own id.
                    dispatcher.SubscribeToRequest(MessageType.ConnectMediaSessionRequest, request => session.SendSuccessfulResponse(request.RequestId));
                    session.MessageDispatcher = dispatcher;
                    var connecting = session.ConnectAsync();
                    // A port counts only if its connect completes within Wait and reports Success.
                    // Any other session is closed before the next port is tried.
                    if (await Task.WhenAny(connecting, Task.Delay(Wait)) == connecting && (await connecting).Success)
                    {
                        server = session;
                    }
                    else
                    {
                        session.Close();
                    }
                }

                await Task.Delay(100);
            }

            Assert.Same(loading, await Task.WhenAny(loading, Task.Delay(Wait)));
            var facade = await loading;
            try
            {
                // Compares full type names as strings, not Type objects.
                Assert.Equal(typeof(LoopbackMediaFacade).FullName, facade.GetType().FullName);
                var connected = facade.ConnectAsync(new MediaSessionConnectSettings { MeetingId = "123456789" });
                Assert.Same(connected, await Task.WhenAny(connected, Task.Delay(Wait)));
                // Awaiting rethrows if the connect faulted.
                await connected;
            }
            finally
            {
                facade.Close();
                // The server is null when no port accepted a connection.
                server?.Close();
            }
        }
    }
}
