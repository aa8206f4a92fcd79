/*
 * Uploads a local file to a URI with an HTTP PUT and reports whether the server answered with a
 * 2xx status. UploadFileAsync checks the arguments and an optional size limit, takes a content
 * type from the file name, opens the file read-only and passes the stream to UploadDataAsync.
 * UploadDataAsync sends the stream through the system proxy with the default network credentials
 * and returns the status code. Apart from its logger and a disposed flag, the manager holds no
 * state.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using SeldaNix.ApplicationCore.Exceptions;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.ApplicationCore.Managers
{
    public class FileUploadManager : IFileUploadManager
    {
        /// <summary>
        /// The logger
        /// </summary>
        private readonly ILogger logger;
        public FileUploadManager()
        {
            logger = new LazyLogger<FileUploadManager>();
        }

        #region IDisposable Support
        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                }
                finally
                {
                    disposedValue = true;
                }
            }
        }

        ~FileUploadManager()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Returns true only when the response code is between 200 and 299. A missing or blank path
        /// throws FileNotFoundException, and an oversized file is logged and then throws
        /// FileUploadSizeException.
        /// </summary>
        public async Task<bool> UploadFileAsync(Uri uri, string path, long sizeLimitInBytes)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));
            if (string.IsNullOrWhiteSpace(path) || !File.Exists(path))
                throw new FileNotFoundException("File not found", path);
            var fileLength = new FileInfo(path).Length;
            // A limit of zero or less turns the check off. With a limit of 1000, a 1500-byte file
            // is rejected and a 1000-byte file passes.
            if (sizeLimitInBytes > 0 && fileLength > sizeLimitInBytes)
            {
                var message = $"The length of the file {fileLength} exceeds the limit {sizeLimitInBytes}";
                logger.Info(message);
                throw new FileUploadSizeException(message);
            }
            logger.Info($"Uploading {path} to {uri}...");
            var contentType = System.Web.MimeMapping.GetMimeMapping(path);
            using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                var code = (int)await UploadDataAsync(uri, fileStream, contentType)
                    .ConfigureAwait(continueOnCapturedContext: false);
                logger.Info($"File uploaded with response {code}");
                return code >= 200 && code <= 299;
            }
        }

        /// <summary>
        /// Rewinds the stream so the whole content is sent from the start. ContentLength is taken
        /// from stream.Length, so the stream must be seekable, which the FileStream opened by the
        /// caller is.
        /// </summary>
        private static async Task<HttpStatusCode> UploadDataAsync(Uri uri, Stream stream, string contentType)
        {
            stream.Seek(0, SeekOrigin.Begin);
            //Trigger the upload
            var request = WebRequest.Create(uri);
            var httpRequest = request as HttpWebRequest;
            request.Proxy = WebRequest.GetSystemWebProxy();
            request.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
            if (httpRequest != null) httpRequest.UserAgent = "BlueApp Doof/2";
            request.Method = "PUT";
            request.ContentType = contentType;
            request.ContentLength = stream.Length;
            using (var requestStream = request.GetRequestStream())
            {
                await stream.CopyToAsync(requestStream)
                    .ConfigureAwait(continueOnCapturedContext: false);
                requestStream.Close();
                using (var response = await request.GetResponseAsync().ConfigureAwait(continueOnCapturedContext: false))
                {
                    // A response that is not an HttpWebResponse carries no status code and is
                    // reported as OK.
                    return (response as HttpWebResponse)?.StatusCode ?? HttpStatusCode.OK;
                }
            }
        }
    }
}
