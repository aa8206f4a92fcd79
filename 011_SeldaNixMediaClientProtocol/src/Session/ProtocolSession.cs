/*
 * Adds keep-alive pinging and request routing on top of ProtocolSessionBase. A repeating timer
 * starts on connect and sends a PingRequest every PingSendInterval. It stops on disconnect, I/O
 * error or dispose. When a ping gets no reply within PingExpirationTimeout, the subclass's
 * OnPingExpired is called. Received data restarts the timer, so pings go out only after a quiet
 * interval. Incoming requests go first to an internal MessageDispatcher, which answers PingRequest
 * itself, then to the public MessageDispatcher, and a request with no handler gets an error
 * response. The class also exposes events for status changes and disconnects, plus helpers for
 * generic success and error responses.
 */
using System;
using System.Timers;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Events;
using SeldaNix.MediaClient.Protocol.Exceptions;
using SeldaNix.MediaClient.Protocol.Messages;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Transport;
using SeldaNix.MediaClient.Protocol.Versioning;
using Timer = System.Timers.Timer;

namespace SeldaNix.MediaClient.Protocol.Session
{
    public abstract class ProtocolSession : ProtocolSessionBase, IProtocolSession
    {
        /// <summary>
        /// Fallbacks used when the settings give zero or a negative value. The expiration timeout
        /// is twice the send interval, so with the defaults one ping can still be pending when the
        /// next is sent.
        /// </summary>
        private static readonly TimeSpan DefaultPingSendInterval = TimeSpan.FromSeconds(5);
        private static readonly TimeSpan DefaultPingExpirationTimeout = TimeSpan.FromSeconds(10);

        private Timer pingTimer;
        /// <summary>
        /// Zero means not yet resolved. The getters fill these from settings on first use and keep
        /// the value afterwards.
        /// </summary>
        private TimeSpan pingSendInterval = TimeSpan.Zero;
        private TimeSpan pingExpirationTimeout = TimeSpan.Zero;

        /// <summary>
        /// Handles session-internal requests such as PingRequest ahead of the public
        /// MessageDispatcher.
        /// </summary>
        protected MessageDispatcher InternalMessageDispatcher { get; }

        protected IProtocolVersioningStrategy ProtocolVersioningStrategy { get; }

        protected TimeSpan PingSendInterval
        {
            get { return GetPingSendInterval(); }
        }

        protected TimeSpan PingExpirationTimeout
        {
            get { return GetPingExpirationTimeout(); }
        }

        protected ProtocolSession(
            ProtocolSessionSettings protocolSessionSettings,
            IConnection connection,
            IProtocolVersioningStrategy protocolVersioningStrategy,
            ILogger logger)
            : base(protocolSessionSettings, connection, logger)
        {
            InternalMessageDispatcher = new MessageDispatcher(logger);
            // Subscribed at construction, so a peer's ping is answered even when no public
            // MessageDispatcher has been set.
            InternalMessageDispatcher.SubscribeToRequest(MessageType.PingRequest, HandlePingRequest);

            ProtocolVersioningStrategy = protocolVersioningStrategy ?? throw new ArgumentNullException(nameof(protocolVersioningStrategy), "ProtocolVersioningStrategy argument is required!");
        }

        /// <summary>
        /// Only the ping timer is released here. Connection cleanup is left to
        /// ProtocolSessionBase.Dispose, which the finally block calls even when disposing the timer
        /// throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (IsDisposed)
            {
                base.Dispose(disposing);
                return;
            }

            try
            {
                IsDisposing = true;

                Logger?.Debug("Disposing(ProtocolSession)");

                pingTimer?.Dispose();
                pingTimer = null;
            }
            catch (Exception exception)
            {
                Logger?.Error($"An exception occurred while disposing component - {exception}");
            }
            finally
            {
                base.Dispose(disposing);

                Logger?.Debug("Disposed(ProtocolSession)");
            }
        }

        protected abstract void OnPingExpired();

        public event EventHandler<ConnectionStatusChangedEventArgs> OnConnectionStatusChanged;

