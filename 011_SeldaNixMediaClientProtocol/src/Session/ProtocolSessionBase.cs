/*
 * Runs a request/response protocol session over an IConnection. It subscribes to the connection's
 * events and tracks a connection status. On each receive it appends the bytes to a PacketReader
 * and reads payloads until Read returns false. Responses are matched by RequestID against a
 * PendingRequestCollection, which is given each request's handlers and timeout. Requests and
 * notifications go to the subclass through OnProcessPacket. Outgoing messages are written with
 * PacketWriter and carry a new unique id for requests, the original id for responses and 0 for
 * notifications. Connect and Disconnect both clear the receive buffer and the pending requests.
 */
using System;
using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Exceptions;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Transport;
using ErrorEventArgs = SeldaNix.MediaClient.Protocol.Transport.ErrorEventArgs;

namespace SeldaNix.MediaClient.Protocol.Session
{
    public abstract class ProtocolSessionBase : Disposable, IProtocolSessionBase
    {
        /// <summary>
        /// Applies to requests sent without an explicit timeout when the settings give no positive
        /// RequestExpirationTimeout.
        /// </summary>
        public static readonly TimeSpan DefaultExpirationTimeout = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Holds received bytes between OnReceive calls. It is cleared on connect and disconnect,
        /// so leftover bytes from one connection are not read as part of the next.
        /// </summary>
        private readonly PacketReader incomingBuffer = new PacketReader();
        /// <summary>
        /// Requests awaiting a reply, keyed by RequestID. Stopped and cleared on connect and
        /// disconnect.
        /// </summary>
        private readonly PendingRequestCollection pendingRequests = new PendingRequestCollection();

        /// <summary>
        /// Volatile, so reads of Status from other threads see the latest value without a lock.
        /// </summary>
        private volatile ProtocolSessionConnectionStatus status = ProtocolSessionConnectionStatus.Disconnected;
        private IConnection connection;
        /// <summary>
        /// Stored by Connect and invoked from the connection's connected and connect-error events.
        /// </summary>
        private ConnectHandler connectHandler;
        private ConnectErrorHandler connectErrorHandler;

        private TimeSpan requestExpirationTimeout = TimeSpan.Zero;

        /// <summary>
        /// A null connection throws, while null settings default to a new ProtocolSessionSettings.
        /// </summary>
        protected ProtocolSessionBase(ProtocolSessionSettings protocolSessionSettings, IConnection connection, ILogger logger)
        {
            this.connection = connection ?? throw new ArgumentNullException(nameof(connection), "Connection argument is required!");
            ProtocolSessionSettings = protocolSessionSettings ?? new ProtocolSessionSettings();

            SubscribeToConnectionEvents();

            Logger = logger ?? new DisabledLogger();
        }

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

                Logger?.Trace("Disposing(ProtocolSessionBase)");

