/*
 * Opens an outgoing TCP connection to a configured address and port and stores it in the inherited
 * Socket, so the send and receive code in TCPConnectionBase runs on it. ConnectionBase calls
 * ConnectSync on its dispatcher thread from Connect and DisconnectSync from Disconnect. The logger
 * is built in the base constructor call, before the settings are checked, and is named from the
 * settings' Name.
 */
using System;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.MediaClient.Protocol.Transport.TCP
{
    /// <summary>
    /// Encapsulates the TCP Client side connection logic.
    /// </summary>
    public sealed class TCPClientConnection : TCPConnectionBase
    {
        /// <summary>
        /// Never null after construction, so ConnectSync reads it without a check.
        /// </summary>
        private readonly TCPClientConnectionSettings connectionSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="TCPClientConnection" /> class.
        /// </summary>
        /// <param name="connectionSettings">The connection settings.</param>
        /// <param name="loggerFacade">The logger factory.</param>
        public TCPClientConnection(TCPClientConnectionSettings connectionSettings, ILoggerFacade loggerFacade)
            : base(CreateLogger(connectionSettings, loggerFacade))
        {
            // CreateLogger runs first and accepts null settings, so this is the place where a null
            // argument is rejected.
            this.connectionSettings = connectionSettings
                ?? throw new ArgumentNullException(nameof(connectionSettings), "Connection settings argument is required!");
        }

        //============================================================================================
        // TCPConnectionBase
        //============================================================================================

        /// <summary>
        /// Implements connection logic.
        /// </summary>
        protected override void ConnectSync()
        {
            Logger.Debug("ConnectSync: " + connectionSettings.Port);
           
            var endPoint = new System.Net.IPEndPoint(
                connectionSettings.Address ?? System.Net.IPAddress.Parse("127.0.0.1"), 
                connectionSettings.Port);

            this.Socket = new System.Net.Sockets.Socket(
                System.Net.Sockets.AddressFamily.InterNetwork, 
                System.Net.Sockets.SocketType.Stream,
                System.Net.Sockets.ProtocolType.Tcp);

            // Blocks until connected. A failure throws into Connect's catch, which logs and raises
            // OnConnectError, and the receive thread is never started.
            this.Socket.Connect(endPoint);

            Logger.Debug($"Socket connected to {this.Socket.RemoteEndPoint}");
        }

        /// <summary>
        /// Implements disconnect logic.
        /// </summary>
        protected override void DisconnectSync()
        {
            Logger.Debug("DisconnectSync");
            // The base shuts down both directions, closes and disposes the socket, then sets it to
            // null.
            base.DisconnectSync();
        }

        //============================================================================================
        // Private Methods
        //============================================================================================

        private static ILogger CreateLogger(TCPClientConnectionSettings connectionSettings, ILoggerFacade loggerFacade)
        {
            var name = connectionSettings?.Name ?? string.Empty;

            // An empty or whitespace Name gives "TCPClientConnection"; Name "ctrl" gives
            // "TCPClientConnection[ctrl]".
            return string.IsNullOrWhiteSpace(name)
                ? new LazyLogger("TCPClientConnection", loggerFacade)
                : new LazyLogger("TCPClientConnection[" + name + "]", loggerFacade);
        }
    }
}
