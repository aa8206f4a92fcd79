/*
 * Collects log, crash-dump and other diagnostics files, uploads them one at a time under a shared
 * cancellation flag with weighted progress reporting, then posts the user's summary as a comment.
 * SendReportAsync first normalises the request details. It sends every category except BLUE_DOLBY
 * (compared upper-cased) down the full report path, and BLUE_DOLBY down a path that sends only
 * DolbyReportFileManager's files. Both paths run on a worker thread, go through UploadFiles,
 * delete local files after a successful upload and raise UploadCompletedEvent when done. Start,
 * Stop, Cancel and each send method write the volatile cancelled flag under objectLocker, and
 * UploadFiles reads it before each file.
 */
using SeldaNix.Common.App.Utilities;
using SeldaNix.Diagnostics.Utilities;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.SendReportHandler.Core;
using SeldaNix.SendReportHandler.DTOs;
using SeldaNix.SendReportHandler.Events;
using SeldaNix.SendReportHandler.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using SeldaNix.SendReportHandler.Extensions;
using Newtonsoft.Json.Linq;

namespace SeldaNix.SendReportHandler.Managers
{
    /// <summary>
    /// Holds no files or streams of its own; disposal only stops the manager, so the finalizer path
    /// has nothing to release.
    /// </summary>
    public class ProblemReportManager : IProblemReportManager, IDisposable
    {
        private const string DefaultLoadUploadURL = "https://logupload.example/put-handler.php";
        private const string DefaultClientType = "blue";

        private const string AysIntegrationFieldName = "aysIntegration";
        private const string UserTokenFieldName = "userToken";

        private const int DefaultNumberOfDays = 7;
        private const int DefaultRetryCount = 3;

        /// <summary>
        /// The zip and upload phases share each file's progress share 70/30, and their two weights
        /// add up to 1.0.
        /// </summary>
        private const double ZipTotalWeight = 0.7;
        private const double UploadTotalWeight = 1.0 - ZipTotalWeight;
        /// <summary>
        /// Within a phase, a file's share is 90% by its byte size and 10% by file count. The two
        /// session-level weights below split already-finished files the same way.
        /// </summary>
        private const double ZipFileSizeWeight = 0.9;
        private const double ZipFileWeight = 0.1;
        private const double UploadFileSizeWeight = 0.9;
        private const double UploadFileWeight = 0.1;
        private const double IntraSessionWeight = 0.1;
        private const double SizeWeightedSessionWeight = 0.9;

        private readonly object objectLocker = new object();

        private readonly ILogger logger;

        private LogReportFileManager logReportFileManager;
        private CrashReportFileManager crashReportFileManager;
        private DolbyReportFileManager dolbyReportFileManager;

        /// <summary>
        /// Volatile so worker threads running UploadFiles see a Cancel or Stop made on another
        /// thread without taking the lock.
        /// </summary>
        private volatile bool cancelled;

        public event EventHandler<SendReportProgressEventArgs> ProgressEvent;
        public event EventHandler<SendReportCompletedEventArgs> UploadCompletedEvent;

        public bool IsStarted { get; private set; }

        public SendReportConfiguration Configuration { get; set; }

        /// <summary>
        /// The three file managers are built on first access from the folders in Configuration at
        /// that moment. Later changes to Configuration do not reach a manager that already exists.
        /// </summary>
        private LogReportFileManager LogReportFileManager => logReportFileManager ?? (logReportFileManager = new LogReportFileManager(Configuration.LogsFolder));

        private DolbyReportFileManager DolbyReportFileManager => dolbyReportFileManager ?? (dolbyReportFileManager = new DolbyReportFileManager(Configuration.LogsFolder));

        private CrashReportFileManager CrashReportFileManager => crashReportFileManager ?? (crashReportFileManager = new CrashReportFileManager(Configuration.CrashDumpOutputPath));

        public ProblemReportManager() : this(null)
        {
        }

        public ProblemReportManager(SendReportConfiguration configuration) : this(configuration, null)
        {
        }

        public ProblemReportManager(SendReportConfiguration configuration, ILoggerFacade loggerFacade)
        {
            logger = new LazyLogger<ProblemReportManager>(loggerFacade);
            // A null configuration is replaced with a default one, so Configuration is never null
            // after construction.
            Configuration = configuration ?? new SendReportConfiguration();
        }

        private bool isDisposed;

        private void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls no-ops. The flag is set in finally, so a throwing Stop
            // still marks the object disposed.
            if (isDisposed)
            {
                return;
            }

