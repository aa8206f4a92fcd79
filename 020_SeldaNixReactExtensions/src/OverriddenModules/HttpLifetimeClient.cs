/*
 * Times each request sent through the client. A delegating handler logs a trace line when the
 * request starts and another with the status code and elapsed milliseconds when it returns. If the
 * request throws, it logs a warning with the elapsed time and message, then rethrows.
 */
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.ReactExtensions.OverriddenModules
{
    /// <summary>
    /// The HTTP client of the networking module: logs the lifetime of each request (start, status,
    /// duration or failure).
    /// </summary>
    public class HttpLifetimeClient : HttpClient
    {
        /// <summary>
        /// A null facade gives a null logger, and every log call is null-conditional, so requests
        /// then go out unlogged.
        /// </summary>
        public HttpLifetimeClient(ILoggerFacade loggerFacade)
            : base(new LifetimeHandler(loggerFacade?.GetLogger(nameof(HttpLifetimeClient))))
        {
        }

        private sealed class LifetimeHandler : DelegatingHandler
        {
            private readonly ILogger logger;

            public LifetimeHandler(ILogger logger) : base(new HttpClientHandler())
            {
                this.logger = logger;
            }

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var watch = Stopwatch.StartNew();
                logger?.Trace($"HTTP {request.Method} started");
                try
                {
                    // An error status still comes back as a response, so it is traced, not warned;
                    // only thrown exceptions, such as cancellation, reach the catch.
                    var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
                    logger?.Trace($"HTTP {request.Method} ended with {(int)response.StatusCode} after {watch.ElapsedMilliseconds} ms");
                    return response;
                }
                catch (Exception ex)
                {
                    logger?.Warn($"HTTP {request.Method} failed after {watch.ElapsedMilliseconds} ms - {ex.Message}");
                    throw;
                }
            }
        }
    }
}
