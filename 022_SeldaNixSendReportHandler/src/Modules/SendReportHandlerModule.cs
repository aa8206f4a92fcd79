using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.ReactExtensions.Abstract;
using SeldaNix.SendReportHandler.Core;
using SeldaNix.SendReportHandler.DTOs;
using SeldaNix.SendReportHandler.Interfaces;
using SeldaNix.SendReportHandler.Properties;
using ReactNative.Bridge;
using ReactNative.Modules.Core;

namespace SeldaNix.SendReportHandler.Modules
{
    /// <summary>
    ///     The native module for sending diagnostic reports and purging old log files.
    /// </summary>
    public sealed class SendReportHandlerModule : ReactNativeModuleEx, ISendReportHandlerModule
    {
        #region Private Constants

        /// <summary>
        /// Files with this suffix belong only to the Dolby report; the problem report skips them
        /// when it uploads and when it purges.
        /// </summary>
        private const string DolbyTextDumpSuffix = "_dolbyTextDump.zip";

        /// <summary>
        /// Used whenever the requested day window is zero, negative or above 28.
        /// </summary>
        private const int DefaultNumberOfDays = 7;

        /// <summary>
        /// Passed to every file upload, so each file is tried at most this many times.
        /// </summary>
        private const int MaxRetryCount = 3;

        #endregion

        #region Private Data Members

        private readonly SendReportConfiguration configuration;

        /// <summary>
        /// Query strings get appended straight to this value, so it must end with a character that
        /// starts or continues a query.
        /// </summary>
        private readonly string logUploadHostUri = Settings.Default.LogUploadHostUri ?? "https://logupload.example/put-handler.php?";

        private readonly string defaultReportCategory = Settings.Default.ProblemReportClientType ?? "blue";

        private readonly ILogger logger = new LazyLogger<SendReportHandlerModule>();

        private readonly object objectLocker = new object();

        /// <summary>
        /// Volatile because upload loops on worker threads poll it without taking the lock.
        /// </summary>
        private volatile bool cancelled;

        #endregion

        #region Module Constructor

        /// <summary>
        ///     Creates a new instance of the [SendReportHandlerModule].
        /// </summary>
        /// <param name="context">
        ///     The instance of the <see cref="ReactContext" />.
        /// </param>
        /// <param name="configuration">
        ///     The module configuration.
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///     Parameter [configuration] is null.
        /// </exception>
        public SendReportHandlerModule(
            ReactContext context,
            SendReportConfiguration configuration)
             : base(context)
        {
            this.configuration = configuration
                ?? throw new ArgumentNullException(
                    nameof(configuration),
                    "Failed to create send report handler package");
        }

        #endregion

        #region IReactNativeModuleEx Methods and Properties

        /// <inheritdoc />
        public override string Name => "SendReportHandlerNativeComponent";

        /// <inheritdoc />
        public override void OnResume()
        {
            logger.Trace("Resuming module...");
            lock (objectLocker)
            {
                // A resume clears the flag that a suspend set, so later uploads are not cancelled
                // straight away.
                this.cancelled = false;
            }

            base.OnResume();
        }

        /// <inheritdoc />
        public override void OnSuspend()
        {
            logger.Trace("Suspending module...");
            lock (objectLocker)
            {
                // Running uploads stop at the next file boundary; the file being sent at the time
                // still finishes.
                this.cancelled = true;
            }

            base.OnSuspend();
        }

        protected override void DestroyModule()
        {
            logger.Info("Destroying module...");
            lock (objectLocker)
            {
                this.cancelled = true;
            }

            base.DestroyModule();
        }

        #endregion

        #region ISendReportHandlerModule Methods and Properties

        /// <inheritdoc />
        [ReactMethod]
        public void cancel()
        {
            lock (objectLocker)
            {
                this.cancelled = true;
            }
        }
      