            try
            {
                // Stop only runs for an explicit Dispose. The finalizer must not call into the
                // logger or other managed objects.
                if (disposing)
                {
                    Stop();
                }
            }
            finally
            {
                isDisposed = true;
            }
        }

        ~ProblemReportManager()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Start()
        {
            // Start clears any earlier cancellation. The send methods do not check IsStarted, so
            // it only gates Stop.
            logger.Info("Starting the problem report manager...");

            lock (objectLocker)
            {
                cancelled = false;
                IsStarted = true;
            }
        }

        public void Stop()
        {
            // Stop does nothing before Start, so it will not set cancelled on a manager that never
            // started.
            if (!IsStarted)
            {
                return;
            }

            logger.Info("Stoping the problem report manager...");

            lock (objectLocker)
            {
                cancelled = true;
                IsStarted = false;
            }
        }

        /// <summary>
        /// Sets only the flag. A file that is already uploading finishes, and UploadFiles stops
        /// before the next file.
        /// </summary>
        public void Cancel()
        {
            logger.Info("Cancelling the active problem report upload...");

            lock (objectLocker)
            {
                cancelled = true;
            }
        }

        public async Task SendReportAsync(DiagnosticsReportDetails details)
        {
            // Cancellation is reset at the start of every send, so a Cancel issued before this
            // call has no effect on it.
            lock (objectLocker)
            {
                cancelled = false;
            }

            // Fills defaults into details in place, so the caller's object carries the normalised
            // values afterwards.
            ValidateAndAdornDiagnosticsReportDetails(details);

            string lowerCaseCategory = details.Category.ToUpperInvariant();

            // Only an upper-cased category equal to BLUE_DOLBY reaches the else branch. For
            // example, "blue_dolby" goes there, while "blue", "other" or the default client type
            // take the full report path.
            if (lowerCaseCategory == "BLUE" || lowerCaseCategory != "BLUE_DOLBY")
            {
                await SendProblemReportAsync(details).ConfigureAwait(false);
            }
            else
            {
                await SendDolbyReportAsync(details);
            }
        }

        public async Task GenerateDxDiagReportAsync()
        {
            lock (objectLocker)
            {
                cancelled = false;
            }

            try
            {
                logger.Info("Generating a DxDiag report...");
                // Any failure is logged and swallowed, so callers cannot tell from the task
                // whether the report was written.
                await SystemDiagnostics.GenerateDxDiagReportAsync(Configuration.LogsFolder, "DxDiag.xml").ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                logger.Error($"Failed to generate DxDiag report - {exception}");
            }
        }

        public async Task DeleteLogsAsync(int days)
        {
            // A negative day count is ignored silently. Zero is passed on to the file manager.
            if (days < 0)
            {
                return;
            }

            logger.Info($"Purging application logs older than {days} days...");
            await LogReportFileManager.DeleteAsync(days).ConfigureAwait(false);
        }

        public async Task DeleteCrashReportsAsync(int days)
        {
            if (days < 0)
            {
                return;
            }

            logger.Info($"Purging crash reports older than {days} days...");
            await CrashReportFileManager.DeleteAsync(days).ConfigureAwait(false);
        }

        private static string GetConfiguredOrDefaultUploadURL()
        {
            // An application setting overrides the built-in default whenever it holds
            // non-whitespace text.
            string uploadUrl = Properties.Settings.Default.LogUploadHostUri;

            if (!string.IsNullOrWhiteSpace(uploadUrl))
            {
                return uploadUrl;
            }

            return DefaultLoadUploadURL;
        }

        private static string GetConfiguredOrDefaultClientType()
        {
            string clientType = Properties.Settings.Default.ProblemReportClientType;

            if (!string.IsNullOrWhiteSpace(clientType))
            {
                return clientType;
            }

            return DefaultClientType;
        }