        public event EventHandler<ProtocolSessionDisconnectedEventArgs> OnSessionDisconnected;

        /// <summary>
        /// Optional and settable at any time. When it is null, requests are answered with an error
        /// response and notifications are dropped.
        /// </summary>
        public IMessageDispatcher MessageDispatcher { get; set; }

        public void SendSuccessfulResponse(long requestID)
        {
            // The error overloads below wrap a failed Result instead. A null exception gives a
            // Result with a null message.
            SendResponse(requestID, GenericResponse.SuccessfullResponse);
        }

        public void SendErrorResponse(long requestID, Exception exception)
        {
            SendResponse(requestID, new GenericResponse(new Result(false, exception?.Message, exception)));
        }

        public void SendErrorResponse(long requestID, string message)
        {
            SendResponse(requestID, new GenericResponse(new Result(false, message)));
        }

        protected void InvokeOnSessionDisconnected(object sender, ProtocolSessionDisconnectReason reason)
        {
            OnSessionDisconnected?.Invoke(sender, new ProtocolSessionDisconnectedEventArgs(reason));
        }

        protected void InvokeOnConnectionStatusChanged(object sender, ProtocolSessionConnectionStatus oldStatus, ProtocolSessionConnectionStatus newStatus)
        {
            OnConnectionStatusChanged?.Invoke(sender, new ConnectionStatusChangedEventArgs(oldStatus, newStatus));
        }

        /// <summary>
        /// The timer is stopped before the base closes the connection and clears pending requests.
        /// </summary>
        public override void Disconnect()
        {
            Logger.Debug("Protocol session is disconnecting...");

            StopPingTimer();

            base.Disconnect();
        }

        /// <summary>
        /// The base Status setter calls this before storing the new value, so event handlers that
        /// read Status still see oldStatus.
        /// </summary>
        protected override void OnStatusChanged(ProtocolSessionConnectionStatus oldStatus, ProtocolSessionConnectionStatus newStatus)
        {
            Logger.Debug($"Protocol session status is transitioning from [{oldStatus}] to [{newStatus}]...");

            InvokeOnConnectionStatusChanged(this, oldStatus, newStatus);
        }

        protected override void OnConnected()
        {
            Logger.Debug("Protocol session is connected...");

            StartPingTimer();
        }

        protected override void OnDisconnected()
        {
            Logger.Debug("Protocol session is disconnected");

            StopPingTimer();
        }

        protected override void OnIOError()
        {
            Logger.Error("Protocol session has encountered an I/O error.");

            StopPingTimer();
        }

        /// <summary>
        /// Any incoming data counts as liveness and restarts the countdown. Example: with the 5 s
        /// default and data arriving every 3 s, no ping is ever sent.
        /// </summary>
        protected override void OnReceiveData()
        {
            RestartPingTimer();
        }

        /// <summary>
        /// The base calls this for every packet that is not a response.
        /// </summary>
        protected override void OnProcessPacket(PacketPayload payload)
        {
            if (payload == null)
            {
                return;
            }

            if (payload.PacketType == PacketType.Request)
            {
                // An unknown or undecoded request still gets an error response carrying its
                // RequestID, so it is never silently dropped.
                if (payload.MessageType == MessageType.Unknown || payload.Message == null)
                {
                    Logger.Debug("Unknown request received.");

                    SendErrorResponse(payload.RequestID, "Unknown request");
                    return;
                }

                // The internal dispatcher is asked first, so its PingRequest handler takes
                // precedence over any public handler for the same type.
                if (InternalMessageDispatcher.CanProcessPacket(payload))
                {
                    InternalMessageDispatcher.ProcessPacket(payload);
                    return;
                }

                // The request is answered with an error only when no public handler accepts it;
                // otherwise control falls through to the final call.
                if (MessageDispatcher == null || !MessageDispatcher.CanProcessPacket(payload))
                {
                    Logger.Debug($"Request {payload.MessageType} doesn't have handler.");

                    SendErrorResponse(payload.RequestID, "Request doesn't have handler");
                    return;
                }
            }

            // Reached by requests that have a public handler and by every notification.
            // Notifications are not pre-checked, so the public dispatcher decides what happens
            // when none of its handlers matches.
            MessageDispatcher?.ProcessPacket(payload);
        }

