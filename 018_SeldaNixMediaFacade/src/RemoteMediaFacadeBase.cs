using System;
using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Events;
using SeldaNix.MediaClient.Protocol.Exceptions;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Session;

namespace SeldaNix.MediaFacade
{
    /// <summary>
    ///     RemoteMediaFacadeBase class
    /// </summary>
    public abstract class RemoteMediaFacadeBase : DisposableObject
    {
        /// <summary>
        ///     Data members
        /// </summary>
        private IProtocolSessionClient mediaProtocolSessionClient;
        private ILoggingSessionClient loggingProtocolSessionClient;

        /// <summary>
        ///     Constructor(s) & Destructor
        /// </summary>
        protected RemoteMediaFacadeBase()
            : this(null, null, null)
        {
        }

        /// <summary>
        /// Passing null session clients defers creation to the factory methods, which the lazy
        /// properties call on first access.
        /// </summary>
        protected RemoteMediaFacadeBase(ILogger logger)
            : this(null, null, logger)
        {
        }

        /// <summary>
        /// Either session client may be null; when given, its disconnect event is wired here rather
        /// than on first property access.
        /// </summary>
        protected RemoteMediaFacadeBase(IProtocolSessionClient mediaProtocolSessionClient,
            ILoggingSessionClient loggingProtocolSessionClient,
            ILogger logger)
        {
            // Set the data members
            this.mediaProtocolSessionClient = mediaProtocolSessionClient;
            this.loggingProtocolSessionClient = loggingProtocolSessionClient;

            // Subscribe to protocol session events 
            if (this.mediaProtocolSessionClient != null)
            {
                // This runs before Logger is assigned, so subscription code must not log.
                SubscribeToMediaProtocolSessionEvents();
            }

            if (this.loggingProtocolSessionClient != null)
            {
                SubscribeToLoggingProtocolSessionEvents();
            }

            // Create a no-op logger if needed
            Logger = logger ?? new DisabledLogger();
        }

        /// <summary>
        ///     Methods
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // A second Dispose call returns here, so sessions are closed at most once.
            if (IsDisposed)
            {
                return;
            }

            try
            {
                // IsDisposing is set before teardown so the flag is already true while sessions
                // shut down.
                IsDisposing = true;

                Logger?.Trace("Disposing(RemoteMediaFacadeBase)");

                // Dispose managed objects if needed
                if (disposing)
                {
                    // Disconnect from the remoting hosts
                    DisconnectRemotingHost();

                    // Unsubscribe from media session events
                    UnsubscribeFromMediaProtocolSessionEvents();

                    // Close media session client
                    mediaProtocolSessionClient?.Close();
                    // Nulling the field means a later property access would create a fresh client
                    // through the factory method.
                    mediaProtocolSessionClient = null;

                    // Unsubscribe from logging session events
                    UnsubscribeFromLoggingProtocolSessionEvents();

                    // Close logging session client
                    loggingProtocolSessionClient?.Close();
                    loggingProtocolSessionClient = null;
                }
            }
            catch (Exception e)
            {
                // Teardown failures are logged and swallowed so base disposal in the finally block
                // still runs.
                Logger?.Error($"An exception occurred while disposing component - {e}");
            }
            finally
            {
                // Base disposal runs even when teardown throws; the trace after it still uses
                // Logger, which is never null.
                base.Dispose(disposing);
                Logger?.Trace("Disposed(RemoteMediaFacadeBase)");
            }
        }

        // Factory methods
        protected abstract IProtocolSessionClient CreateMediaProtocolSessionClient();
        /// <summary>
        /// Returning null from either factory makes the matching property throw
        /// ProtocolSessionException.
        /// </summary>
        protected abstract ILoggingSessionClient CreateLoggingProtocolSessionClient();

        // Event notification methods
        protected abstract void OnMediaProtocolSessionDisconnected(
            ProtocolSessionDisconnectedEventArgs e);

        protected abstract void OnLoggingProtocolSessionDisconnected(
            ProtocolSessionDisconnectedEventArgs e);

        // Trasformation methods
        protected abstract string AdaptPathToFacade(string absolutePath);