        private void ValidateAndAdornDiagnosticsReportDetails(DiagnosticsReportDetails details)
        {
            if (details == null)
            {
                return;
            }

            // Each blank field gets a fallback, so the later URI and query building can use these
            // values without null checks.
            if (string.IsNullOrWhiteSpace(details.LogUploadHostUri))
            {
                details.LogUploadHostUri = GetConfiguredOrDefaultUploadURL();
            }

            if (string.IsNullOrWhiteSpace(details.Category))
            {
                details.Category = GetConfiguredOrDefaultClientType();
            }

            if (string.IsNullOrWhiteSpace(details.Identity))
            {
                details.Identity = string.Empty;
            }

            if (string.IsNullOrWhiteSpace(details.TimeStamp))
            {
                details.TimeStamp = DateTimeUtilities.GenerateTimestamp();
            }

            // Days outside 1 to 28 fall back to 7. For example, 0 or 30 becomes 7, while 28 is
            // kept.
            if (details.Days <= 0 || details.Days > 28)
            {
                details.Days = DefaultNumberOfDays;
            }

            // MaxRetries outside 1 to 5 falls back to 3.
            if (details.MaxRetries <= 0 || details.MaxRetries > 5)
            {
                details.MaxRetries = DefaultRetryCount;
            }

            // Runs last, because it may set AysIntegration and UserToken, which the comment upload
            // uses later.
            ValidateAndAdornSummary(details);
        }

        private void ValidateAndAdornSummary(DiagnosticsReportDetails details)
        {
            // A blank summary becomes empty, and UploadComment then skips the comment upload
            // entirely.
            if (string.IsNullOrWhiteSpace(details.Summary))
            {
                details.Summary = string.Empty;
                return;
            }

            try
            {
                // The summary is expected to be a JSON object. Plain text or a JSON array throws
                // here, and the catch below keeps the summary unchanged.
                JObject summaryObject = JObject.Parse(details.Summary);

                bool aysIntegration = summaryObject.Value<bool>(AysIntegrationFieldName);

                string userToken = summaryObject.Value<string>(UserTokenFieldName);

                // The token is removed before the summary is re-serialised, so it is not sent as
                // comment text. It travels only in the Authorization header.
                summaryObject.Remove(UserTokenFieldName);

                details.Summary = summaryObject.ToString(Newtonsoft.Json.Formatting.None);

                // The token is kept only when the summary also asks for aysIntegration. Otherwise
                // it is dropped together with its field.
                if (aysIntegration && !string.IsNullOrWhiteSpace(userToken))
                {
                    details.AysIntegration = true;
                    details.UserToken = userToken;
                }
            }
            catch (Exception exception)
            {
                logger.Info($"Summary validation failed - {exception}");
            }

            // Last guard for text that could not be parsed or cleaned. If the field name still
            // appears anywhere, the whole summary and token are cleared, so no comment is
            // uploaded.
            if (details.Summary.Contains(UserTokenFieldName))
            {
                details.Summary = string.Empty;
                details.UserToken = string.Empty;

                logger.Info("Failed to remove user token from summary");
            }
        }

        private Uri GetUploadCommentRequestUri(DiagnosticsReportDetails details)
        {
            try
            {
                var builder = new UriBuilder(details.LogUploadHostUri);
                // Starts from any query string already in the host URI, so the added parameters
                // are merged with it. The collection's ToString URL-encodes the values.
                var querystring = HttpUtility.ParseQueryString(builder.Query);

                querystring["filename"] = "comment.txt";
                querystring["type"] = details.Category;
                querystring["timestamp"] = details.TimeStamp;
                querystring["email"] = details.Identity;

                // The flag is only added when integration is on; otherwise the parameter is left
                // out, not sent as false.
                if (details.AysIntegration)
                {
                    querystring[AysIntegrationFieldName] = "true";
                }

                builder.Query = querystring.ToString();

                return builder.Uri;
            }
            catch (Exception exception)
            {
                logger.Error($"Failed to construct upload comment request uri - {exception}");
            }

            // Any failure to build the URI, such as a malformed host string, is logged and yields
            // null.
            return null;
        }

        private void UploadComment(DiagnosticsReportDetails details)
        {
            if (cancelled)
            {
                return;
            }

            // A blank summary means nothing to send. ValidateAndAdornSummary turns blank or
            // token-bearing summaries into empty strings.
            if (details == null || string.IsNullOrWhiteSpace(details.Summary))
            {
                return;
            }

            try
            {
                var webRequest = FileUploadWebRequestFactory.Create(GetUploadCommentRequestUri(details), logger);
                if (details.AysIntegration)
                {
                    // The bearer token taken out of the summary JSON goes only in this header.
                    webRequest.Headers.Add("Authorization", $"Bearer {details.UserToken}");
                }

                using (var ms = new MemoryStream(Encoding.ASCII.GetBytes(details.Summary)))
                {
                    // ContentLength must be set before GetRequestStream, because the whole summary
                    // is written in one go.
                    webRequest.ContentLength = ms.Length;

                    using (Stream requestStream = webRequest.GetRequestStream())
                    {
                        ms.CopyTo(requestStream);
                    }
                }

                using (var httpWebResponse = (HttpWebResponse)webRequest.GetResponse())
                {
                    // A non-OK status is only logged. Comment failures never change the report
                    // result.
                    if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    {
                        logger.Error($"Failed to upload problem report comment text - HttpStatusCode [{httpWebResponse.StatusCode}]");
                    }
                }
            }
            catch (Exception exception)
            {
                logger.Error($"Failed to upload problem report comment text - {exception}");
            }
        }