                // Event handlers are detached before the disconnect, so events raised by that
                // disconnect no longer reach this session. The connection reference is then
                // dropped.
                if (disposing)
                {
                    UnsubscribeFromConnectionEvents();

                    connection?.Disconnect();
                    connection = null;
                }
            }
            catch (Exception exception)
            {
                Logger?.Error($"An exception occurred while disposing component - {exception}");
            }
            finally
            {
                base.Dispose(disposing);

                Logger?.Trace("Disposed(ProtocolSessionBase)");
            }
        }

        protected abstract void OnStatusChanged(ProtocolSessionConnectionStatus oldStatus, ProtocolSessionConnectionStatus newStatus);

        protected abstract void OnConnected();

        protected abstract void OnDisconnected();

        protected abstract void OnPause();

        protected abstract void OnResume();

        protected abstract void OnConnectError();

        protected abstract void OnIOError();

        protected abstract void OnReceiveData();

        protected abstract void OnProcessPacket(PacketPayload payload);

        protected ProtocolSessionSettings ProtocolSessionSettings { get; }

        protected ILogger Logger { get; }

        protected TimeSpan RequestExpirationTimeout
        {
            get { return GetRequestExpirationTimeout(); }
        }

        /// <summary>
        /// True from the start of Dispose onwards, not only after it finishes.
        /// </summary>
        public bool IsClosed
        {
            get { return IsDisposed || IsDisposing; }
        }

        public ProtocolSessionConnectionStatus Status
        {
            get
            {
                return status;
            }
            // Setting the current value does nothing. Otherwise OnStatusChanged runs before the
            // new value is stored, so overrides still read the old value from Status.
            private set
            {
                if (value != status)
                {
                    OnStatusChanged(status, value);
                    status = value;
                }
            }
        }

        /// <summary>
        /// Dispose clears the connection reference, so Connect cannot be used after Close.
        /// </summary>
        public virtual void Close()
        {
            Dispose();
        }

        public virtual Task<IResult> ConnectAsync()
        {
            // Continuations run off the connection's thread, so a caller that goes on to wait for a
            // reply (StartupAsync) does not block the thread that would read it.
            TaskCompletionSource<IResult> completionSource = new TaskCompletionSource<IResult>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Both outcomes complete the task with a result instead of faulting it. Success gives
            // Result.SuccessfulResult, and a connect error gives a failed Result with the
            // exception's message.
            ConnectHandler onConnect = _ => completionSource.SetResult(Result.SuccessfulResult);
            ConnectErrorHandler onError = (_, exception) => completionSource.SetResult(new Result(false, exception?.Message, exception));

            Connect(onConnect, onError);

            return completionSource.Task;
        }

        /// <summary>
        /// The buffer and pending requests are cleared first, so nothing from an earlier connection
        /// is matched against the new one. The handlers are stored before connection.Connect, so
        /// they are in place even if the connection raises its event before Connect returns.
        /// </summary>
        public virtual void Connect(ConnectHandler onConnect, ConnectErrorHandler onConnectError)
        {
            Logger.Trace("Connecting...");

            incomingBuffer.Clear();
            pendingRequests.StopAndClear();

            Status = ProtocolSessionConnectionStatus.Connecting;

            connectHandler = onConnect;
            connectErrorHandler = onConnectError;

            connection.Connect();
        }

        /// <summary>
        /// Only Disconnecting is set here. Disconnected comes later, from the connection's
        /// disconnected event.
        /// </summary>
        public virtual void Disconnect()
        {
            Logger.Debug("Protocol session connection is disconnecting...");
            Status = ProtocolSessionConnectionStatus.Disconnecting;

            connection.Disconnect();
            incomingBuffer.Clear();

            pendingRequests.StopAndClear();
        }

        /// <summary>
        /// Uses RequestExpirationTimeout, resolved from settings or the 30 s default.
        /// </summary>
        public Task<IResponse> SendRequestAsync(IMessage request)
        {
            return SendRequestAsync(request, RequestExpirationTimeout);
        }

        /// <summary>
        /// Adapts the callback form to a Task. A non-null response completes it, while a null
        /// response or expiry after timeout faults it with ProtocolSessionException.
        /// </summary>
        public Task<IResponse> SendRequestAsync(IMessage request, TimeSpan timeout)
        {
            var completionSource = new TaskCompletionSource<IResponse>();
            SendRequest(
                request,
                (_, response) =>
                {
                    if (response != null)
                    {
                        completionSource.SetResult(response);
                    }
                    else
                    {
                        completionSource.SetException(new ProtocolSessionException("Response is null."));
                    }
                },
                (requestId, __) => completionSource.SetException(new ProtocolSessionException($"Request {requestId} is expired.")),
                timeout);

            return completionSource.Task;
        }

        /// <summary>
        /// Uses RequestExpirationTimeout and no expire handler.
        /// </summary>
        public void SendRequest(IMessage request, ResponseHandler responseHandler)
        {
            SendRequest(request, responseHandler, null, RequestExpirationTimeout);
        }

        public void SendRequest(IMessage request, ResponseHandler responseHandler, ExpireHandler expireHandler, TimeSpan timeout)
        {
            // The request is registered as pending before the packet is sent, so a reply arriving
            // on the receive thread before Send returns still finds its match.
            long requestID = PacketPayload.GetUniqueRequestID();

            pendingRequests.AddRequest(requestID, request, responseHandler, expireHandler, timeout);

            SendPacket(PacketType.Request, requestID, request);
        }

        /// <summary>
        /// Reuses the caller's requestID so the peer can match the response to its pending request.
        /// </summary>
        public void SendResponse(long requestID, IMessage response)
        {
            SendPacket(PacketType.Response, requestID, response);
        }

        /// <summary>
        /// Notifications expect no reply and are sent with RequestID 0.
        /// </summary>
        public void SendNotification(IMessage notification)
        {
            SendPacket(PacketType.Notify, 0, notification);
        }

        private void SubscribeToConnectionEvents()
        {
            if (connection == null)
            {
                throw new InvalidOperationException("Failed to subscribe to connection events - Connection is not available!");
            }

            // Detaching first keeps handlers from being attached twice if this runs more than
            // once.
            UnsubscribeFromConnectionEvents();

            connection.OnConnected += OnConnected;
            connection.OnDisconnected += OnDisconnected;
            connection.OnReceive += OnReceive;
            connection.OnConnectError += OnConnectError;
            connection.OnIOError += OnIOError;
            connection.OnResume += OnResume;
            connection.OnPause += OnPause;
        }

        private void UnsubscribeFromConnectionEvents()
        {
            if (connection == null)
            {
                return;
            }

            connection.OnConnected -= OnConnected;
            connection.OnDisconnected -= OnDisconnected;
            connection.OnReceive -= OnReceive;
            connection.OnConnectError -= OnConnectError;
            connection.OnIOError -= OnIOError;
            connection.OnResume -= OnResume;
            connection.OnPause -= OnPause;
        }

        /// <summary>
        /// Order matters here. Status becomes Connected, which raises OnStatusChanged; then the
        /// subclass's OnConnected runs; only then does the Connect caller's handler run.
        /// ConnectAsync therefore completes after the subclass hook.
        /// </summary>
        private void OnConnected(object sender, EventArgs args)
        {
            Status = ProtocolSessionConnectionStatus.Connected;

            OnConnected();

            connectHandler?.Invoke(this);
        }

        private void OnDisconnected(object sender, EventArgs args)
        {
            Status = ProtocolSessionConnectionStatus.Disconnected;

            OnDisconnected();
        }

        private void OnPause(object sender, EventArgs args)
        {
            OnPause();
        }

        private void OnResume(object sender, EventArgs args)
        {
            OnResume();
        }

        private void OnReceive(object sender, ReceiveEventArgs args)
        {
            // OnReceiveData has its own try block, so a failure there still lets the received
            // bytes be parsed.
            try
            {
                OnReceiveData();
            }
            catch (Exception exception)
            {
                Logger.Error($"Failed to handle receive data - {exception}");
            }

            try
            {
                incomingBuffer.Append(args.GetData());

                // Read is called until it returns false, so one OnReceive call can process zero,
                // one or several packets.
                while (incomingBuffer.Read(out PacketPayload payload))
                {
                    if (payload == null)
                    {
                        Logger.Warn("Packet payload is null");
                        continue;
                    }

                    Logger.Debug($"Receive packet:\n{payload}");

                    if (payload.PacketType == PacketType.Response)
                    {
                        // Responses never reach OnProcessPacket. They are matched against pending
                        // requests by RequestID, and a message that is not an IResponse is passed
                        // as null. When ProcessResponse returns false, the response is logged as
                        // unexpected and dropped.
                        if (!pendingRequests.ProcessResponse(payload.RequestID, payload.Message as IResponse))
                        {
                            Logger.Error($"Unexpected RequestID: {payload.RequestID}, incoming message ignored");
                        }
                    }
                    else
                    {
                        OnProcessPacket(payload);
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Error($"Failed to handle receive packet - {exception}");
            }
        }

        private void OnConnectError(object sender, ErrorEventArgs args)
        {
            // A failed connect sets status back to Disconnected and passes the inner exception to
            // the handler stored by Connect.
            Status = ProtocolSessionConnectionStatus.Disconnected;

            connectErrorHandler?.Invoke(this, args.InnerException);
        }

        private void OnIOError(object sender, ErrorEventArgs args)
        {
            OnIOError();
        }

        /// <summary>
        /// Resolves lazily and caches the result. Example: a settings value of 0 gives 30 s, which
        /// later calls return without reading the settings again.
        /// </summary>
        private TimeSpan GetRequestExpirationTimeout()
        {
            if (requestExpirationTimeout > TimeSpan.Zero)
            {
                return requestExpirationTimeout;
            }

            requestExpirationTimeout = ProtocolSessionSettings.RequestExpirationTimeout;

            if (requestExpirationTimeout <= TimeSpan.Zero)
            {
                requestExpirationTimeout = DefaultExpirationTimeout;
            }

            return requestExpirationTimeout;
        }

        /// <summary>
        /// Send packet
        /// </summary>
        /// <exception cref="ArgumentNullException"> If message is null</exception>
        private void SendPacket(PacketType type, long requestID, IMessage message)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            // Every outgoing message travels as a PacketPayload with its type and RequestID.
            // PacketWriter.Write turns it into the bytes handed to connection.Send.
            var packet = new PacketPayload
            {
                PacketType = type,
                RequestID = requestID,
                Message = message
            };

            Logger.Debug($"Send packet:\n{packet}");

            connection.Send(PacketWriter.Write(packet));
        }
    }
}