        // This method checks whether media protocol session client available. If it is not available it
        // will throw an exception to indicate the unavailability.
        protected void AssertMediaProtocolSessionClient(bool checkConnectionStatus = true)
        {
            // Reading the property may create the client through the factory, so this can throw
            // ProtocolSessionException before the null check.
            AssertProtocolSessionClient(MediaProtocolSessionClient, checkConnectionStatus, "media");
        }

        // This method checks whether logging protocol session client available. If it is not available it
        // will throw an exception to indicate the unavailability.
        protected void AssertLoggingProtocolSessionClient(bool checkConnectionStatus = true)
        {
            AssertProtocolSessionClient(LoggingProtocolSessionClient, checkConnectionStatus, "logging");
        }

        // This method checks whether media protocol session client is available or in a proper state
        protected bool CheckMediaProtocolSessionClient(bool checkConnectionStatus = true)
        {
            // Returns true when the client is unusable, i.e. null, closed, or not connected when
            // that is checked.
            return CheckProtocolSessionClient(MediaProtocolSessionClient, checkConnectionStatus);
        }

        // This method checks whether logging protocol session client is available or in a proper state
        protected bool CheckLoggingProtocolSessionClient(bool checkConnectionStatus = true)
        {
            return CheckProtocolSessionClient(LoggingProtocolSessionClient, checkConnectionStatus);
        }

        /// <summary>
        /// Only the media connect is awaited; a failure there skips the logging connect.
        /// </summary>
        protected async Task ConnectRemotingHostAsync()
        {
            AssertDisposed();

            await ConnectProtocolSessionClientAsync(MediaProtocolSessionClient, "media").ConfigureAwait(false);

            //
            // Note!
            // JS-46653
            // Connect logging protocol session client - this doesn't need to be synchronous, because not 
            // all consumers will need to utilize the logging facility. Starting it in the background ensures 
            // that the connection continues in the background and the consumer can use the media facility 
            // right away. This also prevents the whole connection from blocking or failing in the case the 
            // logging facility cannot be enabled. An exception can still return during the call to the 
            // connect routine for the media client, but the logging client will fail gracefully.
            ConnectLoggingProtocolSessionClient();
        }

        protected void DisconnectRemotingHost()
        {
            // Callers are expected to check disposal, but Dispose calls this before base disposal,
            // so IsDisposed is still false at that point.
            if (IsDisposed)
            {
                return;
            }

            // Every step below is attempted independently; a failure in one never prevents the
            // next.
            Logger.Info("Disconnecting from remoting hosts...");

            try
            {
                // The branch runs when Check returns true, meaning the client is null, closed or
                // not connected; reaching a null client through the property first invokes the
                // factory.
                if (!CheckMediaProtocolSessionClient())
                {
                    MediaProtocolSessionClient.Shutdown();
                }
            }
            catch (Exception)
            {
                // Ignore
            }

            try
            {
                if (!CheckLoggingProtocolSessionClient())
                {
                    LoggingProtocolSessionClient.Shutdown();
                }
            }
            catch (Exception)
            {
                // Ignore
            }

            // All shutdowns run before any disconnect, so both hosts are asked to shut down while
            // still reachable.
            try
            {
                if (!CheckMediaProtocolSessionClient())
                {
                    MediaProtocolSessionClient.Disconnect();
                }
            }
            catch (Exception)
            {
                // Ignore
            }

            try
            {
                if (!CheckLoggingProtocolSessionClient())
                {
                    LoggingProtocolSessionClient.Disconnect();
                }
            }
            catch (Exception)
            {
                // Ignore
            }
        }

        /// <summary>
        /// Returns the raw response without checking Success, unlike SendRequestMessageAsync.
        /// </summary>
        protected async Task<IResponse> SendRequest2Async(IMessage request)
        {
            AssertMediaProtocolSessionClient();

            return await MediaProtocolSessionClient.SendRequestAsync(request).ConfigureAwait(false);
        }

        /// <summary>
        /// Fire-and-forget; any reply must be handled by session-level handling, since no callback
        /// is passed.
        /// </summary>
        protected void SendRequest(IMessage request)
        {
            AssertMediaProtocolSessionClient();

            // Currently per-request callbacks are not supported. All request should be fully handled by this
            // object. Hence, we pass null for the below callback argument!
            MediaProtocolSessionClient.SendRequest(request, null);
        }

