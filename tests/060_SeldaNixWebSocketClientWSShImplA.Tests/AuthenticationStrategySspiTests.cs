/*
 * Tests the Negotiate proxy strategy against a scripted proxy on the loopback address. FakeProxy
 * accepts connections one after another and answers each request head with the next canned
 * response. It counts connections and records every Proxy-Authorization value. An answer
 * containing "Connection: close" ends its connection, so the next answer goes to a new one.
 * Connect sends a CONNECT request, reads the first response and hands the client, stream, request
 * and response to the strategy's Try. Try may replace any of them through ref, and whichever
 * client and stream remain are closed afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.WebSocket.Client.WSShImpl.AuthenticationStrategy;
using WebSocketSharp;
using Xunit;

namespace SeldaNix.WebSocket.Client.WSShImpl.Tests
{
    public class AuthenticationStrategySspiTests
    {
        /// <summary>
        /// A proxy on 127.0.0.1 that answers each request head it reads with the next of the given
        /// answers, on one connection after another, and keeps the Proxy-Authorization it got.
        /// </summary>
        private sealed class FakeProxy : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system choose a free port, which Uri reads back after Start.
            /// </summary>
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// Filled by the serving task and read by the tests once Connect has returned.
            /// </summary>
            public readonly List<string> Authorizations = new List<string>();
            public int Connections;

            public FakeProxy(params string[] answers)
            {
                listener.Start();
                // The answer queue belongs to the serving task alone.
                Task.Run(() => Serve(new Queue<string>(answers)));
            }

            public Uri Uri => new Uri("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);

            private void Serve(Queue<string> answers)
            {
                // Serving stops only when every answer is used. An unused answer leaves the task
                // blocked in accept until Dispose stops the listener.
                while (answers.Count > 0)
                {
                    using (var client = listener.AcceptTcpClient())
                    using (var stream = client.GetStream())
                    {
                        Connections++;
                        // A connection ends when the client closes it (ReadHead returns null) or
                        // after a closing answer. The outer loop then accepts the next connection.
                        while (answers.Count > 0)
                        {
                            var head = ReadHead(stream);
                            if (head == null) break;
                            foreach (var line in head.Split(new[] { "\r\n" }, StringSplitOptions.None))
                            {
                                // 21 is the length of "Proxy-Authorization: ", 19 letters plus the
                                // colon and space.
                                if (line.StartsWith("Proxy-Authorization: ")) Authorizations.Add(line.Substring(21));
                            }
                            var answer = answers.Dequeue();
                            var bytes = Encoding.ASCII.GetBytes(answer);
                            stream.Write(bytes, 0, bytes.Length);
                            if (answer.Contains("Connection: close")) break;
                        }
                    }
                }
            }

            /// <summary>
            /// Reads one byte at a time until a blank line ends the head. It returns null if the
            /// stream ends first, even partway through a head. Request bodies are never read.
            /// </summary>
            private static string ReadHead(Stream stream)
            {
                var head = new StringBuilder();
                while (!head.ToString().EndsWith("\r\n\r\n"))
                {
                    var b = stream.ReadByte();
                    if (b < 0) return null;
                    head.Append((char)b);
                }
                return head.ToString();
            }

            public void Dispose() => listener.Stop();
        }

        /// <summary>
        /// The body "deny!" is 5 bytes, which matches Content-Length. The challenge carries no
        /// token.
        /// </summary>
        private const string Challenge = "HTTP/1.1 407 Proxy Authentication Required\r\nProxy-Authenticate: Negotiate\r\nContent-Length: 5\r\n\r\ndeny!";

        private static AuthenticationStatus Connect(FakeProxy proxy, AuthenticationStrategyBase strategy, out HttpResponse res)
        {
            var tcpClient = new TcpClient(proxy.Uri.Host, proxy.Uri.Port);
            Stream stream = tcpClient.GetStream();
            var req = new HttpRequest("CONNECT", "meetings.example:443");
            req.Headers["Host"] = "meetings.example:443";
            req.WriteTo(stream);
            // The strategy receives this first answer as res.
            res = HttpResponse.Read(stream, 5000);
            try
            {
                // Try may reconnect and replace the client and stream, so the finally block closes
                // whatever they refer to when it returns.
                return strategy.Try(ref tcpClient, ref stream, req, ref res);
            }
            finally
            {
                stream?.Dispose();
                tcpClient?.Close();
            }
        }

        [Fact]
        public void NegotiatesWithTheProxyThroughBothLegsOnAFreshConnectionAfterClose()
        {
            var serverToken = Convert.ToBase64String(Encoding.ASCII.GetBytes("server-challenge"));
            // On connection 1, the plain CONNECT gets the closing challenge. On connection 2, the
            // first token gets the 407 carrying serverToken, and the second token gets the 200.
            // That gives 2 connections and 2 authorizations.
            using (var proxy = new FakeProxy(
                Challenge.Replace("Content-Length: 5", "Connection: close\r\nContent-Length: 5"),
                "HTTP/1.1 407 Proxy Authentication Required\r\nProxy-Authenticate: Negotiate " + serverToken + "\r\nContent-Length: 0\r\n\r\n",
                "HTTP/1.1 200 Connection established\r\n\r\n"))
            {
                var strategy = new AuthenticationStrategyNegotiate(proxy.Uri, new LazyLogger("test"));

                var status = Connect(proxy, strategy, out var res);

                Assert.Equal(AuthenticationStatus.Succsess, status);
                Assert.Equal(200, res.StatusCode);
                Assert.Equal(2, proxy.Connections);
                Assert.Equal(2, proxy.Authorizations.Count);
                Assert.All(proxy.Authorizations, a => Assert.StartsWith("NEGOTIATE ", a));
                // The second leg answers the proxy's own token.
                var answer = Encoding.UTF8.GetString(Convert.FromBase64String(proxy.Authorizations[1].Substring(10)));
                Assert.Contains(serverToken, answer);
            }
        }

        [Fact]
        public void AProxyAnswerWithoutTokenResetsAndTheStrategyIsNotTriedTwice()
        {
            // In the first Connect, the plain request and the strategy's one token each get a
            // tokenless challenge, which ends in FailedReset. The second Connect, on a new
            // connection, gets FailedTryNext without any new token being sent.
            using (var proxy = new FakeProxy(Challenge, Challenge, Challenge, Challenge))
            {
                var strategy = new AuthenticationStrategyNegotiate(proxy.Uri, new LazyLogger("test"));

                Assert.Equal(AuthenticationStatus.FailedReset, Connect(proxy, strategy, out _));
                Assert.Single(proxy.Authorizations);
                Assert.Equal(AuthenticationStatus.FailedTryNext, Connect(proxy, strategy, out _));
                Assert.Single(proxy.Authorizations);
            }
        }
    }
}
