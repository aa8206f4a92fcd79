/*
 * Installs, verifies and removes a per-user video effects module under the configured base folder,
 * keeping IsInstalled and Version in step with a version.json file inside the module folder.
 * Installs come from a downloaded or local zip: the current module is moved to a backup folder,
 * the zip is extracted into a cleared module folder, and the result is checked against the
 * requested version, with the backup moved back on failure or cancellation. A volatile ready flag
 * rejects a new install or uninstall while one is running, and a per-install cancellation token is
 * polled between steps rather than interrupting extraction.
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
using SeldaNix.VideoEffects.Interfaces;

namespace SeldaNix.VideoEffects.Managers
{
    public class VideoEffectsUserInstallationManager : IVideoEffectsInstallationManager
    {
        #region private constants

        /// <summary>
        /// All three folders sit under basePath: Module holds the live install, and Module.Backup
        /// holds the previous install only while a new one is being applied.
        /// </summary>
        private const string RootDirectory = "VideoEffects";
        private const string BinaryDirectory = RootDirectory + "\\Module";
        private const string BackupDirectory = RootDirectory + "\\Module.Backup";

        #endregion

        #region private fields

        /// <summary>
        /// The presence and content of this file inside Module decide IsInstalled and Version.
        /// </summary>
        private const string VersionFile = "version.json";
        private readonly ILogger logger;
        private readonly string basePath;

        // We want to volatile here, so that the other threads can get reflect changes in this bool.
        private volatile bool ready = true;

        /// <summary>
        /// Replaced on every download, so CancelDownload only reaches the most recent client.
        /// </summary>
        private WebClient webClient;
        /// <summary>
        /// Set for each install and disposed and cleared when it ends; CancelInstallation does
        /// nothing while it is null.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;

        #endregion

        #region constructor
        
        /// <summary>
        /// Constructs an instance of video effects installation manager.
        /// </summary>
        /// <param name="configuration">The target folder for installation of modules</param>
        /// <exception cref="ArgumentNullException"></exception>
 
        public VideoEffectsUserInstallationManager(VideoEffectsConfiguration configuration) : this(configuration, null)
        {
            
        }

        /// <summary>
        /// Constructs an instance of video effects installation manager.
        /// </summary>
        /// <param name="configuration">The target folder for installation of modules</param>
        /// <param name="loggerFacade">The logger to be used by this manager</param>
        /// <exception cref="ArgumentNullException"></exception>
        public VideoEffectsUserInstallationManager(VideoEffectsConfiguration configuration, ILoggerFacade loggerFacade)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }

            // A blank or whitespace-only folder is rejected, since every path here is combined
            // from it.
            if (string.IsNullOrWhiteSpace(configuration.BaseDataFolder))
            {
                throw new ArgumentNullException("BaseDataFolder");
            }

            basePath = configuration.BaseDataFolder;

            // The one-argument constructor passes a null facade here.
            logger = new LazyLogger<VideoEffectsUserInstallationManager>(loggerFacade);

            // Loads the state already on disk; expectInstalled false keeps a failed read from
            // being logged as an error.
            CheckInstalled(expectInstalled: false);
        }

        #endregion

        #region public properties

        /// <summary>
        /// Indicates whether video effects is installed by user.
        /// </summary>
        public bool IsInstalled { get; private set; }

        /// <summary>
        /// Indicates whether video effects is installed for the machine.
        /// </summary>
        public bool IsInstalledPerMachine => false;

        /// <summary>
        /// Current version of installed video effects.
        /// </summary>
        public Version Version { get; private set; }

        /// <summary>
        /// Gets the installed path of video effects module
        /// This is a valid path only when IsInstalled returns true
        /// </summary>
        public string InstallPath => IsInstalled ? PathToBinaries : null;

        #endregion

        #region private properties

        /// <summary>
        /// With a base folder D, the binaries live in D\VideoEffects\Module and the version file in
        /// D\VideoEffects\Module\version.json.
        /// </summary>
        private string PathToBinaries => Path.Combine(basePath, BinaryDirectory);
        private string PathToBackup => Path.Combine(basePath, BackupDirectory);
        private string PathToVersion => Path.Combine(PathToBinaries, VersionFile);

        #endregion
        
        #region Download

        /// <summary>
        /// Downloads the file through the system proxy with the current user's network credentials;
        /// any failure is logged and rethrown unchanged.
        /// </summary>
        public async Task DownloadAsync(Uri uri, string fileName)
        {
            if (uri == null)
            {
                throw new ArgumentNullException(nameof(uri), "The URI argument is required!");
            }

            if (string.IsNullOrWhiteSpace(fileName))
            {
                throw new ArgumentException("Filename value cannot be null or whitespace.", nameof(fileName));
            }

            try
            {
                logger.Info("Downloading video effects package...");

                // A client left from an earlier download is disposed before its replacement is
                // created.
                if (webClient != null)
                {
                    webClient.Dispose();
                    webClient = null;
                }

                webClient = new WebClient();
                webClient.Proxy = WebRequest.GetSystemWebProxy();
                webClient.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;

                await webClient.DownloadFileTaskAsync(uri, fileName);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to download video effects package - {e}");
                throw;
            }
        }

        public void CancelDownload()
        {
            logger.Info("Cancelling video effects package download...");
            // Does nothing when no download has started.
            webClient?.CancelAsync();
        }

        #endregion
        
        #region Install
        
        /// <summary>
        /// Checks run in order: null version and busy state, then the URI, then an
        /// already-installed match, which returns without downloading.
        /// </summary>
        public async Task InstallAsync(Uri uri, Version version)
        {
            AssertCanInstall(version);

            if (uri == null)
            {
                throw new ArgumentNullException(nameof(uri), "Uri argument is required!");
            }

            if (IsInstalled && VideoEffectsVersionHelper.CompareVersions(this.Version, version))
            {
                logger.Info($"Video effects version {version} already installed.");
                return;
            }

            cancellationTokenSource = new CancellationTokenSource();

            try
            {
                // Cleared before the work starts, so a concurrent install or uninstall call fails
                // in AssertCanInstall or Uninstall.
                ready = false;
                await InstallFromUri(uri, version, cancellationTokenSource.Token);
            }
            catch (OperationCanceledException)
            {
                // Cancellation is logged and swallowed; any other exception reaches the caller
                // after the finally block resets state.
                logger.Info("Video Effects installation has been canceled.");
            }
            finally
            {
                // Runs on success, cancellation and failure alike, so the manager becomes ready
                // again and a later CancelInstallation finds no stale source.
                cancellationTokenSource?.Dispose();
                cancellationTokenSource = null;
                ready = true;
            }
        }

        public void Install(string zipFile, Version version)
        {
            AssertCanInstall(version);

            if (string.IsNullOrWhiteSpace(zipFile))
            {
                throw new ArgumentException("Zip file path must be specified.", nameof(zipFile));
            }

            if (IsInstalled && VideoEffectsVersionHelper.CompareVersions(this.Version, version))
            {
                logger.Info($"Video effects version {version} already installed.");
                return;
            }

            cancellationTokenSource = new CancellationTokenSource();

            try
            {
                ready = false;
                InstallFromZipFile(zipFile, version, cancellationTokenSource.Token);
            }
            catch (OperationCanceledException)
            {
                logger.Info("Video Effects installation has been canceled.");
            }
            finally
            {
                cancellationTokenSource?.Dispose();
                cancellationTokenSource = null;
                ready = true;
            }
        }

        public async Task InstallAsync(string zipFile, Version version)
        {
            AssertCanInstall(version);

            if (string.IsNullOrWhiteSpace(zipFile))
            {
                throw new ArgumentException("Zip file path must be specified.", nameof(zipFile));
            }

            if (IsInstalled && VideoEffectsVersionHelper.CompareVersions(this.Version, version))
            {
                logger.Info($"Video effects version {version} already installed.");
                return;
            }

            // The same checks run again inside Install on the thread pool; failures there surface
            // through the returned task.
            await Task.Run(() => Install(zipFile, version));
        }

        public void CancelInstallation()
        {
            // Only requests cancellation. The install observes it at its next
            // IsCancellationRequested check, and a zip extraction already under way runs to
            // completion first.
            cancellationTokenSource?.Cancel();
        }

        #endregion

        #region Uninstall
        
        /// <summary>
        /// Deletes the module folder, then recomputes IsInstalled and Version from whether
        /// version.json is still readable.
        /// </summary>
        public void Uninstall()
        {
            logger.Info("Uninstalling video effects...");

            if (!ready)
            {
                throw new InvalidOperationException("Failed to uninstall video effects - installation/uninstall already in progress.");
            }

            ready = false;
            DeleteDirectory(PathToBinaries);
            CheckInstalled(expectInstalled: false);

            logger.Info("Video effects successfully uninstalled");
            ready = true;
        }

        public async Task UninstallAsync()
        {
            // Runs the synchronous uninstall on the thread pool; ConfigureAwait(false) avoids
            // resuming on the caller's context.
            await Task.Run(() => Uninstall()).ConfigureAwait(false);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Shared guard for every install entry point: a null version and a running install or
        /// uninstall are both rejected before any file is touched.
        /// </summary>
        private void AssertCanInstall(Version version)
        {
            if (version == null)
            {
                throw new ArgumentNullException("version");
            }

            if (!ready)
            {
                throw new InvalidOperationException("Failed to install video effects - installation/uninstall already in progress.");
            }
        }

        /// <summary>
        /// Downloads into a randomly named file in the base folder, then hands it to the zip
        /// install. If cancellation came first, zipFile stays null, and InstallFromZipFile skips
        /// extraction and only tidies up.
        /// </summary>
        private async Task InstallFromUri(Uri uri, Version version, CancellationToken cancellationToken)
        {
            logger.Info($"Installing video effects with uri[xxx] and version [{version}]...");

            string zipFile = null;

            if (!cancellationToken.IsCancellationRequested)
            {
                logger.Info($"Download from uri: {uri}");
                zipFile = CreateUniqueFileName(basePath);
                await DownloadAsync(uri, zipFile);
            }
            
            InstallFromZipFile(zipFile, version, cancellationToken);
        }

        /// <summary>
        /// Order matters: the live module is moved aside before the new files go in, so any failure
        /// can move it back.
        /// </summary>
        private void InstallFromZipFile(string zipFile, Version version, CancellationToken cancellationToken)
        {
            logger.Info($"Installing video effects with zipfile [{zipFile}] and version [{version}]...");
            try
            {
                if (!cancellationToken.IsCancellationRequested)
                {
                    logger.Info("Extract files into " + PathToBinaries);
                    Backup();
                    DeleteDirectory(PathToBinaries);
                    // ExtractToDirectory throws if a file it would write already exists, so the
                    // target must start empty.
                    CreateDirectory(PathToBinaries);
                    try
                    {
                        ExtractFiles(zipFile, PathToBinaries);
                    }
                    catch
                    {
                        // A failed extraction removes the partial files and moves the backup back
                        // before rethrowing.
                        DeleteDirectory(PathToBinaries);
                        Restore();
                        throw;
                    }
                }
                
                // Reads the freshly extracted version.json; expectInstalled true logs any read
                // failure as an error.
                CheckInstalled(expectInstalled: true);

                // If cancellation arrived during extraction, the else branch restores the backup,
                // which first deletes the newly extracted module.
                if (!cancellationToken.IsCancellationRequested)
                {
                    Exception e = null;
                    if (!IsInstalled)
                    {
                        e = new InvalidOperationException("Failed to install video effects");
                    }

                    // This test runs even when the previous one failed, so a missing install,
                    // whose Version is null, ends up reported as a version mismatch.
                    if (!VideoEffectsVersionHelper.CompareVersions(Version, version))
                    {
                        e = new ArgumentException($"The requested version {version} doesn't match with installed version {Version}");
                    }

                    // Rollback errors are only logged, so the verification error is the one
                    // thrown.
                    if (e != null)
                    {
                        try
                        {
                            DeleteDirectory(PathToBinaries);
                            Restore();
                        }
                        catch (Exception ex)
                        {
                            logger.Error($"Unable to cleanup - {ex}");
                        }

                        throw e;
                    }

                    logger.Info("Video effects module successfully installed");
                }
                else Restore();
            }
            finally
            {
                // Runs on every path: the zip is deleted even when the caller supplied it, a
                // backup left after a success is removed, and state is reread from disk so it
                // reflects whichever module remains.
                DeleteFile(zipFile);
                DeleteBackup();
                CheckInstalled(false);

                ready = true;
            }
        }

        /// <summary>
        /// A missing version file means not installed, with no exception. A malformed one throws
        /// inside ReadVersion; that is caught here and treated the same way, and is logged as an
        /// error only when an install was expected.
        /// </summary>
        private void CheckInstalled(bool expectInstalled)
        {
            try
            {
                Version version;
                IsInstalled = VideoEffectsVersionHelper.ReadVersion(PathToVersion, out version);
                Version = version;
            }
            catch (Exception e)
            {
                IsInstalled = false;
                Version = null;
                if (expectInstalled)
                {
                    logger.Error($"Failed to verify video effects version - {e}");
                }
            }

            logger.Info(IsInstalled
                ? $"Video effects module is installed by user. Version: {Version}, Path : {PathToBinaries}"
                : "Video effects module is not installed by user");
        }

        /// <summary>
        /// Backup current Video Effects binaries
        /// </summary>
        private void Backup()
        {
            // Does nothing on a first install, when no module folder exists yet.
            MoveDirectory(PathToBinaries, PathToBackup);
        }

        /// <summary>
        /// Restore previous Video Effects binaries
        /// </summary>
        private void Restore()
        {
            // Moving the backup over Module deletes whatever is there first; with no backup,
            // nothing changes.
            MoveDirectory(PathToBackup, PathToBinaries);
        }

        /// <summary>
        /// Delete Video Effects backup
        /// </summary>
        private void DeleteBackup()
        {
            DeleteDirectory(PathToBackup);
        }

        #endregion

        #region File system

        private static void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Deletes recursively; a missing folder is ignored and a failed delete is only logged, so
        /// callers carry on.
        /// </summary>
        private void DeleteDirectory(string path)
        {
            try
            {
                if (System.IO.Directory.Exists(path))
                {
                    new DirectoryInfo(path).Delete(recursive: true);
                }
            }
            catch (Exception e)
            {
                logger.Error($"Unable to delete directory {path} - {e}");
            }
        }

        /// <summary>
        /// Any existing destination is deleted first because DirectoryInfo.MoveTo fails when the
        /// target exists. Move errors are logged and rethrown, unlike delete errors, so a failed
        /// backup stops the install before extraction.
        /// </summary>
        private void MoveDirectory(string sourcePath, string destPath)
        {
            try
            {
                if (System.IO.Directory.Exists(sourcePath))
                {
                    DeleteDirectory(destPath);
                    new DirectoryInfo(sourcePath).MoveTo(destPath);
                }
            }
            catch (Exception e)
            {
                logger.Error($"Unable to move directory {sourcePath} to {destPath} - {e}");
                throw;
            }
        }

        private static string CreateUniqueFileName(string path)
        {
            return Path.Combine(path, Path.GetRandomFileName());
        }

        private void DeleteFile(string path)
        {
            try
            {
                // Accepts null, which happens when a URI install was cancelled before downloading.
                if (path != null && File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception e)
            {
                logger.Error($"Unable to delete file {path} - {e}");
            }
        }

        private static void ExtractFiles(string zipFile, string unzipDir)
        {
            ZipFile.ExtractToDirectory(zipFile, unzipDir);
        }

        #endregion
    }
}