        /// <summary>
        /// Resolves lazily. The first call reads PingSendInternal from settings and substitutes the
        /// 5 s default when that is zero or negative. The result is cached, so later calls never
        /// read the settings again.
        /// </summary>
        private TimeSpan GetPingSendInterval()
        {
            if (pingSendInterval > TimeSpan.Zero)
            {
                return pingSendInterval;
            }

            pingSendInterval = ProtocolSessionSettings.PingSendInternal;

            if (pingSendInterval <= TimeSpan.Zero)
            {
                pingSendInterval = DefaultPingSendInterval;
            }

            return pingSendInterval;
        }

        /// <summary>
        /// Same lazy rule for the expiration timeout, defaulting to 10 s.
        /// </summary>
        private TimeSpan GetPingExpirationTimeout()
        {
            if (pingExpirationTimeout > TimeSpan.Zero)
            {
                return pingExpirationTimeout;
            }

            pingExpirationTimeout = ProtocolSessionSettings.PingExpirationTimeout;

            if (pingExpirationTimeout <= TimeSpan.Zero)
            {
                pingExpirationTimeout = DefaultPingExpirationTimeout;
            }

            return pingExpirationTimeout;
        }

        /// <summary>
        /// Creates the timer only when none exists and starts it only if it is not running. The
        /// interval is read once, at creation. StopPingTimer disposes the timer, so each new
        /// connection builds a fresh one.
        /// </summary>
        private void StartPingTimer()
        {
            if (pingTimer == null)
            {
                pingTimer = new Timer
                {
                    Interval = PingSendInterval.TotalMilliseconds,
                    AutoReset = true, 
                };

                // Send failures are logged here, so an exception does not escape the timer
                // callback.
                pingTimer.Elapsed += (_, __) =>
                {
                    try
                    {
                        SendPingMessage();
                    }
                    catch (Exception exception)
                    {
                        Logger.Error($"Failed to send ping message - {exception}");
                    }
                };
            }

            if (!pingTimer.Enabled)
            {
                Logger.Debug("Ping timer started.");

                pingTimer.Start();
            }
        }

        /// <summary>
        /// Stops and disposes the timer, then clears the field so StartPingTimer creates a new one
        /// next time. With no timer it does nothing.
        /// </summary>
        private void StopPingTimer()
        {
            if (pingTimer != null)
            {
                Logger.Debug("Ping timer stopped.");

                pingTimer.Stop();
                pingTimer.Dispose();
                pingTimer = null;
            }
        }

        /// <summary>
        /// Stop followed by Start resets the countdown to a full interval. A stopped or missing
        /// timer is left alone, so data arriving while disconnected does not start pinging.
        /// </summary>
        private void RestartPingTimer()
        {
            if (pingTimer != null && pingTimer.Enabled)
            {
                pingTimer.Stop();

                pingTimer.Start();
            }
        }

        private void SendPingMessage()
        {
            // While a debugger is attached no ping is sent, so pauses at breakpoints cannot lead
            // to OnPingExpired.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                Logger.Debug("Debugger is attached. Skip sending PING message");
                return;
            }

            // A reply needs no action, so only an expire handler is supplied. If no reply arrives
            // within PingExpirationTimeout, the handler logs and calls OnPingExpired.
            SendRequest(new PingRequest(), null, (id, _) =>
            {
                Logger.Error($"PING request ({id}) is expired.");
                OnPingExpired();
            }, PingExpirationTimeout);
        }

        /// <summary>
        /// Answers the peer's ping with a generic success response carrying the same request id.
        /// </summary>
        private void HandlePingRequest(ProtocolRequest request)
        {
            Logger.Debug("Ping request received.");

            SendSuccessfulResponse(request.RequestId);
        }
    }
}