        /// <inheritdoc />
        [ReactMethod]
        public async void deleteLogs(int days)
        {
            // Skip deletion of all the files.
            if (days < 0)
            {
                return;
            }

            // The delete runs off the bridge thread; any failure is logged and never reaches
            // JavaScript.
            await Task.Run(() =>
                {
                    try
                    {
                        this.logger.Info($"Purging logs older than {days} days...");
                        DeleteFilesOlderThan(configuration.LogsFolder, days);
                    }
                    catch (Exception ex)
                    {
                        this.logger.Error($"Failed to delete log file - {ex}");
                    }
                }).ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <inheritdoc />
        [ReactMethod]
        public async void deleteCrashReports(int days)
        {
            // Skip deletion of all the files.
            if (days < 0)
            {
                return;
            }

            await Task.Run(() =>
            {
                try
                {
                    this.logger.Info($"Purging crash reports older than {days} days...");
                    DeleteFilesOlderThan(configuration.CrashDumpOutputPath, days);
                }
                catch (Exception ex)
                {
                    this.logger.Error($"Failed to delete crash report file - {ex}");
                }
            }).ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <inheritdoc />
        [ReactMethod]
        public void sendReport(DiagnosticsReportDetails details)
        {
            lock (objectLocker)
            {
                // Each new report clears an earlier cancel, so cancel only affects a send already
                // under way.
                this.cancelled = false;
            }

            // Fills in defaults so the switch below never sees a blank category. A null details
            // object is not filled in, and the call on Category then throws on the bridge thread.
            ValidateAndAdornDiagnosticsReportDetails(details);
            // Any category other than the Dolby one, including an unknown one, goes to the problem
            // report path.
            switch (details.Category.ToUpperInvariant())
            {
                default:
                case "BLUE":
                    SendProblemReport(details);
                    break;

                case "BLUE_DOLBY":
                    SendDolbyReport(details);
                    break;
            }
        }

        /// <inheritdoc />
        [ReactMethod]
        public async void generateDxDiag()
        {
            lock (objectLocker)
            {
                this.cancelled = false;
            }

            await Task.Run(() => GenerateDxDiag())
                .ConfigureAwait(continueOnCapturedContext: false);
        }

        #endregion

        #region Private Methods

        /// <summary>
        ///     Indicates if a given path is a directory.
        /// </summary>
        /// <param name="path">
        ///     The directory path.
        /// </param>
        /// <returns>
        ///     The value <c>true</c> if the given path is a directory, else <c>false</c>.
        /// </returns>
        private static bool DoesDirectoryExist(string path)
        {
            // A null or blank path counts as missing, so callers never enumerate the current
            // working directory.
            if (string.IsNullOrWhiteSpace(path))
            {
                return false;
            }

            // If building or checking the DirectoryInfo throws, the path is treated as existing,
            // and the caller's Directory.GetFiles may then throw.
            try
            {
                var directory = new DirectoryInfo(path);
                if (!directory.Exists)
                {
                    return false;
                }
            }
            catch
            {
                // Changes are the path is actually a file... Don't need to log this.
            }

            return true;
        }

        /// <summary>
        ///     Delete the given collection of <see cref="FileInfo" /> objects.
        /// </summary>
        /// <param name="files">
        ///     The collection of files to delete.
        /// </param>
        private static void DeleteFiles(ICollection<FileInfo> files)
        {
            if (files == null || files.Count == 0)
            {
                return;
            }

            // Not much to do in case of error, opting to fail silently.
            foreach (var file in files)
            {
                try
                {
                    file.Delete();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        ///     Delete the given collection of files.
        /// </summary>
        /// <param name="files">
        ///     The collection of files to delete.
        /// </param>
        private static void DeleteFiles(ICollection<string> files)
        {
            if (files == null || files.Count == 0)
            {
                return;
            }

            // Not much to do in case of error, opting to fail silently.
            foreach (var file in files)
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        ///     Deletes the files in the given directory that were last written before the given number of days.
        /// </summary>
        /// <param name="path">
        ///     The directory path.
        /// </param>
        /// <param name="days">
        ///     The number of days.
        /// </param>
        private static void DeleteFilesOlderThan(string path, int days)
        {
            if (days < 0 || !DoesDirectoryExist(path))
            {
                return;
            }

            var allFilesInPath = Directory.GetFiles(path);
            // Compares the file's write date at midnight with now minus the given days. With days
            // = 7, a file written eight days ago at 23:00 is deleted, and one written exactly
            // seven days ago is kept.
            var filesToDelete = allFilesInPath.Where(x => File.GetLastWriteTime(x).Date < DateTimeOffset.Now.AddDays(-days)).ToList();
            DeleteFiles(filesToDelete);
        }

        /// <summary>
        ///     Generates a timestamp for use when uploading files for the problem report.
        /// </summary>
        /// <returns>
        ///     A generated timestamp.
        /// </returns>
        private static string GenerateTimestamp()

        {
            var epoch = DateTimeOffset.Parse("1970-01-01T00:00:00Z");
            // Whole seconds since the Unix epoch, cut down rather than rounded, so two reports in
            // the same second get the same timestamp.
            return ((long)(DateTimeOffset.Now - epoch).TotalSeconds).ToString();
        }

        /// <summary>
        /// Builds the folder name that groups one Dolby dump on the server. A missing identity
        /// becomes "0000", and a missing call id becomes an all-zero id.
        /// </summary>
        private static string MakeDolbyFileIdentityString(string identity, string file)
        {
            var callGuid = ParseCallGuidFromFile(file);
            if (!string.IsNullOrWhiteSpace(identity) && !string.IsNullOrWhiteSpace(callGuid))
            {
                return $"{identity}_{callGuid}";
            }

            if (string.IsNullOrWhiteSpace(identity) && !string.IsNullOrWhiteSpace(callGuid))
            {
                return $"0000_{callGuid}";
            }

            if (!string.IsNullOrWhiteSpace(identity) && string.IsNullOrWhiteSpace(callGuid))
            {
                return $"{identity}_00000000-0000-0000-0000-000000000000_000000000";
            }

            return "0000_00000000-0000-0000-0000-000000000000_000000000";
        }

        private static string ParseCallGuidFromFile(string file)
        {
            if (string.IsNullOrWhiteSpace(file))
            {
                return string.Empty;
            }

            // Takes the text before the first underscore as the call id; a name with no underscore
            // is returned whole.
            var parts = file.Split('_');
            if (parts.Length < 1)
            {
                return string.Empty;
            }

            return parts[0];
        }

        /// <summary>
        ///     Validates the given <see cref="DiagnosticsReportDetails" /> and adjusts the parameters accordingly.
        /// </summary>
        /// <param name="details">
        ///     The <see cref="DiagnosticsReportDetails" /> object.
        /// </param>
        private void ValidateAndAdornDiagnosticsReportDetails(DiagnosticsReportDetails details)
        {
            if (details == null)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(details.Category))
            {
                details.Category = defaultReportCategory;
            }

            if (string.IsNullOrWhiteSpace(details.Identity))
            {
                details.Identity = string.Empty;
            }

            if (string.IsNullOrWhiteSpace(details.TimeStamp))
            {
                details.TimeStamp = GenerateTimestamp();
            }

            if (string.IsNullOrWhiteSpace(details.Summary))
            {
                details.Summary = string.Empty;
            }

            // Keeps the look-back window between 1 and 28 days; for example, 0 or 30 both become
            // 7.
            if (details.Days <= 0 || details.Days > 28)
            {
                details.Days = DefaultNumberOfDays;
            }
        }

        /// <summary>
        ///     Builds the web request endpoint query string for a file upload.
        /// </summary>
        /// <param name="filename">
        ///     The name of the file.
        /// </param>
        /// <param name="type">
        ///     The type being uploaded - "problem_report", "crash_report", "dxdiag".
        /// </param>
        /// <param name="timestamp">
        ///     The timestamp.
        /// </param>
        /// <param name="email">
        ///     The email address of the logged-in user.
        /// </param>
        /// <returns>
        ///     The upload endpoint with the query string.
        /// </returns>
        private string ToQueryString(
            string filename,
            string type,
            string timestamp,
            string email)
        {
            // An empty collection from ParseQueryString URL-encodes its values when turned into
            // text, so an email with '@' or '+' arrives intact.
            var result = HttpUtility.ParseQueryString(string.Empty);
            result["filename"] = filename;
            result["type"] = type;
            result["timestamp"] = timestamp;
            result["email"] = email;

            return logUploadHostUri + result;
        }

        /// <summary>
        ///     Causes the JavaScript module to envoke the [SendReportHandler_ProgressChanged'] event callback.
        /// </summary>
        /// <param name="progress">
        ///     The report progress.
        /// </param>
        private void ProgressChanged(int progress)
        {
            SendEvent("SendReportHandler_ProgressChanged", progress);
        }

        /// <summary>
        ///     Emit an event from the native module to JavaScript Modules.
        /// </summary>
        /// <param name="eventName">
        ///     The event name.
        /// </param>
        /// <param name="parameters">
        ///     The event parameters.
        /// </param>
        private void SendEvent(string eventName, object parameters)
        {
            Context.GetJavaScriptModule<RCTDeviceEventEmitter>()
                   .emit(eventName, parameters);
        }

        /// <summary>
        ///     Signals the JavaScript Module that the diagnostic files have been uploaded.
        /// </summary>
        /// <param name="result">
        ///     The report upload result.
        /// </param>
        /// <param name="diagnosticsReportPath">
        ///     The path to the diagnostic report on BlueHouse.
        /// </param>
        private void SendReportUploadedEvent(SendReportResult result, string diagnosticsReportPath)
        {
            // Failed is also reported as "showCancelled"; a failure is told apart only by the
            // extra LogsUploadFailed event.
            var resultParam = result == SendReportResult.Success ? "showSuccess" : "showCancelled";
            SendEvent("SendReportHandler_LogsUploaded", resultParam);
            if (result == SendReportResult.Failed)
            {
                SendEvent("SendReportHandler_LogsUploadFailed", null);
            }
        }

        /// <summary>
        ///     Generate the DxDiag file
        /// </summary>
        private void GenerateDxDiag()
        {
            try
            {
                var directory = new DirectoryInfo(configuration.LogsFolder);
                if (!directory.Exists)
                {
                    return;
                }

                // Writes into the logs folder, so the next problem report picks up DxDiag.xml with
                // the other logs.
                var filePath = Path.GetFullPath(Path.Combine(configuration.LogsFolder, "DxDiag.xml"));
                var dxDiagProcess = new Process
                {
                    StartInfo =
                    {
                        UseShellExecute = false,
                        FileName = "DxDiag.exe",
                        CreateNoWindow = true,
                        Arguments = "/x \"" + filePath + "\""
                    }
                };

                dxDiagProcess.Start();
                // Waits ten seconds at most. If the tool is still running after that, it is not
                // stopped, and the file may be incomplete when it is uploaded.
                dxDiagProcess.WaitForExit(10000); // 10 second timeout...
            }
            catch (Exception ex)
            {
                this.logger.Error($"Failed to generate DxDiag - {ex}");
            }
        }

        /// <summary>
        ///     Sends a problem report to UploadTron.
        /// </summary>
        private void SendProblemReport(DiagnosticsReportDetails details)
        {
            lock (objectLocker)
            {
                this.cancelled = false;
            }

            // Not awaited; sendReport returns at once and JavaScript learns the outcome only
            // through events.
            Task.Run(() =>
            {
                var result = SendReportResult.Failed;
                var diagnosticsReportPath = GetDiagnosticsReportPath(details);
                try
                {
                    result = SendProblemReportInternal(details, diagnosticsReportPath);
                    if (result == SendReportResult.Success)
                    {
                        // Local logs are removed only after every file uploaded, so a failed or
                        // cancelled report can be sent again.
                        DeleteProblemReportFiles();
                        this.logger.Info($"The problem report upload for [{diagnosticsReportPath}] has succeeded.");
                    }
                }
                catch (Exception ex)
                {
                    this.logger.Error($"Failed to upload the problem report for [{details.Category}] - {ex}");
                    result = SendReportResult.Failed;
                }
                finally
                {
                    // In the finally block, so the UI always reaches 100 percent and gets a result
                    // event, even after an exception.
                    ProgressChanged(100);
                    SendReportUploadedEvent(result, diagnosticsReportPath);
                }
            }).ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        ///     Sends a problem report to UploadTron.
        /// </summary>
        /// <param name="details">
        ///     The problem report details;
        /// </param>
        /// <param name="diagnosticsReportPath">
        ///     The path to the diagnostic report on BlueHouse.
        /// </param>
        private SendReportResult SendProblemReportInternal(DiagnosticsReportDetails details, string diagnosticsReportPath)
        {
            if (cancelled)
            {
                return SendReportResult.Cancelled;
            }

            var result = SendReportResult.Success;
            try
            {
                var filesToUpload = GetProblemReportFiles(configuration.LogsFolder, details);
                this.logger.Info(
                    $"Sending problem report for [{diagnosticsReportPath}] with [{filesToUpload.Count}] files and user comments: {details.Summary}");
                var uploadStatus = UploadFiles(filesToUpload, ProgressChanged);
                switch (uploadStatus.Result)
                {
                    default:
                    case FileUploadResult.Failed:
                        result = SendReportResult.Failed;
                        this.logger.Error($"The problem report upload for [{details.Category}] has failed.");
                        break;

                    case FileUploadResult.Success:
                        result = SendReportResult.Success;
                        this.logger.Info($"The problem report for [{diagnosticsReportPath}] has been sent");
                        break;

                    case FileUploadResult.Cancelled:
                        result = SendReportResult.Cancelled;
                        this.logger.Warn($"The problem report upload for [{details.Category}] has been cancelled.");
                        break;
                }

                // A cancelled upload skips the comment; a failed one still sends it.
                if (result == SendReportResult.Cancelled)
                {
                    return result;
                }

                UploadComment(details);                
            }
            catch (Exception ex)
            {
                this.logger.Error($"Failed to upload the problem report for [{details.Category}] - {ex}");
                result = SendReportResult.Failed;
            }

            return result;
        }

        /// <summary>
        ///     Gets a collection of <see cref="FileUploadSettings" /> associated with the given
        ///     <see cref="DiagnosticsReportDetails" />.
        /// </summary>
        /// <param name="path">
        ///     The path to the directory containing the reports.
        /// </param>
        /// <param name="details">
        ///     The <see cref="DiagnosticsReportDetails" /> object describing the reports.
        /// </param>
        /// <returns>
        ///     The collection of <see cref="FileUploadSettings" /> transformed from the <see cref="DiagnosticsReportDetails" />.
        /// </returns>
        private IList<FileUploadSettings> GetProblemReportFiles(string path, DiagnosticsReportDetails details)
        {
            if (!DoesDirectoryExist(path))
            {
                this.logger.Error($"Failed to get log files from directory [{path}] - Directory does not exist...");
                return new List<FileUploadSettings>();
            }

            var allFilesInPath = Directory.GetFiles(path);
            var validFiles = allFilesInPath
                .Where(x => File.GetLastWriteTime(x).Date > DateTimeOffset.Now.AddDays(-details.Days)
                            && !x.EndsWith(DolbyTextDumpSuffix, StringComparison.OrdinalIgnoreCase)).ToList();
            return GetFilesToUpload(validFiles, "text/plain", details);
        }

        /// <summary>
        ///     Delete log files from the report that do not have thevDolby text dump suffix.
        /// </summary>
        private void DeleteProblemReportFiles()
        {
            var path = configuration.LogsFolder;
            try
            {
                var directory = new DirectoryInfo(path);
                if (!directory.Exists)
                {
                    this.logger.Error($"Failed to purge files from directory [{path}]- Directory does not exist");
                    return;
                }

                var fileInfos = directory.GetFiles();
                // Deletes every non-Dolby file in the folder, including any that were older than
                // the window and were not uploaded.
                var filesToDelete =
                    fileInfos.Where(x => !x.Name.EndsWith(DolbyTextDumpSuffix, StringComparison.OrdinalIgnoreCase))
                        .ToList();
                DeleteFiles(filesToDelete);
            }
            catch (Exception ex)
            {
                this.logger.Error($"Failed to purge files from directory [{path}]- {ex}");
            }
        }

        /// <summary>
        ///     Sends a Dolby report to UploadTron.
        /// </summary>
        private void SendDolbyReport(DiagnosticsReportDetails details)
        {
            lock (objectLocker)
            {
                this.cancelled = false;
            }

            Task.Run(() =>
            {
                var result = SendReportResult.Failed;
                var diagnosticsReportPath = GetDiagnosticsReportPath(details);
                try
                {
                    result = SendDolbyReportInternal(details, diagnosticsReportPath);
                    if (result == SendReportResult.Success)
                    {
                        // Deletes Dolby dumps only after a full success, so failed ones stay for a
                        // retry.
                        DeleteDolbyFiles();
                    }
                }
                catch (Exception ex)
                {
                    this.logger.Error($"Failed to send the Dolby report - {ex}");
                    result = SendReportResult.Failed;
                }
                finally
                {
                    // No progress events here: the Dolby path passes a null progress action.
                    SendReportUploadedEvent(result, diagnosticsReportPath);
                }
            }).ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        ///     Sends a Dolby report to UploadTron.
        /// </summary>
        /// <param name="details">
        ///     The problem report details;
        /// </param>
        /// <param name="diagnosticsReportPath">
        ///     The path to the diagnostic report on BlueHouse.
        /// </param>
        private SendReportResult SendDolbyReportInternal(DiagnosticsReportDetails details, string diagnosticsReportPath)
        {
            if (cancelled)
            {
                return SendReportResult.Cancelled;
            }

            var result = SendReportResult.Success;
            try
            {
                var filesToUpload = GetDolbyReportFiles(configuration.LogsFolder, details);
                // Finding no dumps counts as success, so the UI shows success and the delete step
                // runs on an empty set.
                if (filesToUpload.Count <= 0)
                {
                    return result;
                }

                this.logger.Info($"Sending the Dolby report with [{filesToUpload.Count}] files.");
                var uploadStatus = UploadFiles(filesToUpload, null);
                switch (uploadStatus.Result)
                {
                    default:
                    case FileUploadResult.Failed:
                        result = SendReportResult.Failed;
                        this.logger.Error($"The Dolby report upload for [{details.Category}] has failed.");
                        break;

                    case FileUploadResult.Success:
                        result = SendReportResult.Success;
                        this.logger.Info($"The Dolby report for [{details.Category}] has been sent");
                        break;

                    case FileUploadResult.Cancelled:
                        result = SendReportResult.Cancelled;
                        this.logger.Warn($"The Dolby report upload for [{details.Category}] has been cancelled.");
                        break;
                }

                if (result == SendReportResult.Cancelled)
                {
                    return result;
                }
            }
            catch (Exception ex)
            {
                this.logger.Error($"Failed to upload files for the Dolby report - {ex}");
                result = SendReportResult.Failed;
            }

            return result;
        }

        /// <summary>
        ///     Gets a collection of <see cref="FileUploadSettings" /> associated with the given
        ///     <see cref="DiagnosticsReportDetails" /> for Dolby Dump.
        /// </summary>
        /// <param name="path">
        ///     The path to the directory containing the reports.
        /// </param>
        /// <param name="details">
        ///     The <see cref="DiagnosticsReportDetails" /> object describing the reports.
        /// </param>
        /// <returns>
        ///     The collection of <see cref="FileUploadSettings" /> transformed from the
        ///     <see cref="DiagnosticsReportDetails" />.
        /// </returns>
        private IList<FileUploadSettings> GetDolbyReportFiles(string path, DiagnosticsReportDetails details)
        {
            if (!DoesDirectoryExist(path) || details == null)
            {
                this.logger.Error($"Failed to get log files from directory [{path}] - Directory does not exist...");
                return new List<FileUploadSettings>();
            }


            var filesToUpload = new List<FileUploadSettings>();
            var allFilesInPath = Directory.GetFiles(path);
            var validFiles = allFilesInPath
                .Where(x => File.GetLastWriteTime(x).Date > DateTimeOffset.Now.AddDays(-details.Days)
                            && x.EndsWith(DolbyTextDumpSuffix, StringComparison.OrdinalIgnoreCase)).ToList();
            if (!validFiles.Any())
            {
                return filesToUpload;
            }

            var builder = new FileUploadSettingsBuilder()
                .WithBaseUri(logUploadHostUri)
                .WithContentType("application/zip")
                .WithCategory(details.Category)
                .WithMaxRetries(MaxRetryCount);
            foreach (var filePath in validFiles)
            {
                // Build is called again for each file so every setting is a separate object whose
                // per-file fields can be set.
                var setting = builder.Build();
                var fileName = Path.GetFileName(filePath);
                setting.Identity = MakeDolbyFileIdentityString(details.Identity, fileName);
                setting.FilePath = filePath;
                setting.FileName = fileName;
                // Groups each dump under its own identity and call id, not under the report
                // timestamp.
                setting.UploadPath = $"{setting.Category}/{setting.Identity}/{setting.FileName}";
                filesToUpload.Add(setting);
            }

            return filesToUpload;
        }

        /// <summary>
        ///     Delete log files that have the Dolby text dump suffix.
        /// </summary>
        private void DeleteDolbyFiles()
        {
            var path = configuration.LogsFolder;
            try
            {
                var directory = new DirectoryInfo(path);
                if (!directory.Exists)
                {
                    this.logger.Error($"Failed to purge files from directory [{path}]- Directory does not exist");
                    return;
                }

                var fileInfos = directory.GetFiles();
                var filesToDelete =
                    fileInfos.Where(x => x.Name.EndsWith(DolbyTextDumpSuffix, StringComparison.OrdinalIgnoreCase))
                        .ToList();
                DeleteFiles(filesToDelete);
            }
            catch (Exception ex)
            {
                this.logger.Error($"Failed to purge dolby files from directory [{path}]- {ex}");
            }
        }

        /// <summary>
        ///     Sends one or more files to UploadTrone.
        /// </summary>
        /// <param name="filesToUpload">
        ///     The collection of <see cref="FileUploadSettings" /> objects describing the reports.
        /// </param>
        /// <param name="progressAction">
        ///     The delegate funtion to notify about progress.
        /// </param>
        /// <returns>
        ///     The result of the file upload.
        /// </returns>
        private FileUploadSessionStatus UploadFiles(ICollection<FileUploadSettings> filesToUpload,
            Action<int> progressAction)
        {
            var progress = 0;
            var status = new FileUploadSessionStatus();
            foreach (var settings in filesToUpload)
            {
                // Checked once before each file, so a cancel takes effect between files, never
                // during one.
                if (cancelled)
                {
                    logger.Info("The file upload was explicitly cancelled.");
                    status.Result = FileUploadResult.Cancelled;
                    return status;
                }

                var fileUploader = new FileUploader(settings, logger);
                if (fileUploader.Upload())
                {
                    var uploadIndex = !string.IsNullOrWhiteSpace(settings.UploadPath) ? settings.UploadPath : settings.FileName;
                    logger.Info($"The file [{uploadIndex}] has been uploaded.");
                    status.SuccessfulUploads.Add(settings.FilePath);
                }
                else
                {
                    logger.Error($"Failed to upload file [{settings.FileName}].");
                    status.FailedUploads.Add(settings.FilePath);
                }

                if (progressAction != null)
                {
                    // Reports progress before counting the current file. With 4 files the values
                    // are 0, 25, 50 and 75; the caller's finally sends 100.
                    progressAction(progress++ * 100 / filesToUpload.Count);
                }
            }

            // One failed file fails the whole session; files that already uploaded stay recorded
            // in SuccessfulUploads.
            if (status.FailedUploads.Any())
            {
                logger.Warn($"File upload has failed - [{status.FailedUploads.Count}] files could not be uploaded.");
                status.Result = FileUploadResult.Failed;
            }

            return status;
        }

        /// <summary>
        ///     Uploads the comment associated with the given report.
        /// </summary>
        /// <param name="details">
        ///     The <see cref="DiagnosticsReportDetails" /> associated with the log files.
        /// </param>
        private void UploadComment(DiagnosticsReportDetails details)
        {
            if (this.cancelled)
            {
                return;
            }

            // Nothing we can really do here. Not required - so fail silently....
            if (details == null || string.IsNullOrWhiteSpace(details.Summary))
            {
                return;
            }

            try
            {
                var request = FileUploadWebRequestFactory.Create(
                    ToQueryString("comment.txt", details.Category, details.TimeStamp, details.Identity),
                    logger);

                // ASCII encoding turns any character outside ASCII in the user's comment into '?'.
                using (var memoryStream = new MemoryStream(Encoding.ASCII.GetBytes(details.Summary)))
                {
                    // The length is set before the request stream is opened, because the request
                    // needs it before the body is written.
                    request.ContentLength = memoryStream.Length;
                    using (var stream = request.GetRequestStream())
                    {
                        memoryStream.CopyTo(stream);
                    }
                }

                // With HttpWebRequest, most non-success statuses throw here and are caught below,
                // so the status check mostly covers other 2xx and 3xx codes.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        this.logger.Error($"Failed to upload problem report comment text - HttpStatusCode [{response.StatusCode}]");
                    }
                }
            }
            catch (Exception ex)
            {
                this.logger.Error($"Failed to upload problem report comment text - {ex}");
            }
        }

        /// <summary>
        ///     Transform a collection of file paths to
        ///     a collection of <see cref="FileUploadSettings" /> objects.
        /// </summary>
        /// <param name="files">
        ///     The collection of files to transform.
        /// </param>
        /// <param name="contentType">
        ///     The MIME content type for the files.
        /// </param>
        /// <param name="details">
        ///     The <see cref="DiagnosticsReportDetails" /> object describing the report.
        /// </param>
        /// <returns>
        ///     The collection of <see cref="FileUploadSettings" /> objects.
        /// </returns>
        private IList<FileUploadSettings> GetFilesToUpload(
            IList<string> files,
            string contentType,
            DiagnosticsReportDetails details)
        {
            var filesToUpload = new List<FileUploadSettings>();
            if (!files.Any() || details == null)
            {
                return filesToUpload;
            }

            var diagnosticsReportPath = GetDiagnosticsReportPath(details);

            var builder = new FileUploadSettingsBuilder()
                .WithBaseUri(logUploadHostUri)
                .WithContentType(contentType)
                .WithCategory(details.Category)
                .WithIdentity(details.Identity)
                .WithTimeStamp(details.TimeStamp)
                .WithMaxRetries(MaxRetryCount);

            foreach (var file in files)
            {
                var setting = builder.Build();
                setting.FilePath = file;
                setting.FileName = Path.GetFileName(file);
                // Uses the same path as the result event, so every file of one report lands in one
                // server folder.
                setting.UploadPath = $"{diagnosticsReportPath}/{setting.FileName}";

                filesToUpload.Add(setting);
            }

            return filesToUpload;
        }

        /// <summary>
        ///     Gets the diagnostics report path.
        /// </summary>
        /// <param name="details">
        ///     The <see cref="DiagnosticsReportDetails" />.
        /// </param>
        /// <returns>
        ///     The path to the associated report on BlueHouse.
        /// </returns>
        private string GetDiagnosticsReportPath(DiagnosticsReportDetails details)
        {
            if (details == null)
            {
                return string.Empty;
            }

            // A blank identity is left out of the path instead of leaving an empty segment.
            if (string.IsNullOrWhiteSpace(details.Identity))
            {
                return $"{details.Category}/{details.TimeStamp}";
            }

            return $"{details.Category}/{details.Identity}/{details.TimeStamp}";
        }

        #endregion
    }
}
