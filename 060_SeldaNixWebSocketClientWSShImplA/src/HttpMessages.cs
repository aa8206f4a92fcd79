using System;
using System.Collections.Specialized;
using System.IO;
using System.Text;

// The served WebSocketSharp-netstandard keeps its HttpRequest and HttpResponse internal, so the
// strategies here cannot reach them: these are the same two messages, written for this assembly in
// the namespace its files name.
namespace WebSocketSharp
{
    /// <summary>
    /// An HTTP/1.1 request sent to the proxy, e.g. a CONNECT.
    /// </summary>
    internal sealed class HttpRequest
    {
        internal HttpRequest(string method, string requestUri)
        {
            Method = method;
            RequestUri = requestUri;
            Headers = new NameValueCollection();
        }

        public string Method { get; }

        public string RequestUri { get; }

        public NameValueCollection Headers { get; }

        /// <summary>
        /// Writes the request line and headers; the request has no body.
        /// </summary>
        public void WriteTo(Stream stream)
        {
            var text = new StringBuilder();
            text.Append(Method).Append(' ').Append(RequestUri).Append(" HTTP/1.1\r\n");
            foreach (string key in Headers.AllKeys)
            {
                text.Append(key).Append(": ").Append(Headers[key]).Append("\r\n");
            }
            text.Append("\r\n");
            var bytes = Encoding.ASCII.GetBytes(text.ToString());
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }
    }

    /// <summary>
    /// The proxy's answer to an <see cref="HttpRequest"/>.
    /// </summary>
    internal sealed class HttpResponse
    {
        private HttpResponse(int statusCode, string reason, NameValueCollection headers)
        {
            StatusCode = statusCode;
            Reason = reason;
            Headers = headers;
        }

        public int StatusCode { get; }

        public string Reason { get; }

        public NameValueCollection Headers { get; }

        public bool HasConnectionClose =>
            Contains("Connection", "close") || Contains("Proxy-Connection", "close");

        public bool IsProxyAuthenticationRequired => StatusCode == 407;

        public bool IndicatesSuccess => StatusCode >= 200 && StatusCode < 300;

        /// <summary>
        /// Reads a response head, and its body if it has a Content-Length, leaving the stream at the
        /// first byte after it.
        /// </summary>
        public static HttpResponse Read(Stream stream, int millisecondsTimeout)
        {
            if (stream.CanTimeout)
            {
                stream.ReadTimeout = millisecondsTimeout;
            }

            var lines = ReadHead(stream).Split(new[] { "\r\n" }, StringSplitOptions.None);
            var status = lines[0].Split(new[] { ' ' }, 3);
            if (status.Length < 2 || !status[0].StartsWith("HTTP/", StringComparison.Ordinal) || !int.TryParse(status[1], out var code))
            {
                throw new InvalidDataException("Not an HTTP response: " + lines[0]);
            }

            var headers = new NameValueCollection(StringComparer.OrdinalIgnoreCase);
            for (var i = 1; i < lines.Length; i++)
            {
                var colon = lines[i].IndexOf(':');
                if (colon > 0)
                {
                    headers.Add(lines[i].Substring(0, colon).Trim(), lines[i].Substring(colon + 1).Trim());
                }
            }

            if (long.TryParse(headers["Content-Length"], out var length))
            {
                var buffer = new byte[4096];
                while (length > 0)
                {
                    var read = stream.Read(buffer, 0, (int)Math.Min(buffer.Length, length));
                    if (read <= 0)
                    {
                        throw new EndOfStreamException("The response body ended early.");
                    }
                    length -= read;
                }
            }

            return new HttpResponse(code, status.Length > 2 ? status[2] : string.Empty, headers);
        }

        private static string ReadHead(Stream stream)
        {
            // Byte by byte, so that nothing after the head is taken from the stream.
            var head = new StringBuilder();
            while (head.Length < 4 || head[head.Length - 4] != '\r' || head[head.Length - 3] != '\n' ||
                   head[head.Length - 2] != '\r' || head[head.Length - 1] != '\n')
            {
                var b = stream.ReadByte();
                if (b < 0)
                {
                    throw new EndOfStreamException("The connection closed before the response head ended.");
                }
                head.Append((char)b);
            }
            return head.ToString(0, head.Length - 4);
        }

        private bool Contains(string header, string value) =>
            Headers[header]?.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
    }
}