        private async Task SendProblemReportAsync(DiagnosticsReportDetails details)
        {
            lock (objectLocker)
            {
                // Reset again here, so this private path starts uncancelled even when called
                // without SendReportAsync.
                cancelled = false;
            }

            await Task.Run(() =>
            {
                var result = SendReportResult.Failed;
                // Used only to label log entries and the completion event; the files themselves
                // are found through the file managers.
                string diagnosticsReportPath = details.GetReportFileUploadPath();

                try
                {
                    result = SendProblemReportInternal(details, diagnosticsReportPath);
                    if (result == SendReportResult.Success)
                    {
                        // Local logs, crash dumps and the third manager's files are all deleted
                        // only after a fully successful upload. Failed or cancelled sends leave
                        // them for a retry.
                        LogReportFileManager.DeleteAll();
                        CrashReportFileManager.DeleteAll();
                        DolbyReportFileManager.DeleteAll();

                        logger.Info($"The problem report upload for [{diagnosticsReportPath}] has succeeded.");
                    }
                }
                catch (Exception exception)
                {
                    logger.Error($"Failed to upload the problem report for [{details.Category}] - {exception}");
                    result = SendReportResult.Failed;
                }
                finally
                {
                    // Runs on success, failure and cancellation alike, so listeners always see
                    // progress reach 100 followed by exactly one completion event.
                    FireProgressChangedEvent(100);
                    FireUploadCompletedEvent(result, diagnosticsReportPath);
                }
            }).ConfigureAwait(false);
        }

        private SendReportResult SendProblemReportInternal(DiagnosticsReportDetails details, string diagnosticsReportPath)
        {
            if (cancelled)
            {
                return SendReportResult.Cancelled;
            }

            try
            {
                var logReportFiles = LogReportFileManager.GetFiles(details);
                var crashReportFiles = CrashReportFileManager.GetFiles(details);
                var dolbyReportFiles = DolbyReportFileManager.GetFiles(details);
                
                // The three lists are combined into one upload session, so progress and
                // cancellation cover every file together.
                var fileUploads = new List<FileUploadSettings>(logReportFiles).Concat(crashReportFiles).Concat(dolbyReportFiles).ToList();

                logger.Info($"Sending problem report for [{diagnosticsReportPath}] with [{logReportFiles.Count}] log files and [{crashReportFiles.Count}] crash dumps with user comments: {details.Summary}");

                // FireProgressChangedEvent is passed as the callback, so each progress step is
                // raised as ProgressEvent on the worker thread.
                var status = UploadFiles(fileUploads, FireProgressChangedEvent);

                SendReportResult result;

                switch (status.Result)
                {
                    case FileUploadResult.Success:
                        result = SendReportResult.Success;
                        logger.Info("The problem report for [" + diagnosticsReportPath + "] has been sent");
                        break;

                    case FileUploadResult.Cancelled:
                        result = SendReportResult.Cancelled;
                        logger.Warn("The problem report upload for [" + details.Category + "] has been canceled.");
                        break;

                    case FileUploadResult.Failed:
                    default:
                        result = SendReportResult.Failed;
                        logger.Error("The problem report upload for [" + details.Category + "] has failed.");
                        break;
                }

                // A cancelled session skips the comment. A failed session still uploads the
                // comment, and the result stays Failed.
                if (result == SendReportResult.Cancelled)
                {
                    return result;
                }

                UploadComment(details);

                return result;
            }
            catch (Exception exception)
            {
                logger.Error($"Failed to upload the problem report for [{details.Category}] - {exception}");
                return SendReportResult.Failed;
            }
        }

