/*
 * Downloads a manifest, reads its x64 entry, downloads and unpacks an installer archive, and then
 * launches SeldaNix.Installer.exe against the manifest's installer URI. StartUpgrade validates the
 * URI on the caller's thread and runs the rest on the thread pool. It reports the outcome through
 * UpgradeStateChanged: a success event after Upgrade returns, or an error event carrying the
 * exception. Each run first deletes and recreates a fixed folder under the temp path. That leaves
 * no earlier files in place, so the non-overwriting File.Copy and ZipFile.ExtractToDirectory calls
 * do not fail on leftovers. A run is refused while a process named SeldaNix.Installer exists.
 */
using SeldaNix.Updater.DTOs;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.Updater.Managers
{
    public class UpgradeToZionManager
    {
        private const string ZionManifestFile = "manifest.json";
        private const string UpgradeToZionArchive = "UpgradeToZion.zip";
        private const string UpgradeToZionExe = "SeldaNix.Installer.exe";
        /// <summary>
        /// Process.GetProcessesByName matches names without the ".exe" extension, so this differs
        /// from UpgradeToZionExe.
        /// </summary>
        private const string UpgradeToZionProcess = "SeldaNix.Installer";

        private readonly ILogger logger;

        public UpgradeToZionManager()
        {
            this.logger = new LazyLogger("UpgradeToZionManager");
        }

        /// <summary>
        /// Raised on a thread-pool thread, so handlers that touch UI must marshal back themselves.
        /// </summary>
        public event EventHandler<UpgradeToZionEventArgs> UpgradeStateChanged;
    
        public void StartUpgrade(string zionManifestUri, bool foregroundUpgrade)
        {
            if (string.IsNullOrWhiteSpace(zionManifestUri))
            {
                throw new ArgumentNullException(nameof(zionManifestUri));
            }

            // An unparsable string throws UriFormatException here, synchronously, before any
            // background work starts.
            var zionManifestSource = new Uri(zionManifestUri);

            // Fire-and-forget: the call returns at once, and every exception inside Upgrade
            // becomes an error event instead of escaping.
            Task.Run(() =>
            {
                try
                {
                    Upgrade(zionManifestSource, foregroundUpgrade);
                    this.logger.Info("Finished.");
                    this.UpgradeStateChanged?.Invoke(this, UpgradeToZionEventArgs.CreateSuccess());
                }
                catch (Exception ex)
                {
                    this.logger.Error($"Failed - {ex}");
                    this.UpgradeStateChanged?.Invoke(this, UpgradeToZionEventArgs.CreateError(ex));
                }
            });
        }

        private void Upgrade(Uri zionManifestUri, bool foregroundUpgrade)
        {
            if (IsProcessRunning(UpgradeToZionProcess))
            {
                throw new InvalidOperationException("Process SeldaNix.Installer is still running.");
            }

            // Clears leftovers from a previous run; deletion throws if files in the folder are
            // still locked.
            var updateDirectory = CreateUpgradeDirectory();
            var manifestFile = Path.Combine(updateDirectory, ZionManifestFile);
            var updateArchive = Path.Combine(updateDirectory, UpgradeToZionArchive);
            var updateExe = Path.Combine(updateDirectory, UpgradeToZionExe);

            this.logger.Info($"Download {zionManifestUri}");
            DownloadFile(zionManifestUri, manifestFile);

            this.logger.Info($"Read upgrade settings from {manifestFile}");
            var manifestJson = File.ReadAllText(manifestFile);
            // Only the X64 section is used, and a JSON literal null yields null through the
            // null-conditional.
            var zionManifest = JsonConvert.DeserializeObject<ZionManifest>(manifestJson)?.X64;
            this.logger.Info($"Zion manifest {zionManifest}");

            // Both URIs are required, because one supplies the archive to download and the other
            // goes on the installer command line.
            if (zionManifest?.AppInstallerUri == null || zionManifest?.UpgradeToWinNextUri == null)
            {
                this.logger.Error("Unable to upgrade to Zion: incorrect Zion manifest");
                return;
            }

            this.logger.Info($"Download {zionManifest.UpgradeToWinNextUri}");
            DownloadFile(new Uri(zionManifest.UpgradeToWinNextUri), updateArchive);
            this.logger.Info($"Unzip {updateArchive}");
            ZipFile.ExtractToDirectory(updateArchive, updateDirectory);

            // A foreground run gets "--skipWelcomeScreen --install <uri>"; a background run gets
            // "--quiet --install <uri>".
            var args = foregroundUpgrade ? $"--skipWelcomeScreen --install {zionManifest.AppInstallerUri}" : $"--quiet --install {zionManifest.AppInstallerUri}";
            this.logger.Info($"Start a process {updateExe} {args}");
            StartProcess(updateExe, args, updateDirectory);
        }

        private void DownloadFile(Uri source, string destination)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (source.IsFile)
            {
                File.Copy(source.LocalPath, destination);
                return;
            }

            using (var client = new WebClient())
            {
                client.DownloadFile(source, destination);
            }
        }

        private string CreateUpgradeDirectory()
        {
            var updatePath = Path.Combine(Path.GetTempPath(), "SeldaNix.UpgradeToZion");
            if (Directory.Exists(updatePath))
            {
                Directory.Delete(updatePath, recursive: true);
            }

            Directory.CreateDirectory(updatePath);
            return updatePath;
        }

        private static bool StartProcess(string fileName, string arguments, string workingDir, bool useShellExecute = true)
        {
            var startInfo = new ProcessStartInfo(fileName, arguments)
            {
                UseShellExecute = useShellExecute,
                WorkingDirectory = workingDir
            };
            // With UseShellExecute true, Process.Start can return null when no new process is
            // started; Upgrade does not read this result.
            return Process.Start(startInfo) != null;
        }

        private static bool IsProcessRunning(string processName)
        {
            if (string.IsNullOrEmpty(processName))
            {
                throw new ArgumentNullException(nameof(processName));
            }

            return Process.GetProcessesByName(processName).Length > 0;
        }
    }
}