        protected void SendNotification(IMessage notification)
        {
            AssertMediaProtocolSessionClient();

            MediaProtocolSessionClient.SendNotification(notification);
        }

        protected async Task SendRequestMessageAsync(IMessage request)
        {
            AssertDisposed();
            AssertMediaProtocolSessionClient();

            Logger.Info($"Sending {request} to the remoting host...");

            var result = await MediaProtocolSessionClient.SendRequestAsync(request).ConfigureAwait(false);

            // A failed response becomes RemoteRequestException carrying the host's message.
            if (!result.Success)
            {
                throw new RemoteRequestException(
                    $"{request} has failed on the remoting host. {result.Message}");
            }

            Logger.Info($"Sending {request} is complete");
        }

        protected async Task<TResponse> SendRequestMessageAsync<TResponse>(IMessage request)
        {
            AssertDisposed();
            AssertMediaProtocolSessionClient();

            Logger.Info($"Sending {request} to the remoting host...");

            var response = await MediaProtocolSessionClient.SendRequestAsync(request).ConfigureAwait(false);

            if (!response.Success)
            {
                throw new RemoteRequestException(
                    $"{request} has failed on the remoting host. {response.Message}");
            }

            // The cast is checked after Success, so a successful reply of the wrong type still
            // throws.
            if (response is TResponse specializedResponse)
            {
                Logger.Info($"Sending {request} is complete");
                return specializedResponse;
            }

            throw new RemoteRequestException(
                $"Failed to process {request} - response is not {typeof(TResponse).Name}.");
        }

        protected ILogger Logger { get; }

        /// <summary>
        /// Created lazily on first access; the getter is not synchronized, so concurrent first
        /// access may call the factory more than once.
        /// </summary>
        protected IProtocolSessionClient MediaProtocolSessionClient
        {
            get
            {
                if (mediaProtocolSessionClient == null)
                {
                    mediaProtocolSessionClient = CreateMediaProtocolSessionClient();
                    if (mediaProtocolSessionClient == null)
                    {
                        throw new ProtocolSessionException("Media protocol session client is not available!");
                    }

                    SubscribeToMediaProtocolSessionEvents();
                }

                return mediaProtocolSessionClient;
            }
        }

        protected ILoggingSessionClient LoggingProtocolSessionClient
        {
            get
            {
                if (loggingProtocolSessionClient == null)
                {
                    loggingProtocolSessionClient = CreateLoggingProtocolSessionClient();
                    if (loggingProtocolSessionClient == null)
                    {
                        throw new ProtocolSessionException("Logging protocol session client is not available!");
                    }

                    SubscribeToLoggingProtocolSessionEvents();
                }

                return loggingProtocolSessionClient;
            }
        }

        /// <summary> Subscribes to the protocol session client events. </summary>
        private void SubscribeToMediaProtocolSessionEvents()
        {
            // Unsubscribe is subscribe is done multiple times 
            UnsubscribeFromMediaProtocolSessionEvents();

            // Subscribe to events
            mediaProtocolSessionClient.OnSessionDisconnected += OnMediaProtocolSessionDisconnected;
        }

        /// <summary> Unsubscribes from the protocol session client events. </summary>
        private void UnsubscribeFromMediaProtocolSessionEvents()
        {
            // Also guards the call made from the subscribe method, which removes any earlier
            // handler so repeated subscription leaves exactly one.
            if (mediaProtocolSessionClient == null)
            {
                return;
            }

            // Unsubscribe from events
            mediaProtocolSessionClient.OnSessionDisconnected -= OnMediaProtocolSessionDisconnected;
        }

        private void OnMediaProtocolSessionDisconnected(object sender, ProtocolSessionDisconnectedEventArgs e)
        {
            OnMediaProtocolSessionDisconnected(e);
        }

        /// <summary> Subscribes to the logging protocol session client events. </summary>
        private void SubscribeToLoggingProtocolSessionEvents()
        {
            // Unsubscribe is subscribe is done multiple times 
            UnsubscribeFromLoggingProtocolSessionEvents();

            // Subscribe to events
            loggingProtocolSessionClient.OnSessionDisconnected += OnLoggingProtocolSessionDisconnected;
        }

