/*
 * Uploads a file described by FileUploadSettings with RestSharp, retrying until the server answers
 * 200 OK or the attempts run out. Upload gets the request from RestRequestFactory and the target
 * address from GetRequestUri, then sends the same request on each attempt with no delay. The
 * address is Settings.BaseUri with filename, type, timestamp and email query parameters added. A
 * missing logger is replaced by a LazyLogger, so logging calls need no null checks.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Web;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.SendReportHandler.DTOs;
using RestSharp;

namespace SeldaNix.SendReportHandler.Core
{
    public class FileUploader
    {
        public FileUploadSettings Settings { get; }

        private readonly ILogger logger;

        #region Constructors

        public FileUploader(FileUploadSettings settings) : this(settings, null)
        {
        }

        public FileUploader(FileUploadSettings settings, ILogger logger)
        {
            Settings = settings;
            this.logger = logger ?? new LazyLogger<FileUploader>();
        }

        #endregion
        #region Methods
        public bool Upload()
        {
            bool result = false;
            var request = GetRestRequest();
            var client = new RestClient(GetRequestUri()) { Timeout = -1 };
            // A MaxRetries of zero or less still allows one attempt, so 3 allows up to three
            // attempts and -2 allows one.
            int maxRetries = Settings.MaxRetries > 0 ? Settings.MaxRetries : 1;
            int retries = 0;
            while (!result && retries < maxRetries)
            {
                var restResponse = client.Execute(request);
                // Any status other than 200, including other success codes such as 204, counts as
                // a failed attempt.
                if (restResponse.StatusCode != HttpStatusCode.OK)
                {
                    logger.Error($"Failed to upload file [{Settings.FileName}] - Got wrong StatusCode [{restResponse.StatusCode}]");
                    ++retries;
                    continue;
                }

                // File was uploaded successfully
                result = true;             
            }

            // False only when every allowed attempt failed.
            return result;
        }

        private RestRequest GetRestRequest()
        {
            var factory = new RestRequestFactory(Settings);
            var contentType = factory.GetRestRequestContentType();
            return factory.Create(contentType);
        }

        private Uri GetRequestUri()
        {
            try
            {
                var builder = new UriBuilder(Settings.BaseUri);
                // Query parameters already in BaseUri are kept, and the four keys below overwrite
                // any with the same name, so "?x=1" becomes "?x=1&filename=...".
                NameValueCollection query = HttpUtility.ParseQueryString(builder.Query);
                // Null settings become empty parameters rather than being left out.
                query["filename"] = Settings.FileName?.Trim() ?? string.Empty;
                query["type"] = Settings.Category?.Trim() ?? string.Empty;
                query["timestamp"] = Settings.TimeStamp?.Trim() ?? string.Empty;
                query["email"] = Settings.Identity?.Trim() ?? string.Empty;
                builder.Query = query.ToString();

                return builder.Uri;
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to construct request uri - {ex}");
            }
            // Null when BaseUri cannot be parsed, after the full exception has been logged.
            return null;
        }
        #endregion
    }
}