        private async Task SendDolbyReportAsync(DiagnosticsReportDetails details)
        {
            lock (objectLocker)
            {
                // Same reset as in SendProblemReportAsync. This path reports no progress events,
                // only completion.
                cancelled = false;
            }

            await Task.Run(() =>
            {
                var result = SendReportResult.Failed;
                string diagnosticsReportPath = details.GetReportFileUploadPath();

                try
                {
                    result = SendDolbyReportInternal(details, diagnosticsReportPath);
                    if (result == SendReportResult.Success)
                    {
                        // Only this manager's files are removed. Logs and crash dumps are left in
                        // place.
                        DolbyReportFileManager.DeleteAll();
                    }
                }
                catch (Exception exception)
                {
                    logger.Error($"Failed to send the Dolby report - {exception}");
                    result = SendReportResult.Failed;
                }
                finally
                {
                    FireUploadCompletedEvent(result, diagnosticsReportPath);
                }
            }).ConfigureAwait(false);
        }
  
        private SendReportResult SendDolbyReportInternal(DiagnosticsReportDetails details, string diagnosticsReportPath)
        {
            if (cancelled)
            {
                return SendReportResult.Cancelled;
            }

            // Starts as Success, so when there are no files the send counts as successful and the
            // later DeleteAll still runs.
            SendReportResult result = SendReportResult.Success;
            try
            {
                var dolbyReportFiles = DolbyReportFileManager.GetFiles(details);
                if (dolbyReportFiles.Count > 0)
                {
                    logger.Info($"Sending the Dolby report with [{dolbyReportFiles.Count}] files.");
                    // A null progress action means UploadFiles raises no progress for this path.
                    var status = UploadFiles(dolbyReportFiles, null);

                    switch (status.Result)
                    {
                        case FileUploadResult.Success:
                            result = SendReportResult.Success;
                            logger.Info("The Dolby report for [" + details.Category + "] has been sent");
                            break;

                        case FileUploadResult.Cancelled:
                            result = SendReportResult.Cancelled;
                            logger.Warn("The Dolby report upload for [" + details.Category + "] has been cancelled.");
                            break;

                        case FileUploadResult.Failed:
                        default:
                            result = SendReportResult.Failed;
                            logger.Error("The Dolby report upload for [" + details.Category + "] has failed.");
                            break;
                    }

                    if (result == SendReportResult.Cancelled)
                    {
                        return result;
                    }
                }
            }
            catch (Exception exception)
            {
                logger.Error($"Failed to upload files for the Dolby report - {exception}");
                result = SendReportResult.Failed;
            }
            return result;
        }

