using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.VideoEffects.DTOs;
using SeldaNix.VideoEffects.Interfaces;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace SeldaNix.VideoEffects.Managers
{
    /// <summary>
    /// Video Effects Installation Manager
    /// </summary>
    public class VideoEffectsUserInstallationManager : VideoEffectsInstallationManagerBase, IVideoEffectsInstallationManager
    {
        // Member variables..
        private const string BinaryDirectory = "VideoEffects\\Module";
        /// <summary>
        /// Each library gets its own subfolder, e.g. base\VideoEffects\Module\Verizon\version.json
        /// for the version file and base\VideoEffects\Module.Backup\Verizon for the backup.
        /// </summary>
        private const string BackupDirectory = "VideoEffects\\Module.Backup";
        private const string VersionFile = "version.json";
        private readonly string basePath;

        /// <summary>
        /// Constructor - initializes the Video Effects Installation Manager.
        /// </summary>
        /// <param name="configuration">a VideoEffectsConfiguration</param>
        /// <param name="library">the library - Personify or Verizon.</param>
        public VideoEffectsUserInstallationManager(VideoEffectsConfiguration configuration, VideoEffectsLibrary library) :
            this(configuration, library, null)
        {
        }

        /// <summary>
        /// Constructor - initializes the Video Effects Installation Manager.
        /// </summary>
        /// <param name="configuration">a VideoEffectsConfiguration</param>
        /// <param name="library">the library - Personify or Verizon.</param>
        /// <param name="loggerFacade">the logger facade</param>
        public VideoEffectsUserInstallationManager(VideoEffectsConfiguration configuration, VideoEffectsLibrary library, ILoggerFacade loggerFacade)
            : base(library)
        {
            if (null == configuration)
            {
                throw new ArgumentNullException(nameof(configuration));
            }

            // A blank folder is rejected as well as null, since every path in this class is built
            // from it.
            if (String.IsNullOrWhiteSpace(configuration.BaseDataFolder))
            {
                throw new ArgumentNullException("BaseDataFolder");
            }

            basePath = configuration.BaseDataFolder;

            if (null == loggerFacade)
            {
                Logger = new LazyLogger<VideoEffectsUserInstallationManager>();
            }
            else
            {
                Logger = new LazyLogger<VideoEffectsUserInstallationManager>(loggerFacade);
            }

            // For any migration logic or much older version clean up
            if (library == VideoEffectsLibrary.Personify)
            {
                // Migration runs before CheckInstalled so that files moved into the per-library
                // folder are already counted as installed.
                MigratePersonify();
            }

            // Passing false keeps a missing or unreadable version file at startup from being
            // logged as an error.
            CheckInstalled(false);
        }

        /// <summary>
        /// If the library is installed or not.
        /// </summary>
        public override bool IsInstalled { get; protected set; }

        /// <summary>
        /// If the library is installed for the machine or not.  For the VideoEffectsUserInstallationManager this will always be false.
        /// </summary>
        public bool IsInstalledPerMachine => false;

        /// <summary>
        /// The installed version
        /// </summary>
        public override Version Version { get; protected set; }

        /// <summary>
        /// The path to Video Effects Binary files.
        /// </summary>
        protected override string PathToBinaries => Path.Combine(basePath, BinaryDirectory, Library.ToString());

        /// <summary>
        /// The path to Video Effects Backup files.
        /// </summary>
        protected override string PathToBackup => Path.Combine(basePath, BackupDirectory, Library.ToString());

        /// <summary>
        /// The path to Video Effects Version file.
        /// </summary>
        protected override string PathToVersion => Path.Combine(PathToBinaries, VersionFile);

        /// <summary>
        /// Installs an update for Video Effects.
        /// </summary>
        /// <param name="uri">Specified the zipped update package uri.</param>
        /// <param name="version">Specifies the zipped update package version.</param>
        public async Task InstallAsync(Uri uri, Version version)
        {
            // This will throw if version is null
            AssertCanInstall(version);

            // Verify they specified a uri
            if (null == uri)
            {
                // This check comes after AssertCanInstall, so a null version is reported before a
                // null uri.
                throw new ArgumentNullException("uri", "Uri argument is required!");
            }

            // Currently not allowing updates - In future we can rename the new DLLs, stop using
            // old and start using new.  For now if it is the same version we won't redownload.
            if (IsInstalled && VideoEffectsVersionHelper.CompareVersions(Version, version))
            {
                Logger.Info($"{Library} video effects version {version} already installed.");
                return;
            }

            // create a new cancellation token source.
            CancellationTokenSource = new CancellationTokenSource();

            try
            {
                // Ready stays false for the whole download and extraction, so Uninstall throws
                // during that time. The finally block restores it after success, failure or
                // cancel.
                Ready = false;
                await InstallFromUri(uri, version, CancellationTokenSource.Token);
            }
            catch (OperationCanceledException)
            {
                // A cancel ends quietly; any other exception reaches the caller after the finally
                // block runs.
                Logger.Info($"{Library} video effects installation has been canceled.");
            }
            finally
            {
                // The source is disposed and cleared, so a later CancelInstallation call does
                // nothing.
                CancellationTokenSource?.Dispose();
                CancellationTokenSource = null;
                Ready = true;
            }
        }

        /// <summary>
        /// Installs an update for Video Effects.
        /// </summary>
        /// <param name="zipFile">Specifies the package.</param>
        /// <param name="version">Specifies the package version.</param>
        public async Task InstallAsync(string zipFile, Version version)
        {
            // This will throw if version is null
            AssertCanInstall(version);

            // Verify they specified a zipFile
            if (string.IsNullOrWhiteSpace(zipFile))
            {
                throw new ArgumentException("Zip file path must be specified.", nameof(zipFile));
            }

            // Currently not allowing updates - In future we can rename
            //  the new DLLs, stop using old and start using new.
            // For now if it is the same version we won't
            //  reinstall.
            if (IsInstalled && VideoEffectsVersionHelper.CompareVersions(Version, version))
            {
                // This is the same major.minor.build check as in the Uri overload.
                Logger.Info($"{Library} video effects version {version} already installed.");
                return;
            }

            // Runs the synchronous Install on a pool thread. Unlike the Uri overload, no
            // cancellation source is created here.
            await Task.Run(() => Install(zipFile, version));
        }

        /// <summary>
        /// Cancels an in-progress install.
        /// </summary>
        public void CancelInstallation()
        {
            // Does nothing unless a Uri install is in progress, since the source is null
            // otherwise.
            CancellationTokenSource?.Cancel();
        }

        /// <summary>
        /// Determines if the Video Effects Library is installed and Ready.
        /// </summary>
        protected override void CheckInstalled(bool expectInstalled)
        {
            // Determine if the library is installed for the current user
            try
            {
                // ReadVersion returns false without throwing when the file is missing. Bad JSON or
                // a bad version string throws and is handled by the catch.
                IsInstalled = VideoEffectsVersionHelper.ReadVersion(PathToVersion, out var version);
                Version = version;
            }
            catch (Exception ex)
            {
                IsInstalled = false;
                Version = null;

                // Logged as an error only when the caller expected an install; otherwise only the
                // info line below records the failure.
                if (expectInstalled)
                {
                    Logger.Error($"Failed to verify video effects version - {ex}");
                }
            }

            Logger.Info(IsInstalled ?
                $"Video effects {Library} module is installed by user. Version: {Version}, Path : {PathToBinaries}" :
                $"Video effects {Library} module is not installed by user");
        }

        /// <summary>
        /// Uninstalls Video Effects.
        /// </summary>
        public void Uninstall()
        {
            Logger.Info($"Uninstalling {Library} video effects...");

            // Refuses to run while an install or another uninstall has Ready set to false.
            if (!Ready)
            {
                throw new InvalidOperationException("Failed to uninstall video effects - installation/uninstall already in progress.");
            }

            Ready = false;

            DeleteDirectory(PathToBinaries);
            DeleteEmptyDirectory(Path.Combine(basePath, BinaryDirectory));

            // Rechecking makes IsInstalled and Version reflect the deleted files.
            CheckInstalled(false);

            Logger.Info($"{Library} video effects successfully uninstalled");

            Ready = true;
        }

        /// <summary>
        /// Uninstalls Video Effects.
        /// </summary>
        public async Task UninstallAsync()
        {
            // ConfigureAwait(false) is used because nothing after the await needs the caller's
            // context.
            await Task.Run(() => Uninstall())
                .ConfigureAwait(false);
        }

        private async Task InstallFromUri(Uri uri, Version version, CancellationToken cancellationToken)
        {
            Logger.Info($"Installing {Library} video effects with uri[xxx] and version [{version}]...");

            string zipFile = null;

            // The token is checked only once, before the download; the download call itself does
            // not receive it.
            if (!cancellationToken.IsCancellationRequested)
            {
                Logger.Info($"Download from uri: {uri.GetLeftPart(UriPartial.Path)}");
                // A random name in the base folder keeps this download from clashing with an
                // earlier or concurrent one, e.g. base\x3k1fq2p.wz4.
                zipFile = CreateUniqueFileName(basePath);
                await DownloadAsync(uri, zipFile);
            }

            InstallFromZipFile(zipFile, version, cancellationToken);
        }

        /// <summary>
        /// Creates a Unique FileName for Video Effects Zip file
        /// </summary>
        /// <returns>full path with unique random file name</returns>
        private static string CreateUniqueFileName(string path)
        {
            return Path.Combine(path, Path.GetRandomFileName());
        }

        /// <summary>
        /// Moves files from the flat Module folder into Module\Personify and then deletes the old
        /// copies. Any failure is logged and never stops construction.
        /// </summary>
        private void MigratePersonify()
        {
            try
            {
                var oldDir = new DirectoryInfo(Path.Combine(basePath, BinaryDirectory));
                if (!oldDir.Exists)
                {
                    return;
                }

                var foundFiles = new System.Collections.Generic.List<FileInfo>();
                foundFiles.AddRange(oldDir.EnumerateFiles("*.dll"));
                // The version file is moved too, so the migrated folder reads as installed.
                foundFiles.AddRange(oldDir.EnumerateFiles(VersionFile));

                if (foundFiles.Count == 0)
                {
                    return;
                }

                // Check if this is already moved.  If it has been moved skip this, just remove the files.
                if (!File.Exists(PathToVersion))
                {
                    // Reached only when Module\Personify has no version file yet; otherwise the
                    // copy is skipped and only the old files are deleted.
                    Logger.Info($"Migrate {Library} files from {oldDir.FullName} to {PathToBinaries}");

                    Directory.CreateDirectory(PathToBinaries);

                    foreach (var fileInfo in foundFiles)
                    {
                        try
                        {
                            var destFile = Path.Combine(PathToBinaries, fileInfo.Name);
                            // Passing true overwrites a file of the same name already in the
                            // destination.
                            fileInfo.CopyTo(destFile, true);
                        }
                        catch (Exception ex)
                        {
                            Logger.Warn($"Unable to copy file {fileInfo.Name} - {ex}");
                            // Something happened aborting this activity for now.
                            break;
                        }
                    }

                    Logger.Info($"{Library} files migrated from {oldDir.FullName} to {PathToBinaries}");
                }

                // Now delete removed file just as a reminder not to have old and new files
                Logger.Info($"Delete old {Library} files from {oldDir.FullName}");
                foreach (var fileInfo in foundFiles)
                {
                    if (!fileInfo.Exists)
                    {
                        continue;
                    }

                    try
                    {
                        // Each delete failure is logged on its own, so the remaining files are
                        // still attempted.
                        fileInfo.Delete();
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn($"Unable to delete file {fileInfo.Name} - {ex}");
                    }
                }
            }
            catch (Exception ex)
            {
                // For now this is not catastrophic
                Logger.Error($"Unable to migrate {Library} - {ex}");
            }
        }
    }
}
