using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Exceptions;
using SeldaNix.MediaClient.Protocol.Messages;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Transport;
using SeldaNix.MediaClient.Protocol.Versioning;
using System;
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Protocol.Session
{
    /// <summary>
    /// This class provides a protocol session client object.
    /// </summary>
    public class ProtocolSessionClient : ProtocolSession, IProtocolSessionClient
    {
        #region Public Constructors

        /// <summary>
        /// The default timeout for the <see cref="StartupAsync()"/> method.
        /// </summary>
        public static readonly TimeSpan DefaultStartupTimeout = TimeSpan.FromSeconds(15);

        /// <summary>
        /// Creates a new instance of the <see cref="ProtocolSessionClient"/> class using the specified <paramref name="connection"/> and <paramref name="loggerFacade"/>.
        /// </summary>
        /// <param name="protocolSessionSettings">The protocol session settings.</param>
        /// <param name="connection">The protocol connection.</param>
        /// <param name="loggerFacade">The logger facade.</param>
        public ProtocolSessionClient(ProtocolSessionSettings protocolSessionSettings, IConnection connection, ILoggerFacade loggerFacade) :
            this(
                protocolSessionSettings,
                connection,
                new DefaultProtocolVersioningStrategy(),
                loggerFacade)
        {
            // all set...
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initiates a new protocol client startup operation using the default timeout value.
        /// </summary>
        /// <returns>Returns an instance of the <see cref="Task"/> class that can be used to track the progress of the startup operation.</returns>
        public Task<IResult> StartupAsync()
        {
            // Uses the configured startup timeout, falling back to DefaultStartupTimeout when the
            // setting is zero or negative.
            return StartupAsync(StartupTimeout);
        }

        /// <summary>
        /// Initiates a new protocol client startup operation using the specified <paramref name="timeout"/> value.
        /// </summary>
        /// <param name="timeout">The startup timeout value.</param>
        /// <returns>Returns an instance of the <see cref="Task"/> class that can be used to track the progress of the startup operation.</returns>
        public async Task<IResult> StartupAsync(TimeSpan timeout)
        {
            // send the startup notification to the server...
            SendStartupMessage();

            // create a new task that we use to return...
            TaskCompletionSource<IResult> taskCompletionSource = new TaskCompletionSource<IResult>();

            // build a new version info for our version strategy...
            VersionInfo versionInfo = new VersionInfo(ProtocolVersioningStrategy.VersionInfo);

            // get the server's version response...
            Task<IResponse> versionTask = SendRequestAsync(
                new VersionRequest
                {
                    VersionInfo = versionInfo
                }, timeout);

            // an expired or dropped version request gives a failed result...
            IResponse versionResult;
            // The startup notification has already gone out before the version request and is sent
            // whatever the handshake outcome.
            try
            {
                // ConfigureAwait(false) lets the continuation run off the caller's context, so a
                // caller blocking on the returned task does not deadlock.
                versionResult = await versionTask.ConfigureAwait(false);
            }
            catch (ProtocolSessionException e)
            {
                Logger.Error($"Error getting version response: {e.Message}");
                // Only ProtocolSessionException becomes a failed result; other exceptions from the
                // request reach the caller.
                return new Result(false, e.Message, e);
            }

            // process the version respons and get a boolean value indicating success/failure...
            bool resultOrCompatibleValue;
            // Any response that is not a VersionResponse, null included, counts as incompatible.
            switch (versionResult)
            {
                case VersionResponse versionResponse:
                    switch (versionResponse.Result)
                    {
                        case VersionResult.Accept:
                            Logger.Debug("Server accepted the client protocol version");
                            resultOrCompatibleValue = true;
                            break;

                        case VersionResult.Decline:
                            Logger.Debug("Server declined the client protocol version");
                            resultOrCompatibleValue = false;
                            break;

                        case VersionResult.Defer:
                            Logger.Debug("Server deferred the client protocol version");
                            // Defer leaves the decision to the local strategy, judged on the
                            // version the server reported; only its Accept counts as compatible.
                            resultOrCompatibleValue = ProtocolVersioningStrategy.IsCompatible(versionResponse.VersionInfo) == VersionResult.Accept;
                            break;

                        // Covers values such as None, which the server sends when it fails to
                        // handle the version request.
                        default:
                            Logger.Error($"Incorrect version response result: {versionResponse.Result}");
                            resultOrCompatibleValue = false;
                            break;
                    }
                    break;
                default:
                    // no response...
                    Logger.Error($"Error getting version response: {versionTask.Result}");
                    resultOrCompatibleValue = false;
                    break;
            }

            // check for successful handshake...
            if (resultOrCompatibleValue)
            {
                Logger.Info("Client and server protocol versions are compatible.");
                taskCompletionSource.SetResult(Result.SuccessfulResult);
            }
            else
            {
                Logger.Error("Client and server protocol versions are not compatible.");

                // build the result object...
                taskCompletionSource.SetResult(
                    new Result(false,
                    "Client and server protocol versions are not compatible."));
            }

            // The completion source is already completed at this point, so this await finishes
            // synchronously.
            return await taskCompletionSource.Task.ConfigureAwait(false);
        }

        /// <summary>
        /// Cleanly shuts down the current client.
        /// </summary>
        public void Shutdown()
        {
            // send the shutdown message to the server...
            SendShutdownMessage();
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Resolved on first use and cached; for example a setting of zero or -1 s gives the 15 s
        /// default.
        /// </summary>
        protected TimeSpan StartupTimeout => GetStartupTimeout();

        #endregion

        #region Protected Constructor

        /// <summary>
        /// Creates a new instance of the <see cref="ProtocolSessionClient"/> class using the specified <paramref name="loggerFacade"/>.
        /// </summary>
        /// <param name="protocolSessionSettings">The protocol session settings.</param>
        /// <param name="connection">The protocol connection.</param>
        /// <param name="protocolVersioningStrategy">The protocol versioning strategy.</param>
        /// <param name="loggerFacade">The logger facade.</param>
        public ProtocolSessionClient(ProtocolSessionSettings protocolSessionSettings, IConnection connection, IProtocolVersioningStrategy protocolVersioningStrategy, ILoggerFacade loggerFacade) :
            base(protocolSessionSettings, connection, protocolVersioningStrategy, CreateLogger(protocolSessionSettings, loggerFacade))
        {
            // all set...
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ProtocolSessionClient"/> class using the specified <paramref name="logger"/>.
        /// </summary>
        /// <param name="protocolSessionSettings">The protocol session settings.</param>
        /// <param name="connection">The protocol connection.</param>
        /// <param name="logger">The logger object.</param>
        protected ProtocolSessionClient(ProtocolSessionSettings protocolSessionSettings, IConnection connection, ILogger logger) :
            this(
                protocolSessionSettings,
                connection,
                new DefaultProtocolVersioningStrategy(),
                logger)
        {
            // all set...
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ProtocolSessionClient"/> class using the specified <paramref name="logger"/>.
        /// </summary>
        /// <param name="protocolSessionSettings">The protocol session settings.</param>
        /// <param name="connection">The protocol connection.</param>
        /// <param name="protocolVersioningStrategy">The protocol versioning strategy.</param>
        /// <param name="logger">The logger object.</param>
        protected ProtocolSessionClient(ProtocolSessionSettings protocolSessionSettings, IConnection connection, IProtocolVersioningStrategy protocolVersioningStrategy, ILogger logger) :
            base(protocolSessionSettings, connection, protocolVersioningStrategy, logger)
        {
        }

        #endregion

        #region Protected Event Methods

        /// <summary>
        /// Called when the connection has been established.
        /// </summary>
        protected override void OnConnected()
        {
            base.OnConnected();

            Logger.Debug("Protocol session client is connected...");
        }

        /// <summary>
        /// Called when the connection has been terminated.
        /// </summary>
        protected override void OnDisconnected()
        {
            // Base handling runs first; subscribers then see a Normal disconnect.
            base.OnDisconnected();

            Logger.Debug("Protocol session client is disconnected");

            // raise the event...
            InvokeOnSessionDisconnected(this, ProtocolSessionDisconnectReason.Normal);
        }

        /// <summary>
        /// Called when the connection is paused due to loss of the remoting terminal.
        /// </summary>
        protected override void OnPause()
        {
            Logger.Debug("Protocol session client has been paused because the remoting terminal disconnected.");

            // disconnect gracefully...
            try
            {
                // Losing the remoting terminal ends the session instead of waiting for OnResume; a
                // Disconnect failure is only logged, so the event below is still raised.
                Disconnect();
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to disconnect protocol session after remoting terminal disconnected - {ex}");
            }

            // raise the event...
            InvokeOnSessionDisconnected(this, ProtocolSessionDisconnectReason.TerminalDisconnected);
        }

        /// <summary>
        /// Called when the connection is resumed because the remoting terminal re-connected.
        /// </summary>
        protected override void OnResume()
        {
            Logger.Debug("Protocol session client has been resumed because the remoting terminal re-connected.");
        }

        /// <summary>
        /// Called when the connection encountered a connection error.
        /// </summary>
        protected override void OnConnectError()
        {
            // A connect error raises ConnectError without calling Disconnect, unlike pause, I/O
            // error and ping expiry.
            Logger.Error("Protocol session client encountered a connection error.");

            // raise the event...
            InvokeOnSessionDisconnected(this, ProtocolSessionDisconnectReason.ConnectError);
        }

        /// <summary>
        /// Shuts down / bombs off when an error happens writing or reading from the session.
        /// </summary>
        protected override void OnIOError()
        {
            // Base I/O error handling runs before the disconnect attempt.
            base.OnIOError();

            Logger.Error("Protocol session client has encountered an I/O error.");

            // disconnect gracefully...
            try
            {
                // A Disconnect failure is logged and swallowed, so subscribers always get the
                // IOError event.
                Disconnect();
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to disconnect protocol session after I/O error - {ex}");
            }

            // raise the event...
            InvokeOnSessionDisconnected(this, ProtocolSessionDisconnectReason.IOError);
        }

        /// <summary>
        /// Called when a ping times out (in the case when sending pings has been accepted).
        /// </summary>
        /// <remarks>
        /// This is an exit code from ping state machine. It takes us back to disconnected state.
        /// </remarks>
        protected override void OnPingExpired()
        {
            Logger.Warn("Protocol session client encountered a ping expiration.");

            // disconnect gracefully...
            try
            {
                // After disconnecting, a ping expiry is reported as ServerDown.
                Disconnect();
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to disconnect protocol session after ping expiration - {ex}");
            }

            // raise the event...
            InvokeOnSessionDisconnected(this, ProtocolSessionDisconnectReason.ServerDown);
        }

        #endregion

        #region Private Methods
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
            // "ProtocolSessionClient[A]".
            string protocolSessionSettingsName = protocolSessionSettings?.Name ?? string.Empty;

            // If protocol session name specified..
            if (!string.IsNullOrWhiteSpace(protocolSessionSettingsName))
            {
                return new LazyLogger($"{nameof(ProtocolSessionClient)}[{protocolSessionSettingsName}]", loggerFacade);
            }

            return new LazyLogger(nameof(ProtocolSessionClient), loggerFacade);
        }

        /// <summary>
        /// Gets the startup timeout value based on the current configuration settings and the default.
        /// </summary>
        /// <returns>Returns an instance of the <see cref="TimeSpan"/> class representing the startup timeout value.</returns>
        private TimeSpan GetStartupTimeout()
        {
            // use the cached value if have one...
            if (startupTimeout > TimeSpan.Zero) return startupTimeout;

            // get the configuration setting...
            startupTimeout = ProtocolSessionSettings.StartupTimeout;

            // check and see if we have anything set...
            if (startupTimeout <= TimeSpan.Zero)
            {
                // use the default if not...
                startupTimeout = DefaultStartupTimeout;
            }

            return startupTimeout;
        }

        /// <summary>
        /// Sends the client startup message.
        /// </summary>
        private void SendStartupMessage()
        {
            // send the notification...
            SendNotification(new StartupCommand());
        }

        /// <summary>
        /// Sends the client shutdown message.
        /// </summary>
        private void SendShutdownMessage()
        {
            // send the notification...
            SendNotification(new ShutdownCommand());
        }

        #endregion

        #region Private Members

        /// <summary>
        /// TimeSpan.Zero marks "not yet resolved"; once a positive value is cached here, later
        /// changes to the settings are not picked up.
        /// </summary>
        private TimeSpan startupTimeout = TimeSpan.Zero;

        #endregion
    }
}