        /// <summary> Unsubscribes from the logging session client events. </summary>
        private void UnsubscribeFromLoggingProtocolSessionEvents()
        {
            if (loggingProtocolSessionClient == null)
            {
                return;
            }

            // Unsubscribe from events
            loggingProtocolSessionClient.OnSessionDisconnected -= OnLoggingProtocolSessionDisconnected;
        }

        private void OnLoggingProtocolSessionDisconnected(object sender, ProtocolSessionDisconnectedEventArgs e)
        {
            OnLoggingProtocolSessionDisconnected(e);
        }

        // This method checks whether the specified media protocol session client available. If it is not available it
        // will throw an exception to indicate the unavailability.
        private static void AssertProtocolSessionClient(IProtocolSessionClient protocolSessionClient,
                                                        bool checkConnectionStatus,
                                                        string protocolSessionMoniker)
        {
            if (protocolSessionClient == null)
            {
                throw new InvalidOperationException($"The {protocolSessionMoniker} protocol session client is not available!");
            }

            // Closed is checked before status, so a closed client reports "closed" regardless of
            // connection state.
            if (protocolSessionClient.IsClosed)
            {
                throw new InvalidOperationException($"The {protocolSessionMoniker} protocol session client is closed!");
            }

            if (checkConnectionStatus && protocolSessionClient.Status != ProtocolSessionConnectionStatus.Connected)
            {
                throw new InvalidOperationException($"The {protocolSessionMoniker} protocol session client is not connected!");
            }
        }

        private static bool CheckProtocolSessionClient(IProtocolSessionClient protocolSessionClient,
            bool checkConnectionStatus = true)
        {
            if (protocolSessionClient == null)
            {
                return true;
            }

            if (protocolSessionClient.IsClosed)
            {
                return true;
            }

            if (checkConnectionStatus && protocolSessionClient.Status != ProtocolSessionConnectionStatus.Connected)
            {
                return true;
            }

            return false;
        }

        // This method connects the specified protocol session client and performs post-connection startup initialization 
        private static async Task ConnectProtocolSessionClientAsync(
            IProtocolSessionClient protocolSessionClient,
            string protocolSessionMoniker)
        {
            // Assert the media protocol session client
            AssertProtocolSessionClient(protocolSessionClient, false, protocolSessionMoniker);

            // Connect the media protocol session
            var result = await protocolSessionClient.ConnectAsync().ConfigureAwait(false);
            // Startup is attempted only after a successful connect; each failure wraps the
            // session's own exception.
            if (!result.Success)
            {
                throw new ProtocolSessionConnectException(
                    $"Failed to connect {protocolSessionMoniker} protocol session client",
                    result.Exception);
            }

            // Initialize startup
            result = await protocolSessionClient.StartupAsync().ConfigureAwait(false);
            if (!result.Success)
            {
                throw new ProtocolSessionStartupException(
                    $"Failed to startup the server for the {protocolSessionMoniker} protocol session client",
                    result.Exception);
            }
        }
        
        // This method connects the logging protocol session client
        private void ConnectLoggingProtocolSessionClient()
        {
            // The task will run in the background and log exceptions that occur during connection.
            Task.Run(async () =>
            {
                // Exceptions are caught inside the task because nothing awaits it; unhandled ones
                // would be lost.
                try
                {
                    await ConnectProtocolSessionClientAsync(LoggingProtocolSessionClient, "logging").ConfigureAwait(false);
                }
                catch (ProtocolSessionConnectException e) when (e.InnerException is System.Net.Sockets.SocketException)
                {
                    // Socket-level failures get a descriptive prefix; other connect exceptions are
                    // logged as they stand.
                    Logger.Error($"Failed to connect logging protocol session client - {e}");
                }
                catch (ProtocolSessionConnectException e)
                {
                    Logger.Error($"{e}");
                }
                catch (Exception e)
                {
                    Logger.Error($"Failed to connect logging protocol session client - {e}");
                }
            });
        }
    }
}
