using System;
using System.Threading;
using System.Windows.Threading;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Protocol.Utils;

namespace SeldaNix.MediaClient.Protocol.Transport
{
    /// <summary>
    /// Implements IConnection and provides a base class for various Connection implementations.
    /// </summary>
    public abstract class ConnectionBase : IConnection
    {
        private CallDispatcher dispatcher;
        private volatile bool shutdown;
        private Thread receiveThread;
        private readonly object flushLock = new object();
        private volatile bool isConnected;
        private volatile int dispatcherThreadId;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionBase" /> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        protected ConnectionBase(ILogger logger)
        {
            this.Logger = logger ?? new DisabledLogger();
        }

        ~ConnectionBase()
        {
            this.dispatcher?.Dispose();
            this.dispatcher = null;
        }

        /// <summary>
        /// Connect Logic.
        /// </summary>
        protected abstract void ConnectSync();

        /// <summary>
        /// Disconnect Logic.
        /// </summary>
        protected abstract void DisconnectSync();

        /// <summary>
        /// Send Logic.
        /// </summary>
        /// <param name="data">The data.</param>
        protected abstract void SendSync(byte[] data);

        /// <summary>
        /// Receive Logic.
        /// </summary>
        /// <returns></returns>
        protected abstract byte[] ReceiveSync();

        /// <summary>
        /// Gets the logger.
        /// </summary>
        protected ILogger Logger { get; }

        /// <summary>
        /// Occurs when connection connected.
        /// </summary>
        public event EventHandler<EventArgs> OnConnected;

        /// <summary>
        /// Occurs when connection disconnected.
        /// </summary>
        public event EventHandler<EventArgs> OnDisconnected;

        /// <summary>
        /// Occurs when connection paused.
        /// </summary>
        public event EventHandler<EventArgs> OnPause;

        /// <summary>
        /// Occurs when connection resumed.
        /// </summary>
        public event EventHandler<EventArgs> OnResume;

        /// <summary>
        /// Occurs when data is received on the connection.
        /// </summary>
        public event EventHandler<ReceiveEventArgs> OnReceive;

        /// <summary>
        /// Occurs when connect has failed.
        /// </summary>
        public event EventHandler<ErrorEventArgs> OnConnectError;

        /// <summary>
        /// Occurs when the connection has a fatal error that requires disconnect.
        /// </summary>
        public event EventHandler<ErrorEventArgs> OnIOError;

