/*
 * Holds the download and install flow shared by the installation managers, while subclasses supply
 * the binaries, backup and version paths and the CheckInstalled logic that sets IsInstalled and
 * Version. DownloadAsync fetches a package through a fresh WebClient that uses the system proxy.
 * Install validates its arguments and then calls InstallFromZipFile. That method moves the current
 * binaries into a backup folder, extracts the zip into the binaries folder, rechecks the
 * installation, and keeps the result or moves the backup back. The Ready flag marks an install in
 * progress, and a CancellationTokenSource exists only while Install runs.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.VideoEffects.Interfaces;

namespace SeldaNix.VideoEffects.Managers
{
    public abstract class VideoEffectsInstallationManagerBase
    {
        public abstract bool IsInstalled { get; protected set; }

        public abstract Version Version { get; protected set; }

        /// <summary>
        /// Null whenever IsInstalled is false, even if the subclass has a binaries path recorded.
        /// </summary>
        public string InstallPath => IsInstalled ? PathToBinaries : null;

        protected ILogger Logger { get; set; }

        /// <summary>
        /// Kept in a property so CancelDownload can reach the transfer in flight; each
        /// DownloadAsync call replaces it.
        /// </summary>
        protected WebClient WebClient { get; set; }

        protected CancellationTokenSource CancellationTokenSource { get; set; }

        /// <summary>
        /// Starts true; volatile so a value written by the installing thread is seen by
        /// AssertCanInstall on other threads.
        /// </summary>
        private volatile bool ready = true;

        protected bool Ready
        {
            get => ready;
            set => ready = value;
        }

        protected VideoEffectsLibrary Library { get; }

        protected VideoEffectsInstallationManagerBase(VideoEffectsLibrary library)
        {
            Library = library;
        }

        /// <summary>
        /// Does nothing before the first download. Otherwise the pending DownloadFileTaskAsync ends
        /// in an exception, which DownloadAsync logs and rethrows to its caller.
        /// </summary>
        public void CancelDownload()
        {
            Logger.Info("Cancelling video effects package download...");
            WebClient?.CancelAsync();
        }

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
                Logger.Info("Downloading video effects package...");

                // Cleanup web client if it was used previously
                if (WebClient != null)
                {
                    // Disposes the previous client, so CancelDownload only ever affects the latest
                    // download.
                    WebClient.Dispose();
                    WebClient = null;
                }

                // Create new web client
                WebClient = new WebClient();

                // Set proxy from default web proxy
                WebClient.Proxy = WebRequest.GetSystemWebProxy();
                // Uses the current user's default network credentials so that a proxy requiring
                // authentication can pass the request.
                WebClient.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;

                await WebClient.DownloadFileTaskAsync(uri, fileName);
            }
            catch (Exception e)
            {
                Logger.Error($"Failed to download video effects package - {e}");
                throw;
            }
        }

        /// <summary>
        /// The version and busy checks run before the zip path check. When the requested version is
        /// already installed the method returns without calling InstallFromZipFile, so the zip file
        /// is left on disk in that case.
        /// </summary>
        public void Install(string zipFile, Version version)
        {
            AssertCanInstall(version);

            if (string.IsNullOrWhiteSpace(zipFile))
            {
                throw new ArgumentException($"Zip file path must be specified.", nameof(zipFile));
            }

            // The early return depends on VideoEffectsVersionHelper.CompareVersions reporting a
            // match between the installed and the requested version.
            if (IsInstalled && VideoEffectsVersionHelper.CompareVersions(Version, version))
            {
                Logger.Info($"Video effects version {version} already installed.");
                return;
            }

            // A cancellation surfaces as OperationCanceledException, which is logged and not
            // rethrown, so Install returns normally. Any other exception propagates after the
            // finally block resets the state.
            CancellationTokenSource = new CancellationTokenSource();
            try
            {
                Ready = false;

                InstallFromZipFile(zipFile, version, CancellationTokenSource.Token);
            }
            catch (OperationCanceledException)
            {
                Logger.Info("Video Effects installation has been canceled.");
            }
            finally
            {
                // Ready is also reset by InstallFromZipFile's own finally block; setting it here
                // as well covers exceptions thrown before that method runs.
                CancellationTokenSource?.Dispose();
                CancellationTokenSource = null;
                Ready = true;
            }
        }

        protected abstract string PathToBinaries { get; }

        protected abstract string PathToBackup { get; }

        protected abstract string PathToVersion { get; }

        protected abstract void CheckInstalled(bool expectInstalled);

        /// <summary>
        /// Throws ArgumentNullException for a null version before it checks Ready, so a null
        /// version reports that error even while an install is running.
        /// </summary>
        protected void AssertCanInstall(Version version)
        {
            if (version == null)
            {
                throw new ArgumentNullException(nameof(version));
            }
            if (!Ready)
            {
                throw new InvalidOperationException("Failed to install video effects - installation/uninstall already in progress.");
            }
        }

        /// <summary>
        /// Deletes recursively and only logs failures, so a caller such as MoveDirectory can still
        /// meet the directory afterwards and fail there.
        /// </summary>
        protected void DeleteDirectory(string path)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    DirectoryInfo directory = new DirectoryInfo(path);
                    directory.Delete(true);
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Unable to delete directory {path} - {e}");
            }
        }

        /// <summary>
        /// The non-recursive delete throws IOException when the directory still has content, and
        /// that exception is ignored, so the directory is removed only if it is empty.
        /// </summary>
        protected void DeleteEmptyDirectory(string path)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    DirectoryInfo directory = new DirectoryInfo(path);
                    directory.Delete(false);
                }
            }
            catch (IOException) { }
            catch (Exception e)
            {
                Logger.Error($"Unable to delete directory {path} - {e}");
            }
        }

        /// <summary>
        /// The token is checked only before extraction and after the installation is rechecked, so
        /// extraction itself is never interrupted. If cancellation is already requested at entry,
        /// nothing is extracted and the closing Restore finds no backup to move.
        /// </summary>
        protected void InstallFromZipFile(string zipFile, Version version, CancellationToken cancellationToken)
        {
            Logger.Info($"Installing video effects with zipfile [{zipFile}] and version [{version}]...");
            try
            {
                if (!cancellationToken.IsCancellationRequested)
                {
                    Logger.Info($"Extract files into {PathToBinaries}");
                    // Creating the backup folder first ensures its parent exists for the move.
                    // MoveDirectory then deletes this folder and moves the binaries into its
                    // place; when there are no binaries the empty folder remains until
                    // DeleteBackup.
                    CreateDirectory(PathToBackup);
                    Backup();
                    try
                    {
                        DeleteDirectory(PathToBinaries);
                        CreateDirectory(PathToBinaries);
                        // ZipFile.ExtractToDirectory throws if a target file already exists, which
                        // is why the binaries folder is deleted and recreated empty just before.
                        ExtractFiles(zipFile, PathToBinaries);
                    }
                    catch
                    {
                        // Restore deletes the partly extracted binaries through MoveDirectory and
                        // moves the backup back. A failure of the restore is only logged, and the
                        // original exception is rethrown.
                        try
                        {
                            Restore();
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"Unable to cleanup - {e}");
                        }
                        throw;
                    }
                }

                // Re-reads IsInstalled and Version from the files that were just extracted.
                CheckInstalled(true);

                if (!cancellationToken.IsCancellationRequested)
                {
                    Exception exception = null;

                    if (!IsInstalled)
                    {
                        exception = new InvalidOperationException("Failed to install video effects");
                    }

                    // Assigned after the not-installed check, so when both checks fail the
                    // version-mismatch ArgumentException is the one thrown.
                    if (!VideoEffectsVersionHelper.CompareVersions(Version, version))
                    {
                        exception = new ArgumentException($"The requested version {version} doesn't match with installed version {Version}");
                    }

                    // If something went wrong clean up and restore from backup
                    if (exception != null)
                    {
                        try
                        {
                            DeleteDirectory(PathToBinaries);
                            Restore();
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"Unable to cleanup - {e}");
                        }
                        throw exception;
                    }
                    else
                    {
                        Logger.Info("Video effects module successfully installed");
                    }
                }
                else
                {
                    // On cancellation the backup is moved back over whatever was extracted.
                    Restore();
                }
            }
            finally
            {
                // Runs on success, failure and cancellation alike. It deletes the package zip and
                // the backup folder, then re-reads the installed state.
                DeleteFile(zipFile);
                DeleteBackup();
                CheckInstalled(false);
                Ready = true;
            }
        }

        private static void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        private static void ExtractFiles(string zipFile, string unzipDir)
        {
            ZipFile.ExtractToDirectory(zipFile, unzipDir);
        }

        private void Backup()
        {
            MoveDirectory(PathToBinaries, PathToBackup);
        }

        private void Restore()
        {
            MoveDirectory(PathToBackup, PathToBinaries);
        }

        /// <summary>
        /// With the admin manager's backup path, the parent tried here is
        /// BaseDataFolder\VideoEffects, which is removed only when nothing else is left in it.
        /// </summary>
        private void DeleteBackup()
        {
            try
            {
                // Delete backup directory
                DeleteDirectory(PathToBackup);

                // Attempt to delete the module backup directory (deleted by Uninstall operation when success)
                DirectoryInfo parentDirectory = Directory.GetParent(PathToBackup);
                if (null != parentDirectory)
                {
                    DeleteEmptyDirectory(parentDirectory.FullName);
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Unable to delete backup directory - {e}");
            }
        }

        /// <summary>
        /// Does nothing when the source is missing. The destination is deleted first because
        /// DirectoryInfo.MoveTo throws if it already exists, and any failure is logged and rethrown
        /// to the caller.
        /// </summary>
        private void MoveDirectory(string sourcePath, string destPath)
        {
            try
            {
                if (Directory.Exists(sourcePath))
                {
                    DeleteDirectory(destPath);

                    DirectoryInfo source = new DirectoryInfo(sourcePath);
                    source.MoveTo(destPath);
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Unable to move directory {sourcePath} to {destPath} - {e}");
                throw;
            }
        }

        /// <summary>
        /// Tolerates a null path, and delete failures are only logged.
        /// </summary>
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
                Logger.Error($"Unable to delete file {path} - {e}");
            }
        }
    }
}
