using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Messages;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Transport;
using SeldaNix.MediaClient.Protocol.Versioning;
using System;

namespace SeldaNix.MediaClient.Protocol.Session
{
    /// <summary>
    /// This class provides a protocol session server object tied to a client connection.
    /// </summary>
    public class ProtocolSessionServer : ProtocolSession, IProtocolSessionServer
    {
        #region Public Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="ProtocolSessionServer"/> class using the specified <paramref name="connection"/> and <paramref name="loggerFacade"/>.
        /// </summary>
        /// <param name="protocolSessionSettings">The protocol session settings.</param>
        /// <param name="connection">The protocol connection.</param>
        /// <param name="loggerFacade">The logger facade.</param>
        public ProtocolSessionServer(ProtocolSessionSettings protocolSessionSettings, IConnection connection, ILoggerFacade loggerFacade) :
            this(
                protocolSessionSettings,
                connection,
                new DefaultProtocolVersioningStrategy(),
                loggerFacade)
        {
            // all set...
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ProtocolSessionServer"/> class using the specified <paramref name="connection"/> and <paramref name="loggerFacade"/>.
        /// </summary>
        /// <param name="protocolSessionSettings">The protocol session settings.</param>
        /// <param name="connection">The protocol connection.</param>
        /// <param name="protocolVersioningStrategy">The protocol versioning strategy.</param>
        /// <param name="loggerFacade">The logger facade.</param>
        public ProtocolSessionServer(ProtocolSessionSettings protocolSessionSettings, IConnection connection, IProtocolVersioningStrategy protocolVersioningStrategy, ILoggerFacade loggerFacade) :
            base(protocolSessionSettings, connection, protocolVersioningStrategy, CreateLogger(protocolSessionSettings, loggerFacade))
        {
            // validate the internal message dispatcher...
            // ReSharper disable once CompareNonConstrainedGenericWithNull
            if (InternalMessageDispatcher == null) throw new InvalidOperationException("InternalMessageDispatcher is null");

            // use the internal message dispatcher to facilitate a handshake...
            InternalMessageDispatcher.SubscribeToRequest(MessageType.VersionRequest, HandleVersionRequest);
        }

        #endregion

        /// <summary>
        /// Called when the connection has been terminated.
        /// </summary>
        protected override void OnDisconnected()
        {
            // Base handling runs before subscribers see the Normal disconnect.
            base.OnDisconnected();

            Logger.Debug("Protocol session server is disconnected");

            // raise the event...
            InvokeOnSessionDisconnected(this, ProtocolSessionDisconnectReason.Normal);
        }

        /// <summary>
        /// Called when the connection is paused due to loss of the remoting terminal.
        /// </summary>
        protected override void OnPause()
        {
        }

        /// <summary>
        /// Called when the connection is resumed because the remoting terminal re-connected.
        /// </summary>
        protected override void OnResume()
        {
        }

        /// <summary>
        /// Called when the connection encountered a connection error.
        /// </summary>
        protected override void OnConnectError()
        {
            // Unlike the client, the server only raises the event here and never calls Disconnect
            // itself.
            Logger.Error("Protocol session server encountered a connection error.");

            // raise the event...
            InvokeOnSessionDisconnected(this, ProtocolSessionDisconnectReason.ConnectError);
        }

        /// <summary>
        /// Called when an I/O error happens writing or reading from the session.
        /// </summary>
        protected override void OnIOError()
        {
            // Base I/O error handling runs before the event; no Disconnect is attempted here.
            base.OnIOError();

            Logger.Error("Protocol session server encountered an I/O error.");

            // raise the event...
            InvokeOnSessionDisconnected(
                this,
                ProtocolSessionDisconnectReason.IOError);

        }

        /// <summary>
        /// Called when a ping times out (in the case when sending pings has been accepted).
        /// </summary>
        /// <remarks>
        /// This is an exit code from ping state machine. It takes us back to disconnected state.
        /// </remarks>
        protected override void OnPingExpired()
        {
            // Reported as ServerDown, the same reason the client uses for a ping expiry.
            Logger.Warn("Protocol session server encountered a ping expiration.");

            // raise the event...
            InvokeOnSessionDisconnected(this, ProtocolSessionDisconnectReason.ServerDown);
        }

        /// <summary>
        /// Creates a new <see cref="ILogger"/> instance.
        /// </summary>
        /// <param name="protocolSessionSettings">Protocol session settings. Name property used if specified.</param>
        /// <param name="loggerFacade">Custom logger facade.</param>
        /// <returns>Returns new <see cref="ILogger"/> instance.</returns>
        private static ILogger CreateLogger(
            ProtocolSessionSettings protocolSessionSettings,
            ILoggerFacade loggerFacade)
        {
            // A null settings object or a blank name gives the plain class name; a name "A" gives
            // "ProtocolSessionServer[A]".
            string protocolSessionSettingsName = protocolSessionSettings?.Name ?? string.Empty;

            // If protocol session name specified..
            if (!string.IsNullOrWhiteSpace(protocolSessionSettingsName))
            {
                return new LazyLogger($"{nameof(ProtocolSessionServer)}[{protocolSessionSettingsName}]", loggerFacade);
            }

            return new LazyLogger(nameof(ProtocolSessionServer), loggerFacade);
        }


        /// <summary>
        /// Called internally from the version request handler to respond to version requests from the client.
        /// </summary>
        /// <param name="request">The request from the client.</param>
        private void HandleVersionRequest(ProtocolRequest request)
        {
            // Runs for each VersionRequest through the subscription made in the constructor.
            Logger.Debug("Version request received.");

            // get the version from the request...
            VersionResult versionResult;
            try
            {
                // Any failure reading the request or checking compatibility is still answered, so
                // the client gets a reply instead of waiting for its request to expire.
                VersionRequest versionRequest = request.GetMessage<VersionRequest>();
                VersionInfo versionInfo = versionRequest.VersionInfo;
                versionResult = ProtocolVersioningStrategy.IsCompatible(versionInfo);
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to handle version request - {ex}");
                // The client treats None as an incompatible version.
                versionResult = VersionResult.None;
            }

            // respond to the request...
            SendResponse(
                request.RequestId,
                new VersionResponse
                {
                    Result = versionResult,
                    VersionInfo = new VersionInfo(ProtocolVersioningStrategy.VersionInfo),
                });
        }
    }
}
