using System;
using System.IO;
using System.Net.Sockets;
using SeldaNix.Logging.Interfaces;
using WebSocketSharp;

namespace SeldaNix.WebSocket.Client.WSShImpl.AuthenticationStrategy
{
    /// <summary>
    /// One way of authenticating with the proxy. Each instance is tried at most once.
    /// </summary>
    abstract class AuthenticationStrategyBase
    {
        /// <summary>
        /// How long to wait for the proxy's answer, in milliseconds.
        /// </summary>
        private const int ResponseTimeoutMs = 90000;

        protected readonly Uri proxyUri;

        protected readonly ILogger logger;

        internal AuthenticationStrategyBase(Uri proxyUri, ILogger logger)
        {
            this.proxyUri = proxyUri ?? throw new ArgumentNullException(nameof(proxyUri));
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// Gets whether <see cref="Try"/> has been called.
        /// </summary>
        public bool IsTried { get; protected set; }

        /// <summary>
        /// Authenticates the request with the proxy, given the proxy's last response. A strategy may
        /// replace the connection; the last response is handed back through <paramref name="res"/>.
        /// </summary>
        public abstract AuthenticationStatus Try(ref TcpClient tcpClient, ref Stream stream, HttpRequest req, ref HttpResponse res);

        /// <summary>
        /// Closes the stream and the connection.
        /// </summary>
        protected void ReleaseClientResources(ref TcpClient tcpClient, ref Stream stream)
        {
            stream?.Dispose();
            stream = null;
            tcpClient?.Close();
            tcpClient = null;
        }

        /// <summary>
        /// Writes the request to the stream and reads the proxy's response.
        /// </summary>
        protected HttpResponse SendHttpRequest(HttpRequest req, Stream stream)
        {
            logger.Trace("Sending request: " + req.RequestUri);
            req.WriteTo(stream);
            var res = HttpResponse.Read(stream, ResponseTimeoutMs);
            logger.Trace("Response: " + res.StatusCode + " " + res.Reason);
            return res;
        }
    }
}
