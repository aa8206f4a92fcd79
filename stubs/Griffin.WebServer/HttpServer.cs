// Stand-in for Griffin.WebServer's server and module pipeline: HttpServer listens through the framework's
// HttpListener and runs each request through the modules added to its ModuleManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Griffin.Net.Protocols.Http;
using Griffin.WebServer.Modules;

namespace Griffin.WebServer
{
    public interface IHttpContext
    {
        IHttpRequest Request { get; }

        IHttpResponse Response { get; }
    }

    public class HttpContext : IHttpContext
    {
        public HttpContext(IHttpRequest request, IHttpResponse response)
        {
            Request = request;
            Response = response;
        }

        public IHttpRequest Request { get; }

        public IHttpResponse Response { get; }
    }

    /// <summary>
    /// Runs the worker modules in the order they were added; a module that answers Stop ends the chain.
    /// </summary>
    public class ModuleManager
    {
        private readonly List<IWorkerModule> modules = new List<IWorkerModule>();

        public void Add(IWorkerModule module)
        {
            modules.Add(module);
        }

        public void Invoke(IHttpContext context)
        {
            foreach (var module in modules)
            {
                module.BeginRequest(context);
            }

            foreach (var module in modules)
            {
                var result = ModuleResult.Continue;
                using (var done = new ManualResetEventSlim(false))
                {
                    module.HandleRequestAsync(context, asyncResult =>
                    {
                        result = asyncResult.Result;
                        done.Set();
                    });
                    done.Wait();
                }

                if (result == ModuleResult.Stop)
                {
                    break;
                }
            }

            foreach (var module in modules)
            {
                module.EndRequest(context);
            }
        }
    }

    /// <summary>
    /// HTTP server on one address and port; each request is handled on the thread pool.
    /// </summary>
    public class HttpServer
    {
        private readonly ModuleManager moduleManager;
        private HttpListener listener;

        public HttpServer(ModuleManager moduleManager)
        {
            this.moduleManager = moduleManager ?? throw new ArgumentNullException(nameof(moduleManager));
        }

        /// <summary>
        /// Unlike Griffin.WebServer, which listens on its own TCP socket, this stub registers an
        /// HttpListener prefix, so the address and port must be ones the platform's HTTP listener
        /// accepts.
        /// </summary>
        public void Start(IPAddress address, int port)
        {
            listener = new HttpListener();
            listener.Prefixes.Add($"http://{address}:{port}/");
            listener.Start();
            listener.BeginGetContext(OnContext, listener);
        }

        public void Stop()
        {
            var current = listener;
            listener = null;
            current?.Close();
        }

        private void OnContext(IAsyncResult asyncResult)
        {
            var current = (HttpListener)asyncResult.AsyncState;
            HttpListenerContext listenerContext;
            try
            {
                listenerContext = current.EndGetContext(asyncResult);
                current.BeginGetContext(OnContext, current);
            }
            catch (Exception)
            {
                // The listener was closed.
                return;
            }

            try
            {
                var context = ReadContext(listenerContext.Request);
                moduleManager.Invoke(context);
                WriteResponse(context.Response, listenerContext.Response);
            }
            catch (Exception)
            {
                listenerContext.Response.StatusCode = 500;
            }
            finally
            {
                listenerContext.Response.Close();
            }
        }

        private static IHttpContext ReadContext(HttpListenerRequest listenerRequest)
        {
            var request = new HttpRequest(listenerRequest.HttpMethod, listenerRequest.Url);
            foreach (string name in listenerRequest.Headers.AllKeys)
            {
                request.AddHeader(name, listenerRequest.Headers[name]);
            }

            var body = new MemoryStream();
            if (listenerRequest.HasEntityBody)
            {
                listenerRequest.InputStream.CopyTo(body);
                body.Position = 0;
            }

            request.Body = body;

            if (listenerRequest.ContentType != null &&
                listenerRequest.ContentType.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
            {
                var encoding = listenerRequest.ContentEncoding ?? Encoding.UTF8;
                request.Form.Add(System.Web.HttpUtility.ParseQueryString(encoding.GetString(body.ToArray()), encoding));
            }

            return new HttpContext(request, new HttpResponse());
        }

        private static void WriteResponse(IHttpResponse response, HttpListenerResponse listenerResponse)
        {
            listenerResponse.StatusCode = response.StatusCode;
            foreach (var header in response.Headers)
            {
                if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                {
                    listenerResponse.ContentType = header.Value;
                }
                else
                {
                    listenerResponse.AddHeader(header.Key, header.Value);
                }
            }

            if (response.Body == null)
            {
                return;
            }

            response.Body.Position = 0;
            response.Body.CopyTo(listenerResponse.OutputStream);
        }
    }
}
