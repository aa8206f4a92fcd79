using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.Sockets;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.MediaClient.Protocol.Transport.TCP
{
    /// <summary>
    /// Encapsulates shared TCP Connection Logic.
    /// </summary>
    public abstract class TCPConnectionBase : ConnectionBase
    {
        /// <summary>
        /// Each receive returns at most 1024 bytes, so larger messages arrive split across several
        /// OnReceive events.
        /// </summary>
        private const int MaxBufferSize = 1024;

        /// <summary>
        /// Gets or sets the socket.
        /// </summary>
        protected Socket Socket { get; set; }


        /// <summary>
        /// A single buffer is reused for every receive. It is only used from the receive thread,
        /// and each read is copied out.
        /// </summary>
        private readonly byte[] buffer = new byte[MaxBufferSize];

        /// <summary>
        /// Initializes a new instance of the <see cref="TCPConnectionBase"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        protected TCPConnectionBase(ILogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="TCPConnectionBase"/> class.
        /// </summary>
        ~TCPConnectionBase()
        {
            this.Socket?.Dispose();
        }

        //============================================================================================
        // OverridesConnectionBase
        //============================================================================================

        /// <summary>
        /// Implements the connection logic.
        /// </summary>
        protected override void DisconnectSync()
        {
            // Shutdown before Close tells the peer no more data is coming. It also unblocks a
            // pending Receive on the receive thread.
            this.Socket?.Shutdown(SocketShutdown.Both);
            this.Socket?.Close();
            this.Socket?.Dispose();
            this.Socket = null;
        }

        /// <summary>
        /// Implements the send logic.
        /// </summary>
        /// <param name="data">The data.</param>
        protected override void SendSync(byte[] data)
        {
            this.Socket?.Send(data);
        }

        /// <summary>
        /// Implements the receive logic.
        /// </summary>
        /// <returns></returns>
        protected override byte[] ReceiveSync()
        {
            // Socket is read without a null check, so a receive after DisconnectSync throws.
            // ConnectionBase ends the receive loop on that exception.
            var read = this.Socket.Receive(this.buffer);
            if (read > 0)
            {
                // The result is copied to an array of exactly the bytes read, because the shared
                // buffer is overwritten on the next receive.
                var data = new byte[read];
                Array.Copy(this.buffer, data, read);
                return data;
            }

            return null;
        }
    }
}
