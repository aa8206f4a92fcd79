using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using SeldaNix.VideoEffects.DTOs;

namespace SeldaNix.VideoEffects.Helper
{
    /// <summary>
    /// Downloads one file over HTTP, reporting progress and, once done, the file's extension.
    /// </summary>
    public sealed class HttpClientDownloader : IDisposable
    {
        private const int BufferSize = 81920;
        private readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Raised after the file is saved, with its extension (without the dot).
        /// </summary>
        public event Action<string> DownloadCompleted;

        /// <summary>
        /// Raised after each block that is received.
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> DownloadProgressChanged;

        /// <summary>
        /// Downloads the url to the destination file. A destination without an extension gets the
        /// one of the downloaded content.
        /// </summary>
        /// <param name="url">The url of the file.</param>
        /// <param name="destination">The path to save it to.</param>
        public async Task StartDownload(string url, string destination)
        {
            using (var response = await httpClient.GetAsync(url, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();

                var extension = GetExtension(response, url);
                if (!Path.HasExtension(destination) && extension.Length > 0)
                {
                    destination = Path.ChangeExtension(destination, extension);
                }

                var total = response.Content.Headers.ContentLength;
                using (var source = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                using (var target = new FileStream(destination, FileMode.Create, FileAccess.Write))
                {
                    var buffer = new byte[BufferSize];
                    long received = 0;
                    int read;
                    while ((read = await source.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
                    {
                        await target.WriteAsync(buffer, 0, read).ConfigureAwait(false);
                        received += read;
                        DownloadProgressChanged?.Invoke(this, new ProgressChangedEventArgs(received, total, total > 0 ? received * 100.0 / total : (double?)null));
                    }
                }

                DownloadCompleted?.Invoke(extension);
            }
        }

        /// <summary>
        /// Releases the HTTP client.
        /// </summary>
        public void Dispose()
        {
            httpClient.Dispose();
        }

        private static string GetExtension(HttpResponseMessage response, string url)
        {
            var mediaType = response.Content.Headers.ContentType?.MediaType;
            if (mediaType != null && mediaType.StartsWith("image/", StringComparison.OrdinalIgnoreCase))
            {
                return mediaType.Substring("image/".Length).ToLowerInvariant();
            }

            return Path.GetExtension(new Uri(url).AbsolutePath).TrimStart('.');
        }
    }
}
