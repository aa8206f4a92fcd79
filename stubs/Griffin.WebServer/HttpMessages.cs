// Stand-in for Griffin.WebServer's HTTP message types (Griffin.Net.Protocols.Http): requests and responses
// that the web server stand-in fills from and writes to the framework's HttpListener.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;

namespace Griffin.Net.Protocols.Http
{
    /// <summary>
    /// Message headers by name, compared without case; a missing name gives null.
    /// </summary>
    public class HeaderCollection : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string this[string name]
        {
            get => headers.TryGetValue(name, out var value) ? value : null;
            set => headers[name] = value;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => headers.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public interface IHttpMessage
    {
        HeaderCollection Headers { get; }

        Stream Body { get; set; }

        string ContentType { get; set; }

        void AddHeader(string name, string value);
    }

    public interface IHttpRequest : IHttpMessage
    {
        string HttpMethod { get; }

        Uri Uri { get; }

        /// <summary>
        /// Fields of an application/x-www-form-urlencoded body.
        /// </summary>
        NameValueCollection Form { get; }
    }

    public interface IHttpResponse : IHttpMessage
    {
        int StatusCode { get; set; }

        string ReasonPhrase { get; set; }
    }

    /// <summary>
    /// Headers, body and content type shared by requests and responses.
    /// </summary>
    public abstract class HttpMessage : IHttpMessage
    {
        public HeaderCollection Headers { get; } = new HeaderCollection();

        public Stream Body { get; set; }

        public string ContentType
        {
            get => Headers["Content-Type"];
            set => Headers["Content-Type"] = value;
        }

        public void AddHeader(string name, string value)
        {
            Headers[name] = value;
        }
    }

    public class HttpRequest : HttpMessage, IHttpRequest
    {
        public HttpRequest(string httpMethod, Uri uri)
        {
            HttpMethod = httpMethod;
            Uri = uri;
        }

        public string HttpMethod { get; }

        public Uri Uri { get; }

        public NameValueCollection Form { get; } = new NameValueCollection();
    }

    public class HttpResponse : HttpMessage, IHttpResponse
    {
        public int StatusCode { get; set; } = 200;

        public string ReasonPhrase { get; set; } = "OK";
    }
}