        /// <summary>
        /// Invokes the OnConnected event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        protected void InvokeOnConnected(object sender)
        {
            OnConnected?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Invokes the OnDisconnected event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        protected void InvokeOnDisconnected(object sender)
        {
            OnDisconnected?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Invokes the OnPause event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        protected void InvokeOnPause(object sender)
        {
            OnPause?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Invokes the OnResume event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        protected void InvokeOnResume(object sender)
        {
            OnResume?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Invokes the OnReceive event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="data">The data.</param>
        protected void InvokeOnReceive(object sender, byte[] data)
        {
            OnReceive?.Invoke(sender, new ReceiveEventArgs(data));
        }

        /// <summary>
        /// Invokes the OnConnectError event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The Exception.</param>
        protected void InvokeOnConnectError(object sender, Exception e)
        {
            OnConnectError?.Invoke(sender, new ErrorEventArgs { InnerException = e });
        }

        /// <summary>
        /// Invokes the OnIOError event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The Exception.</param>
        protected void InvokeOnIOError(object sender, Exception e)
        {
            OnIOError?.Invoke(sender, new ErrorEventArgs { InnerException = e });
        }

        //============================================================================================
        // IConnection
        //============================================================================================

        /// <summary>
        /// Connects this instance.
        /// </summary>
        public void Connect()
        {
            this.Logger.Debug("Connecting");

            // A new dispatcher thread is created on every Connect. All connect and send work is
            // serialized on it, so sends queued after Connect run only after ConnectSync has
            // finished.
            this.dispatcher = new CallDispatcher("Con", this.Logger);

            this.shutdown = false;

            this.dispatcher.AsyncInvoke(() =>
            {
                try
                {
                    this.dispatcherThreadId = Thread.CurrentThread.ManagedThreadId;
                    this.ConnectSync();
                    // The connected flag is set before the receive thread starts, so Disconnect
                    // will flush once data may be flowing.
                    this.isConnected = true;

                    // Receiving happens on its own thread, because ReceiveSync blocks and would
                    // otherwise stall sends queued on the dispatcher.
                    this.receiveThread = new Thread(this.Receive)
                    {
                        IsBackground = true,
                        Name = "Rcv"
                    };
                    this.receiveThread.Start(this.Logger);

                    this.InvokeOnConnected(this);
                }
                catch (Exception e)
                {
                    this.Logger.Error($"Failed to connect - {e}");
                    this.InvokeOnConnectError(this, e);
                }
            });
        }

        /// <summary>
        /// Disconnects this instance.
        /// </summary>
        public void Disconnect()
        {
            // A second Disconnect call, or one made before Connect, is ignored until Connect
            // resets the flag.
            if (this.shutdown)
            {
                return;
            }

            this.Logger.Debug("Disconnecting...");
            // The flag is set first so that receive and send errors caused by closing the socket
            // are not reported as IO errors.
            this.shutdown = true;

            try
            {
                if (this.isConnected && Thread.CurrentThread.ManagedThreadId != this.dispatcherThreadId)
                {
                    // Waits until the sends already queued on the dispatcher have run, before the
                    // socket is closed. Skipped on the dispatcher thread, which cannot wait on itself.
                    this.Flush();
                }

                this.DisconnectSync();
                this.isConnected = false;
            }
            catch (Exception e)
            {
                this.Logger.Error($"Failed to disconnect - {e}");
            }

            try
            {             
                this.Logger.Debug("Joining Receiving Thread...");
                // Joining from the receive thread itself would deadlock, for example when
                // Disconnect is called from an OnReceive or OnIOError handler.
                if (this.receiveThread != null && Thread.CurrentThread.ManagedThreadId != this.receiveThread.ManagedThreadId)
                {
                    // The 2000 ms bound keeps Disconnect from hanging if the receive call does not
                    // return. A thread still running is abandoned.
                    if (this.receiveThread.Join(2000))
                    {
                        this.Logger.Debug("Receiving thread was joined successfully...");
                    }
                    else
                    {
                        this.Logger.Warn("Receiving thread did not join within 2000ms.");
                    }
                }
            }
            catch (Exception e)
            {
                this.Logger.Error($"Failed to join receiving thread - {e}");
            }
            finally
            {
                this.receiveThread = null;
            }

            try
            {
                this.Logger.Debug("Destroying call dispatcher...");
                this.dispatcher?.Dispose();
            }
            catch (Exception e)
            {
                this.Logger.Error($"Failed to destroy call dispatcher thread - {e}");
            }
            finally
            {
                this.dispatcher = null;
            }

            this.Logger.Debug("Disconnected");

            this.InvokeOnDisconnected(this);
        }

        /// <summary>
        /// Determines if the connection is connected.
        /// </summary>
        /// <returns></returns>
        public bool IsConnected => this.isConnected;

        /// <summary>
        /// Sends the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void Send(byte[] data)
        {
            // Data sent after Disconnect has begun, or after it has finished, is dropped without
            // any error.
            if (this.shutdown)
            {
                return;
            }

            this.dispatcher?.AsyncInvoke(() =>
            {
                try
                {
                    this.SendSync(data);
                }
                catch (Exception e)
                {
                    // Send failures caused by closing the socket during Disconnect are not
                    // reported.
                    if (!this.shutdown)
                    {
                        this.Logger.Error($"Failed to send bytes - {e}");
                        InvokeOnIOError(this, e);
                    }
                }
            });
        }

        //===========================================================================================
        // Private Methods
        //===========================================================================================

        private void Flush()
        {
            this.Logger.Debug("Flushing Data...");

            // The lock is held while queuing the marker, and Wait releases it. The marker cannot
            // pulse before the wait has begun, so the pulse is never lost.
            lock (this.flushLock)
            {
                this.dispatcher.AsyncInvoke(() =>
                {
                    // at this point we should have flushed all data from the dispatcher
                    lock (this.flushLock)
                    {
                        Monitor.PulseAll(this.flushLock);
                    }
                });

                Monitor.Wait(this.flushLock);
            }

            this.Logger.Debug("Flush Completed");
        }

        private void Receive(object logger)
        {
            var log = logger as ILogger;
            log?.Debug("Receving thread has started...");

            try
            {
                // Blocks in ReceiveSync. The loop usually ends through the exception that
                // DisconnectSync causes when it closes the socket.
                while (!this.shutdown)
                {
                    var data = this.ReceiveSync();
                    // A null or empty read raises no event, and the loop tries again.
                    if (data != null && data.Length > 0)
                    {
                        // OnReceive is raised on the receive thread, not on the dispatcher.
                        this.InvokeOnReceive(this, data);
                    }
                }
            }
            catch (Exception e)
            {
                log?.Error($"Failed while receiving data - {e}");

                if (!this.shutdown)
                {
                    this.InvokeOnIOError(this, e);
                }
            }

            log?.Debug("Receving thread is shutting down...");
        }
    }
}
