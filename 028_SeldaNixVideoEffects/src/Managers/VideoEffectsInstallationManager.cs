/*
 * Manages a video effects module kept under the configured data folder: it downloads a zip
 * package, extracts it into a module folder, checks the version in that folder's version.json, and
 * can uninstall it again. During an install the current module folder is moved to a backup folder
 * and the new files are extracted. The backup is moved back if extraction fails, the version check
 * fails or cancellation was requested, and in every case the zip and the backup are deleted
 * afterwards. The ready flag blocks a second install or uninstall while one is running.
 * IsInstalled and Version are re-read from disk after each change.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.VideoEffects.DTOs;

namespace SeldaNix.VideoEffects.Managers
{
    public class VideoEffectsInstallationManager
    {
        private const string RootDirectory = "VideoEffects";
        /// <summary>
        /// Relative to the configured base folder, so the module lives in
        /// &lt;base&gt;\VideoEffects\Module and the backup sits beside it in Module.Backup.
        /// </summary>
        private const string BinaryDirectory = RootDirectory + @"\Module";
        private const string BackupDirectory = RootDirectory + @"\Module.Backup";

        private const string VersionFile = "version.json";

        private readonly ILogger logger;
        private readonly string basePath;

        /// <summary>
        /// Cleared while an install or uninstall runs and set again when it ends; AssertCanInstall
        /// and Uninstall refuse to start while it is false. It is volatile because the async and
        /// Task.Run paths can read and write it on different threads.
        /// </summary>
        private volatile bool ready = true;
        private WebClient webClient;
        /// <summary>
        /// Exists only while an install is running, so CancelInstallation has no effect outside
        /// that window.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;

        public VideoEffectsInstallationManager(VideoEffectsConfiguration configuration)
            : this(configuration, null)
        {
        }

        public VideoEffectsInstallationManager(VideoEffectsConfiguration configuration, ILoggerFacade loggerFacade)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException(nameof(configuration));
            }
            if (String.IsNullOrWhiteSpace(configuration.BaseDataFolder))
            {
                throw new ArgumentNullException(nameof(configuration.BaseDataFolder));
            }

            this.basePath = configuration.BaseDataFolder;
            this.logger = new LazyLogger<VideoEffectsInstallationManager>(loggerFacade);

            // Probes the disk at construction with expectInstalled false, so a missing or
            // unreadable version file at startup is not logged as an error.
            this.CheckInstalled(false);
        }

        public bool IsInstalled { get; private set; }
        public Version Version { get; private set; }

        /// <summary>
        /// Null when nothing is installed; otherwise &lt;base&gt;\VideoEffects\Module.
        /// </summary>
        public string InstallPath => IsInstalled ? this.PathToBinaries : null;

        private string PathToBinaries => Path.Combine(this.basePath, BinaryDirectory);
        private string PathToBackup => Path.Combine(this.basePath, BackupDirectory);
        private string PathToVersion => Path.Combine(this.PathToBinaries, VersionFile);

        /// <summary>
        /// Also used internally by InstallFromUri, which passes a random file name inside the base
        /// folder as the target.
        /// </summary>
        public async Task DownloadAsync(Uri uri, string fileName)
        {
            
            if (uri == null) throw new ArgumentNullException(nameof(uri), "The URI argument is required!");
            if (String.IsNullOrWhiteSpace(fileName)) throw new ArgumentException("Filename value cannot be null or whitespace.", nameof(fileName));

            try
            {
                this.logger.Info("Downloading video effects package...");

                // Only one download is tracked at a time: a client left from an earlier call is
                // disposed and replaced, and CancelDownload acts on the newest one.
                if (this.webClient != null)
                {
                    this.webClient.Dispose();
                    this.webClient = null;
                }

                this.webClient = new WebClient();
                // Uses the system proxy with the current user's default network credentials.
                this.webClient.Proxy = WebRequest.GetSystemWebProxy();
                this.webClient.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                await this.webClient.DownloadFileTaskAsync(uri, fileName);
            }
            catch (Exception e)
            {
                this.logger.Error($"Failed to download video effects package - {e}");
                // Rethrows after logging, so InstallFromUri stops before extraction and the caller
                // sees the download error.
                throw;
            }
        }

        public void CancelDownload()
        {
            this.logger.Info("Cancelling video effects package download...");
            // Does nothing if no download has been started.
            this.webClient?.CancelAsync();
        }

        public async Task InstallAsync(Uri uri, Version version)
        {
            AssertCanInstall(version);

            if (uri == null)
            {
                throw new ArgumentNullException(nameof(uri), "Uri argument is required!");
            }

            // Equality ignores Revision, so a request that differs only in Revision is treated as
            // already installed and returns without downloading.
            if (this.IsInstalled && CompareVersions(this.Version, version))
            {
                this.logger.Info($"Video effects version {version} already installed.");
                return;
            }

            this.cancellationTokenSource = new CancellationTokenSource();
            try
            {
                ready = false;
                await InstallFromUri(uri, version, cancellationTokenSource.Token);
            }
            catch (OperationCanceledException e)
            {
                this.logger.Info("Video Effects installation has been canceled.");
            }
            finally
            {
                // Runs after InstallFromZipFile's own finally has already refreshed the install
                // state and reset ready.
                this.cancellationTokenSource?.Dispose();
                this.cancellationTokenSource = null;
                ready = true;
            }
        }

        /// <summary>
        /// The zip file passed in is deleted when the install attempt finishes, whether it succeeds
        /// or fails. It is kept only when the call returns early because the version is already
        /// installed.
        /// </summary>
        public void Install(string zipFile, Version version)
        {
            AssertCanInstall(version);

            if (String.IsNullOrWhiteSpace(zipFile))
            {
                throw new ArgumentException("Zip file path must be specified.", nameof(zipFile));
            }

            if (this.IsInstalled && CompareVersions(this.Version, version))
            {
                this.logger.Info($"Video effects version {version} already installed.");
                return;
            }

            this.cancellationTokenSource = new CancellationTokenSource();
            try
            {
                ready = false;
                InstallFromZipFile(zipFile, version, cancellationTokenSource.Token);
            }
            catch (OperationCanceledException e)
            {
                this.logger.Info("Video Effects installation has been canceled.");
            }
            finally
            {
                this.cancellationTokenSource?.Dispose();
                this.cancellationTokenSource = null;
                ready = true;
            }
        }

        public async Task InstallAsync(string zipFile, Version version)
        {
            AssertCanInstall(version);
            
            if (String.IsNullOrWhiteSpace(zipFile))
            {
                throw new ArgumentException("Zip file path must be specified.", nameof(zipFile));
            }

            if (this.IsInstalled && CompareVersions(this.Version, version))
            {
                this.logger.Info($"Video effects version {version} already installed.");
                return;
            }

            // The checks above are repeated here so that obvious rejections are thrown on the
            // caller's thread before any work is queued; Install checks again on the thread pool.
            await Task.Run(() => Install(zipFile, version));
        }

        public void CancelInstallation()
        {
            this.cancellationTokenSource?.Cancel();
        }

        public void Uninstall()
        {
            this.logger.Info("Uninstalling video effects...");

            if (!ready)
            {
                throw new InvalidOperationException("Failed to uninstall video effects - installation/uninstall already in progress.");
            }

            ready = false;
            // DeleteDirectory logs and swallows errors, so a failed delete still ends with the
            // success message. IsInstalled is then re-read by CheckInstalled.
            DeleteDirectory(this.PathToBinaries);
            CheckInstalled(false);
            this.logger.Info("Video effects successfully uninstalled");
            ready = true;
        }

        public async Task UninstallAsync()
        {
            await Task.Run(() => Uninstall()).ConfigureAwait(false);
        }

        /// <summary>
        /// Checks version before ready, so a null version throws ArgumentNullException even when an
        /// operation is in progress.
        /// </summary>
        private void AssertCanInstall(Version version)
        {
            if (version == null)
            {
                throw new ArgumentNullException(nameof(version));
            }
            if (!ready)
            {
                throw new InvalidOperationException("Failed to install video effects - installation/uninstall already in progress.");
            }
        }
        private async Task InstallFromUri(Uri uri, Version version, CancellationToken cancellationToken)
        {
            // The URI itself is kept out of the log.
            this.logger.Info(String.Format("Installing video effects with uri[xxx] and version [{0}]...", version));

            string zipFile = null;
            // If cancellation was requested before the download, zipFile stays null.
            // InstallFromZipFile then skips extraction, and DeleteFile ignores the null path.
            if (!cancellationToken.IsCancellationRequested)
            {
                // GetLeftPart(UriPartial.Path) drops the query and fragment, so any token carried
                // in the query string is not logged. Relative URIs are not logged at all.
                this.logger.Info($"Download from uri: {(uri.IsAbsoluteUri ? uri.GetLeftPart(UriPartial.Path) : "[xxx]")}");
                zipFile = CreateUniqueFileName(this.basePath);
                await DownloadAsync(uri, zipFile);
            }

            InstallFromZipFile(zipFile, version, cancellationToken);
        }

        private void InstallFromZipFile(string zipFile, Version version, CancellationToken cancellationToken)
        {
            this.logger.Info($@"Installing video effects with zipfile [{zipFile}] and version [{version}]...");
           
            try
            {
                // Cancellation is only checked here and after extraction. Once extraction has
                // started it runs to the end, and a later cancel causes a rollback in the else
                // branch below.
                if (!cancellationToken.IsCancellationRequested)
                {
                    this.logger.Info("Extract files into " + this.PathToBinaries);
                    // Moves the current module to the backup folder. MoveDirectory rethrows on
                    // failure, and at that point nothing has been extracted yet.
                    Backup();

                    try
                    {
                        DeleteDirectory(this.PathToBinaries);
                        CreateDirectory(this.PathToBinaries);
                        ExtractFiles(zipFile, this.PathToBinaries);
                    }
                    catch
                    {
                        // Rolls back a partial extraction and moves the previous module back
                        // before rethrowing.
                        DeleteDirectory(this.PathToBinaries);
                        Restore();
                        throw;
                    }
                }

                // Passes true so that an unreadable version file after extraction is logged as an
                // error.
                CheckInstalled(true);

                if (!cancellationToken.IsCancellationRequested)
                {
                    Exception exception = null;
                    if (!IsInstalled)
                    {
                        exception = new InvalidOperationException("Failed to install video effects");
                    }
                    // When nothing is installed, Version is null and this check fails as well, so
                    // the ArgumentException replaces the InvalidOperationException set above. A
                    // requested Version built from only two parts has Build -1 and never equals a
                    // version from ReadVersion, whose Build is at least 0.
                    if (!CompareVersions(this.Version, version))
                    {
                        exception = new ArgumentException(String.Format("The requested version {0} doesn't match with installed version {1}", version, this.Version));
                    }
                    if (exception != null)
                    {
                        try
                        {
                            DeleteDirectory(this.PathToBinaries);
                            this.Restore();
                        }
                        catch (Exception e)
                        {
                            this.logger.Error($"Unable to cleanup - {e}");
                        }
                        throw exception;
                    }

                    this.logger.Info("Video effects successfully installed");
                }
                else
                {
                    // Cancelled after extraction: MoveDirectory deletes the new module folder and
                    // moves the backup back into place. If no backup exists, the new files stay.
                    Restore();
                }
            }
            finally
            {
                // Runs on success, failure and cancellation alike: it removes the package, drops
                // any backup that was not restored, and re-reads the install state. This refresh
                // makes IsInstalled and Version match the disk again after a rollback.
                DeleteFile(zipFile);
                DeleteBackup();
                CheckInstalled(false);
                ready = true;
            }
        }

        /// <summary>
        /// Any error while reading or parsing the version file, including a file with no "version"
        /// key, leaves the module reported as not installed. The error is logged only when
        /// expectInstalled is true.
        /// </summary>
        private void CheckInstalled(bool expectInstalled)
        {
            try
            {
                Version version;
                this.IsInstalled = ReadVersion(this.PathToVersion, out version);
                this.Version = version;
            }
            catch (Exception e)
            {
                this.IsInstalled = false;
                this.Version = null;
                
                if (expectInstalled)
                {
                    this.logger.Error($"Failed to verify video effects version - {e}");
                }
            }

            this.logger.Info(this.IsInstalled ? $"Video effects is installed. Version: {this.Version}" : "Video effects is not installed");
        }

        private static bool ReadVersion(string path, out Version version)
        {
            version = null;

            if (!File.Exists(path))
            {
                return false;
            }

            var json = File.ReadAllText(path);
            var parsed = Newtonsoft.Json.Linq.JObject.Parse(json);
            var stringValue = parsed["version"].ToObject<string>();
            var tmpVersion = new Version(stringValue);
            version = new Version(tmpVersion.Major, tmpVersion.Minor, tmpVersion.Build >= 0 ? tmpVersion.Build : 0, tmpVersion.Revision >= 0 ? tmpVersion.Revision : 0);
            
            return true;
        }

        private static bool CompareVersions(Version ver1, Version ver2)
        {
            if (ver1 == null && ver2 == null)
            {
                return true;
            }

            if (ver1 == null || ver2 == null)
            {
                return false;
            }
            
            return ver1.Major == ver2.Major && 
                   ver1.Minor == ver2.Minor && 
                   ver1.Build == ver2.Build;
        }
        private void Backup()
        {
            // Does nothing when no module folder exists, as on a first install.
            MoveDirectory(this.PathToBinaries, this.PathToBackup);
        }

        private void Restore()
        {
            MoveDirectory(this.PathToBackup, this.PathToBinaries);
        }

        private void DeleteBackup()
        {
            DeleteDirectory(this.PathToBackup);
        }

        private static void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Logs and swallows failures. Callers therefore carry on even if files remain, for example
        /// locked files on Windows.
        /// </summary>
        private void DeleteDirectory(string path)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    new DirectoryInfo(path).Delete(true);
                }
            }
            catch (Exception e)
            {
                this.logger.Error($"Unable to delete directory {path} - {e}");
            }
        }

        private void MoveDirectory(string sourcePath, string destPath)
        {
            try
            {
                if (Directory.Exists(sourcePath))
                {
                    // The destination is cleared first because DirectoryInfo.MoveTo fails when the
                    // target already exists; a stale backup or a half-written module folder is
                    // replaced.
                    DeleteDirectory(destPath);
                    new DirectoryInfo(sourcePath).MoveTo(destPath);
                }
            }
            catch (Exception e)
            {
                this.logger.Error($"Unable to move directory {sourcePath} to {destPath} - {e}");
                throw;
            }
        }

        private static string CreateUniqueFileName(string path)
        {
            // Path.GetRandomFileName gives a random 8.3-style name, so concurrent or repeated
            // downloads do not reuse a package file in the base folder.
            return Path.Combine(path, Path.GetRandomFileName());
        }

        private void DeleteFile(string path)
        {
            try
            {
                if (path != null && File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception e)
            {
                this.logger.Error($"Unable to delete file {path} - {e}");
            }
        }

        private static void ExtractFiles(string zipFile, string unzipDir)
        {
            // Extracts into the module folder that InstallFromZipFile has just recreated empty, so
            // no files from the old module can mix in.
            ZipFile.ExtractToDirectory(zipFile, unzipDir);
        }
    }
}
