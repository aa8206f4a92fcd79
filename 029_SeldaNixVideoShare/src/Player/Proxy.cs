using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace SeldaNix.VideoShare.Player
{
    /// <summary>
    /// Local HTTP proxy on 127.0.0.1 that the player reads the video files through. It relays each
    /// request (with its Range) to the file's address and counts the bytes downloaded, so that
    /// <see cref="BandwidthController"/> can measure the bandwidth.
    /// </summary>
    internal sealed class Proxy : IDisposable
    {
        private readonly ILogger logger = new LazyLogger<Proxy>("VSS:Player:Proxy");
        private readonly HttpListener listener = new HttpListener();
        private long downloadedBytes;

        /// <summary>
        /// Starts the proxy on a free port of this machine.
        /// </summary>
        internal Proxy()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            BaseUri = new Uri($"http://127.0.0.1:{port}/");
            listener.Prefixes.Add(BaseUri.AbsoluteUri);
            listener.Start();
            Task.Run(AcceptLoop);
            logger.Info($"Listening on {BaseUri}");
        }

        /// <summary>
        /// Gets the proxy's own address.
        /// </summary>
        internal Uri BaseUri { get; }

        /// <summary>
        /// Gets the address the player reads <paramref name="file"/> through.
        /// </summary>
        internal Uri GetProxyUri(Uri file) => new Uri(BaseUri, "?url=" + Uri.EscapeDataString(file.AbsoluteUri));

        /// <summary>
        /// Returns the bytes downloaded since the last call, and starts counting again.
        /// </summary>
        internal long GetDownloadedBytesAndReset() => Interlocked.Exchange(ref downloadedBytes, 0);

        /// <inheritdoc/>
        public void Dispose()
        {
            listener.Close();
        }

        private async Task AcceptLoop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }

                _ = Task.Run(() => Relay(context));
            }
        }

        private async Task Relay(HttpListenerContext context)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(context.Request.QueryString["url"]);
                var range = context.Request.Headers["Range"];
                if (!string.IsNullOrEmpty(range))
                {
                    request.Headers[HttpRequestHeader.Range] = range;
                }

                using (var response = (HttpWebResponse)await request.GetResponseAsync().ConfigureAwait(false))
                using (var source = response.GetResponseStream())
                {
                    context.Response.StatusCode = (int)response.StatusCode;
                    context.Response.ContentType = response.ContentType;
                    if (response.ContentLength >= 0)
                    {
                        context.Response.ContentLength64 = response.ContentLength;
                    }
                    var contentRange = response.Headers[HttpResponseHeader.ContentRange];
                    if (!string.IsNullOrEmpty(contentRange))
                    {
                        context.Response.Headers[HttpResponseHeader.ContentRange] = contentRange;
                    }

                    var buffer = new byte[64 * 1024];
                    int read;
                    while ((read = await source.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
                    {
                        Interlocked.Add(ref downloadedBytes, read);
                        await context.Response.OutputStream.WriteAsync(buffer, 0, read).ConfigureAwait(false);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Warn($"Relay failed: {ex.Message}");
                try
                {
                    context.Response.StatusCode = (int)HttpStatusCode.BadGateway;
                }
                catch (InvalidOperationException)
                {
                    // The head is already sent.
                }
            }
            finally
            {
                context.Response.Close();
            }
        }
    }
}
