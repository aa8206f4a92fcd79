/*
 * Checks that the bandwidth controller picks a file by the bytes it sees pass through the proxy.
 * FileServer brings up a loopback HTTP server that answers every path with the same count of zero
 * bytes. The test lists three files, highest bit rate first. It starts the controller, which gives
 * no index until an interval has been measured. It then downloads one file through the proxy,
 * waits past the interval and expects the index of the middle file.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.VideoShare.Player;
using Xunit;

namespace SeldaNix.VideoShare.Tests
{
    public class BandwidthControllerTests
    {
        /// <summary>Serves <paramref name="size"/> bytes for any path, on 127.0.0.1.</summary>
        private static HttpListener FileServer(int size, out Uri uri)
        {
            // Binding to port 0 makes the OS hand out a free port, which is read and released at
            // once so that the HttpListener can register it as its prefix.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            uri = new Uri($"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/");
            probe.Stop();
            var server = new HttpListener();
            server.Prefixes.Add(uri.AbsoluteUri);
            server.Start();
            // Serves one request at a time until the listener closes. Once Close is called,
            // GetContext throws and the catch ends the loop.
            Task.Run(() =>
            {
                while (server.IsListening)
                {
                    try
                    {
                        var context = server.GetContext();
                        // The length is set before the body is written, so the client reads
                        // exactly size bytes.
                        context.Response.ContentLength64 = size;
                        context.Response.OutputStream.Write(new byte[size], 0, size);
                        context.Response.Close();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
            });
            return server;
        }

        [Fact]
        public void DownscalesToTheBestFileThatTheBytesReadThroughTheProxyCarry()
        {
            var server = FileServer(2000000, out var serverUri);
            using (var proxy = new Proxy())
            {
                var files = new List<VideoFileInfo>
                {
                    new VideoFileInfo { BitRate = 3000000, File = new Uri(serverUri, "high.mp4") },
                    new VideoFileInfo { BitRate = 1000000, File = new Uri(serverUri, "medium.mp4") },
                    new VideoFileInfo { BitRate = 200000, File = new Uri(serverUri, "low.mp4") },
                };
                // The last argument is passed as 0.
                using (var controller = new BandwidthController(proxy, files, 0))
                {
                    controller.Start();
                    // No decision before a full interval has been measured.
                    Assert.Throws<InvalidOperationException>(() => controller.GetResourceIndex());

                    // The player reads the file through the proxy: 2,000,000 bytes in one 8 s interval,
                    // below the 3,256,000 the first file needs with its audio, above the 1,256,000 of the second.
                    using (var client = new WebClient())
                    {
                        // Files[0] is requested, but the server sends 2,000,000 bytes for any
                        // path, so the measured amount does not depend on which file is named.
                        Assert.Equal(2000000, client.DownloadData(proxy.GetProxyUri(files[0].File)).Length);
                    }

                    // 8.6 s leaves 0.6 s past the 8 s interval, so the bytes above fall inside a
                    // completed measurement.
                    Thread.Sleep(TimeSpan.FromSeconds(8.6));
                    // Index 1 is medium.mp4, the 1,000,000 bit/s entry.
                    Assert.Equal(1, controller.GetResourceIndex());
                }
            }
            // The server is closed only after the controller and proxy are disposed, and closing
            // it also ends the serving task.
            server.Close();
        }
    }
}