        private FileUploadSessionStatus UploadFiles(ICollection<FileUploadSettings> filesToUpload, Action<int> progressAction)
        {
            var uploadSessionStatus = new FileUploadSessionStatus();
            // The total uses the original sizes. A missing file makes FileInfo.Length throw, and
            // the caller's catch turns that into a Failed result.
            long bytesToProcess = filesToUpload.Aggregate(0L, (size, file) => size + new FileInfo(file.FilePath).Length);
            long filesToProcess = filesToUpload.Count;
            long bytesProcessed = 0;
            long filesProcessed = 0;
            // The last computed percentage, captured by the zip callback below and re-sent just
            // before compression starts.
            int overallProgress = 0;

            foreach (FileUploadSettings file in filesToUpload)
            {
                // Checked before each file. A cancellation between files ends the session with
                // only the earlier files uploaded.
                if (cancelled)
                {
                    logger.Info("The file upload was explicitly canceled.");
                    uploadSessionStatus.Result = FileUploadResult.Cancelled;
                    return uploadSessionStatus;
                }

                // The source size is read before any compression, so progress stays byte-based on
                // the original files even when zip files are uploaded.
                long sourceFileSize = new FileInfo(file.FilePath).Length;
                bool isCompressed = false;

                // Only files whose lower-cased extension matches the crash dump suffix are
                // compressed, and only when configured. Path.GetExtension includes the leading
                // dot.
                if (Configuration.CompressCrashDumps &&
                    Path.GetExtension(file.FileName).ToLower() == ProblemReportConstants.CrashDumpSuffix)
                {
                    var compressionLevel = Configuration.CrashDumpsCompressionLevel;

                    progressAction?.Invoke(overallProgress);

                    try
                    {
                        string source = file.FilePath;
                        string zipFileName = file.FileName + ".zip";
                        string zipFilePath = file.FilePath + ".zip";
                        Action<double> progressChanged = (progress) =>
                        {
                            // Progress from the zip routine is mapped into this file's zip share,
                            // with upload progress held at 0 until compression finishes.
                            overallProgress = CalculateProgress(filesProcessed, filesToProcess, bytesProcessed, bytesToProcess, sourceFileSize, progress, 0.0);
                            progressAction?.Invoke(overallProgress);
                        };

                        FileUtilities2.ZipFile(source, zipFilePath, true, compressionLevel, progressChanged);

                        // The settings are redirected to the zip only after ZipFile returns. If
                        // compression throws, the original dump is uploaded uncompressed.
                        file.FileName = zipFileName;
                        file.FilePath = zipFilePath;

                        isCompressed = true;
                    }
                    catch (Exception exception)
                    {
                        logger.Error($"Failed to compress the crash dump: {file.FilePath} - {exception}");
                    }
                }

                var fileUploader = new FileUploader(file, logger);
                if (fileUploader.Upload())
                {
                    string uploadedFileInfo = !string.IsNullOrWhiteSpace(file.UploadPath) ? file.UploadPath : file.FileName;

                    logger.Info("The file [" + uploadedFileInfo + "] has been uploaded.");
                    // Compressed files are recorded by their zip path, because the settings were
                    // redirected above.
                    uploadSessionStatus.SuccessfulUploads.Add(file.FilePath);
                }
                else
                {
                    logger.Error("Failed to upload file [" + file.FileName + "].");
                    uploadSessionStatus.FailedUploads.Add(file.FilePath);
                }

                if (isCompressed)
                {
                    try
                    {
                        // Deletes the temporary zip, not the original dump, which remains for the
                        // file manager's DeleteAll.
                        File.Delete(file.FilePath);
                    }
                    catch (Exception exception)
                    {
                        logger.Error($"Failed to delete compressed crash dump file: {file.FilePath} - {exception}");
                    }
                }

                // Marks the current file fully done before adding its bytes to the totals.
                // Example: files of 300 and 700 bytes give 70·0.32 + 30·0.32 = 32 after the first,
                // and 5 + 27 + 47.6 + 20.4 = 100 after the second.
                overallProgress = CalculateProgress(filesProcessed, filesToProcess, bytesProcessed, bytesToProcess, sourceFileSize, 100.0, 100.0);

                progressAction?.Invoke(overallProgress);

                // The totals advance only after the file's final progress is reported, because
                // CalculateProgress treats them as files already finished.
                bytesProcessed += sourceFileSize;
                filesProcessed++;
            }

            // Any single failed file marks the whole session Failed. Otherwise the status keeps
            // the Result it was created with.
            if (uploadSessionStatus.FailedUploads.Any())
            {
                logger.Warn($"File upload has failed - [{uploadSessionStatus.FailedUploads.Count}] files could not be uploaded.");
                uploadSessionStatus.Result = FileUploadResult.Failed;
            }

            return uploadSessionStatus;
        }

        private int CalculateProgress(long filesProcessed, long filesToProcess, long bytesProcessed, long bytesToProcess, long currentFileSize, double currentZipProgress, double currentUploadProgress)
        {
            // Finished files count 10% by number and 90% by bytes. The current file adds its zip
            // and upload shares, each scaled by a 0 to 100 phase value.
            var intraSessionProgress = 100.0 * filesProcessed / filesToProcess;
            var sizeWeightedSessionProgress = 100.0 * bytesProcessed / bytesToProcess;

            var zipProgressWeight = currentZipProgress * ZipTotalWeight * (ZipFileSizeWeight * currentFileSize / bytesToProcess + ZipFileWeight / filesToProcess);
            var uploadProgressWeight = currentUploadProgress * UploadTotalWeight * (UploadFileSizeWeight * currentFileSize / bytesToProcess + UploadFileWeight / filesToProcess);

            // Convert.ToInt32 rounds the weighted sum to the nearest integer. The formula is only
            // called inside the upload loop, so filesToProcess is at least 1.
            return Convert.ToInt32(intraSessionProgress * IntraSessionWeight + sizeWeightedSessionProgress * SizeWeightedSessionWeight + zipProgressWeight + uploadProgressWeight);
        }

        private void FireProgressChangedEvent(int progress)
        {
            // Handlers run synchronously on the calling worker thread, not on the thread that
            // called SendReportAsync.
            ProgressEvent?.Invoke(this, new SendReportProgressEventArgs(progress));
        }

        private void FireUploadCompletedEvent(SendReportResult result, string reportPath)
        {
            // Raised once per send from a finally block, so it also fires after failures and
            // cancellations.
            UploadCompletedEvent?.Invoke(this, new SendReportCompletedEventArgs(result, reportPath));
        }
    }
}
