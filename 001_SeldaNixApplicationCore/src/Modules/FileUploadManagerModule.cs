/*
 * Exposes file transfer to React Native JavaScript as the "FileUpload" module. uploadFile hands
 * the work to an IFileUploadManager, while the progress variants stream the file over
 * HttpWebRequest in 2048-byte chunks themselves. Those variants keep the current path, total size
 * and cancellation source in fields. The private Update and Send helpers read these fields to
 * build the JSON payloads of the FileUpload_* and FileDownload_* events, so the fields describe
 * one upload and one download at a time. Each progress transfer emits a starting progress event,
 * periodic progress events and a status event on success or failure, then an Inactive event before
 * its fields are cleared.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using SeldaNix.ApplicationCore.Exceptions;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.ApplicationCore.Managers;
using SeldaNix.ApplicationCore.Shared.Interfaces;
using SeldaNix.ApplicationCore.WPF.DTOs;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.ReactExtensions.Abstract;
using SeldaNix.ReactExtensions.Events;
using Newtonsoft.Json;
using ReactNative.Bridge;

namespace SeldaNix.ApplicationCore.Modules
{
    /// <summary>
    /// JavaScript calls the [ReactMethod] members, which answer through the promise they are given
    /// and through events dispatched on the React context.
    /// </summary>
    public class FileUploadManagerModule : ReactNativeModuleEx, IFileUploadManagerModule
    {
        /// <summary>
        /// Either the FileUploadManager built by the one-argument constructor or a caller-supplied
        /// instance; shouldDisposeDependency records which, so DestroyModule disposes only what the
        /// module created.
        /// </summary>
        private IFileUploadManager fileUploadManager;
        private bool shouldDisposeDependency = false;
       private readonly object objectLocker = new object();
        private readonly ILogger logger = new LazyLogger<FileUploadManagerModule>();
        /// <summary>
        /// Created per call of uploadFileWithProgress and set to null in its finally block;
        /// cancelUpload and DestroyModule cancel whatever source is stored at that moment.
        /// </summary>
        private CancellationTokenSource uploadCancellationSource;
        /// <summary>
        /// Cached token checked by the copy loop and the catch blocks; reset to
        /// CancellationToken.None when the upload ends, so a later check reads as not cancelled.
        /// </summary>
        private CancellationToken uploadCancellationToken;
        private CancellationTokenSource downloadCancelationSource;
        private CancellationToken downloadCancellationToken;
        /// <summary>
        /// Denominator sent in upload events; it is read from the file, unlike downloadFileSize,
        /// which the caller supplies.
        /// </summary>
        private long uploadFileSize = 0;
        private long downloadFileSize = 0;
        private string uploadFilePath;
        private string downloadFilePath;
        /// <summary>
        /// Assignment goes through SetFileUploadManager, which rejects null and any change once the
        /// module is initialized or destroyed.
        /// </summary>
        public IFileUploadManager FileUploadManager
        {
            get => fileUploadManager;
            set => SetFileUploadManager(value);
        }

        public FileUploadManagerModule(ReactContext reactContext)
            : base(reactContext)
        {
            // The module created this instance, so it is flagged for disposal on destroy.
            this.fileUploadManager = new FileUploadManager();
            this.shouldDisposeDependency = true;
        }

        public FileUploadManagerModule(ReactContext reactContext, IFileUploadManager dependency)
            : base(reactContext)
        {
            // An injected manager is left for the caller to dispose, since shouldDisposeDependency
            // stays false.
            this.fileUploadManager = dependency ?? throw new System.ArgumentNullException(nameof(dependency), "Failed to create file upload manager module");
        }

        public override string Name => "FileUpload";

        public override void OnResume()
        {
            logger.Trace("Resuming module...");
            base.OnResume();
        }

        public override void OnSuspend()
        {
            logger.Trace("Suspending module...");
            base.OnSuspend();
        }

        protected override void DestroyModule()
        {
            logger.Info("Destroying module...");
            // The dispose check and the nulling run under the same lock as SetFileUploadManager,
            // so a swap cannot interleave with teardown.
            lock (this.objectLocker)
            {
                if (this.shouldDisposeDependency && this.fileUploadManager != null)
                {
                    (this.fileUploadManager as FileSystemManager)?.Dispose();
                }

                // After this, a call to uploadFile throws inside its try on the null manager and
                // is rejected through the generic catch.
                this.fileUploadManager = null;
            }
            // Only an in-flight progress upload is cancelled here; a running download has its own
            // source and is not touched.
            this.uploadCancellationSource?.Cancel();
            base.DestroyModule();
        }

        [ReactMethod]
        public async void uploadFile(string uri, string path, long sizeLimitInBytes, IPromise promise)
        {
            // With no promise there is nothing to reject through, so the error is thrown instead
            // of reported.
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // A false result from the manager counts as a failed upload and is rejected
                // without an exception.
                if (!await this.FileUploadManager.UploadFileAsync(new Uri(uri), path, sizeLimitInBytes).ConfigureAwait(false))
                {
                    promise.Reject(FileUploadManagerModuleErrorCode.UnableToUpload.ToString(), "Unable to upload the file");
                    return;
                }

                promise.Resolve(true);
            }
            catch (FileNotFoundException)
            {
                // Known failures use a FileUploadManagerModuleErrorCode name as the rejection code
                // so JavaScript can tell them apart; any other exception is rejected as it is.
                promise.Reject(FileUploadManagerModuleErrorCode.FileNotFound.ToString(), "File not found");
            }
            catch (FileUploadSizeException)
            {
                promise.Reject(FileUploadManagerModuleErrorCode.SizeLimitReached.ToString(), "The length of the file exceeds the limit");
            }
            catch (Exception ex)
            {
                promise.Reject(ex);
            }
        }

        [ReactMethod]
        public async void uploadFileWithProgress(string uri, string path, IPromise promise)
        {
            logger.Info("Request to upload " + path);
            // Declared outside the try so the catch and finally blocks can report how far the
            // transfer got.
            var sentBytes = 0L;
            try
            {
                if (promise == null) throw new ArgumentNullException(nameof(promise));
                if (uri == null) throw new ArgumentNullException(nameof(uri));
                // A missing file is thrown before any progress field is set, so the outer catch
                // rejects it and sends a failed status.
                if (path == null || !File.Exists(path)) throw new FileNotFoundException("File not found", path);
                
                uploadFilePath = path;
                // A fresh source per call; starting a second upload while one runs replaces the
                // fields the first is still using.
                uploadCancellationSource = new CancellationTokenSource();
                uploadCancellationToken = uploadCancellationSource.Token;               

                logger.Info("Uploading");
                // The length is read once and sent as ContentLength, so the request body has to be
                // exactly this many bytes.
                uploadFileSize = new FileInfo(path).Length;
                await UpdateUploadProgress(FileUploadStatus.Uploading, 0).ConfigureAwait(false);

                var requestUri = uri;
                logger.Info("Create connection to " + requestUri);
                uploadCancellationToken.ThrowIfCancellationRequested();
                var request = WebRequest.Create(requestUri) as HttpWebRequest;
                request.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                // With buffering off, bytes go to the network as they are written, which needs
                // ContentLength to be set before the request stream is opened.
                request.AllowWriteStreamBuffering = false;
                request.Method = "PUT";
                request.ContentType = "application/json";
                request.KeepAlive = false;
                request.ContentLength = uploadFileSize;

                try
                {
                    using (var webStream = await request.GetRequestStreamAsync())
                    {
                        logger.Info("Send file content");
                        using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                        {
                            var buff = new byte[2048];
                            var bytesRead = 0;
                            var cycle = 0;
                            // Reads until ReadAsync returns 0; the last chunk may be shorter than
                            // 2048, so only bytesRead bytes are written and counted.
                            while ((bytesRead = await fileStream.ReadAsync(buff, 0, buff.Length)) != 0)
                            {
                                uploadCancellationToken.ThrowIfCancellationRequested();
                                await webStream.WriteAsync(buff, 0, bytesRead);
                                sentBytes += bytesRead;

                                // One progress event per 150 chunks, which with full reads is 150
                                // × 2048 = 307,200 bytes; a 1,000,000-byte file takes 489 chunks
                                // and reports at 307,200, 614,400 and 921,600, and the final
                                // status carries 1,000,000.
                                if (++cycle == 150)
                                {
                                    await UpdateUploadProgress(FileUploadStatus.Uploading, sentBytes).ConfigureAwait(false);
                                    cycle = 0;
                                }
                                uploadCancellationToken.ThrowIfCancellationRequested();
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // After cancellation the write error is swallowed so the finally block still
                    // completes the request; otherwise it is logged with the byte count and
                    // rethrown to the outer catch.
                    if (!uploadCancellationToken.IsCancellationRequested)
                    {
                        logger.Error($"Send file content failed. Sent: {sentBytes}. Exception: {e}");
                        throw;
                    }
                }
                finally
                {
                    // The response is requested on every path to finish the PUT exchange, and its
                    // body is ignored; a WebException from an error status here goes to the outer
                    // catch.
                    using (var response = await request.GetResponseAsync().ConfigureAwait(false) as HttpWebResponse)
                    using (var responseStream = response.GetResponseStream()) { }
                    // A cancelled upload leaves here as OperationCanceledException, which the
                    // outer catch resolves as "canceled".
                    uploadCancellationToken.ThrowIfCancellationRequested();
                }
                logger.Info($"Send file content done. Sent: {sentBytes}");
                // The success status event is sent before the promise resolves.
                await SendUploadStatus(true, sentBytes).ConfigureAwait(false);
                promise.Resolve("success");
            }
            catch (Exception ex)
            {
                // Once the token is cancelled, any exception counts as a cancellation: the promise
                // resolves with "canceled" and no failure status is sent.
                if (uploadCancellationToken.IsCancellationRequested)
                {
                    logger.Info("Current upload canceled");
                    promise.Resolve("canceled");
                    return;
                }
                logger.Error($"Upload failed. {ex}");
                await SendUploadStatus(false, sentBytes).ConfigureAwait(false);
                promise.Reject(ex);
            }
            finally
            {
                // Runs on every path, including the canceled return, so JavaScript sees Inactive
                // with the last byte count before the fields are cleared.
                await UpdateUploadProgress(FileUploadStatus.Inactive, sentBytes).ConfigureAwait(false);
                uploadCancellationSource = null;
                uploadCancellationToken = CancellationToken.None;
                uploadFilePath = null;
                uploadFileSize = 0;
            }
        }

        [ReactMethod]
        public void cancelUpload()
        {
            // Does nothing when no upload is running; the loop notices the cancellation at its
            // next check between chunks.
            uploadCancellationSource?.Cancel();
            logger.Info("Upload canceled");
        }

        [ReactMethod]
        public async void downloadFileWithProgress(string uri, string path, long fileSize, IPromise promise)
        {
            logger.Info("Request to download " + path);
            var sentBytes = 0L;
            try
            {
                if (promise == null) throw new ArgumentNullException(nameof(promise));
                if (uri == null) throw new ArgumentNullException(nameof(uri));
                if (path == null) throw new ArgumentNullException(nameof(path));

                downloadFilePath = path;
                // The caller's size is used only in event payloads; the copy runs until the
                // response stream ends whatever this value is.
                downloadFileSize = fileSize;
                downloadCancelationSource = new CancellationTokenSource();
                downloadCancellationToken = downloadCancelationSource.Token;               

                await UpdateDownloadProgress(FileDownloadStatus.Downloading, 0).ConfigureAwait(false);

                var requestUri = uri;
                logger.Info("Create connection to " + requestUri);
                downloadCancellationToken.ThrowIfCancellationRequested();
                var request = WebRequest.Create(requestUri) as HttpWebRequest;
                request.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                request.Method = "GET";
                request.KeepAlive = false;

                // An HTTP error status surfaces here as an exception and reaches the outer catch
                // before the target file is opened.
                using (var response = request.GetResponse() as HttpWebResponse)
                using (var stream = response.GetResponseStream())
                {
                    logger.Info("Send file content");
                    // FileMode.Create creates the file or truncates an existing one at this path.
                    using (var fileStream = new FileStream(downloadFilePath, FileMode.Create, FileAccess.Write))
                    {
                        var buff = new byte[2048];
                        var bytesRead = 0;
                        var cycle = 0;
                        while ((bytesRead = await stream.ReadAsync(buff, 0, buff.Length)) != 0)
                        {
                            downloadCancellationToken.ThrowIfCancellationRequested();

                            await fileStream.WriteAsync(buff, 0, bytesRead);
                            sentBytes += bytesRead;

                            // Same cadence as the upload: one progress event per 150 chunks of up
                            // to 2048 bytes.
                            if (++cycle == 150)
                            {
                                await UpdateDownloadProgress(FileDownloadStatus.Downloading, sentBytes).ConfigureAwait(false);
                                cycle = 0;
                            }
                            downloadCancellationToken.ThrowIfCancellationRequested();
                        }
                    }
                }
                await SendDownloadStatus(true, sentBytes).ConfigureAwait(false);
                promise.Resolve("success");
            }
            catch (Exception ex)
            {
                // As with the upload, any exception after cancellation resolves as "canceled"
                // without a failure status event.
                if (downloadCancellationToken.IsCancellationRequested)
                {
                    logger.Info("Download canceled");
                    promise.Resolve("canceled");
                    return;
                }
                logger.Error($"Download failed. {ex}");
                await SendDownloadStatus(false, sentBytes).ConfigureAwait(false);
                promise.Reject(ex);
            }
            finally
            {
                // Unlike the upload, the final Inactive event reports 0 bytes, not the count
                // transferred.
                await UpdateDownloadProgress(FileDownloadStatus.Inactive, 0).ConfigureAwait(false);
                downloadCancelationSource = null;
                downloadCancellationToken = CancellationToken.None;
                downloadFilePath = null;
                downloadFileSize = 0;
            }
        }

        [ReactMethod]
        public void cancelDownload()
        {
            // Like cancelUpload, this has no effect when no download is in progress.
            downloadCancelationSource?.Cancel();
            logger.Info("Download canceled");
        }

        private void SetFileUploadManager(IFileUploadManager dependency)
        {
            if (dependency == null)
            {
                throw new ArgumentNullException(nameof(dependency), "Failed to set the IFileSystemManager dependency");
            }

            // Checks run in order (null, destroyed, initialized), and each one throws before the
            // field changes.
            if (this.IsDestroyed)
            {
                throw new InvalidOperationException("Dependency cannot be set after the module has been destroyed");
            }

            if (this.IsInitialized)
            {
                throw new InvalidOperationException("Dependency cannot be set once the module is initialized");
            }

            lock (this.objectLocker)
            {
                this.fileUploadManager = dependency;
                // A supplied manager belongs to the caller, so disposal is switched off even if
                // the module created the previous one.
                this.shouldDisposeDependency = false;
            }
        }

        /// <summary>
        /// Builds a FileUploadInfo from the shared upload fields and the given count, serializes it
        /// and dispatches it as FileUpload_Progress on a thread-pool task; failures are only
        /// logged, so reporting never fails a transfer.
        /// </summary>
        private async Task UpdateUploadProgress(FileUploadStatus status, long sent)
        {
            string json;
            try
            {
                var info = new FileUploadInfo(status, uploadFilePath, sent, uploadFileSize);
                json = JsonConvert.SerializeObject(info);
                await Task.Run(() =>
                {
                    var reactEvent = new ReactEvent("FileUpload_Progress");
                    reactEvent.Dispatch(Context, json);
                }).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                logger.Error($"Cannot update upload progress: {e}");
            }
        }

        /// <summary>
        /// Final success or failure event for an upload; it has to run before the caller's finally
        /// block clears uploadFilePath and uploadFileSize, or the payload loses them.
        /// </summary>
        private async Task SendUploadStatus(bool result, long sent)
        {
            string json;
            try
            {
                var info = new FileStatusInfo(result, uploadFilePath, sent, uploadFileSize);
                json = JsonConvert.SerializeObject(info);
                await Task.Run(() =>
                {
                    var reactEvent = new ReactEvent("FileUpload_Status");
                    reactEvent.Dispatch(Context, json);
                }).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                logger.Error($"Cannot update upload status: {e}");
            }
        }

        /// <summary>
        /// Download counterpart of UpdateUploadProgress, reading downloadFilePath and
        /// downloadFileSize instead.
        /// </summary>
        private async Task UpdateDownloadProgress(FileDownloadStatus status, long sent)
        {
            string json;
            try
            {
                var info = new FileDownloadInfo(status, downloadFilePath, sent, downloadFileSize);
                json = JsonConvert.SerializeObject(info);
                await Task.Run(() =>
                {
                    var reactEvent = new ReactEvent("FileDownload_Progress");
                    reactEvent.Dispatch(Context, json);
                }).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                logger.Error($"Cannot update download progress: {e}");
            }
        }

        /// <summary>
        /// Reuses FileStatusInfo from the upload status; only the event name and the fields read
        /// differ.
        /// </summary>
        private async Task SendDownloadStatus(bool result, long sent)
        {
            string json;
            try
            {
                var info = new FileStatusInfo(result, downloadFilePath, sent, downloadFileSize);
                json = JsonConvert.SerializeObject(info);
                await Task.Run(() =>
                {
                    var reactEvent = new ReactEvent("FileDownload_Status");
                    reactEvent.Dispatch(Context, json);
                }).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                logger.Error($"Cannot update download status: {e}");
            }
        }
    }
}
