/*
 * Reports whether a video effects module was installed machine-wide. It reads the binaries folder
 * from a local-machine registry value and the version from a file inside that folder. The
 * constructor runs that check once, so IsInstalled, Version and the binaries path hold the
 * registry state from that moment until the base class calls CheckInstalled again. The install,
 * cancel and uninstall members declared here log an error and throw NotSupportedException.
 */
using System;
using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.VideoEffects.DTOs;
using SeldaNix.VideoEffects.Interfaces;
using Microsoft.Win32;

namespace SeldaNix.VideoEffects.Managers
{
    public class VideoEffectsAdminInstallationManager : VideoEffectsInstallationManagerBase, IVideoEffectsInstallationManager
    {
        private const string ModuleRegistryKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\SeldaNix\VideoEffects";
        private const string ModuleRegistryName = "Module";
        /// <summary>
        /// Relative path, combined with configuration.BaseDataFolder in PathToBackup, so the backup
        /// lands in BaseDataFolder\VideoEffects\Module.Backup.
        /// </summary>
        private const string BackupDirectory = @"VideoEffects\Module.Backup";
        private const string VersionFile = "version.json";

        private readonly VideoEffectsConfiguration configuration;
        /// <summary>
        /// Set only by CheckInstalled; null when the registry value is missing or blank, or when
        /// reading it threw.
        /// </summary>
        private string pathToBinaries;

        public VideoEffectsAdminInstallationManager(VideoEffectsConfiguration configuration, VideoEffectsLibrary library) : this(configuration, library, null)
        {
        }

        public VideoEffectsAdminInstallationManager(VideoEffectsConfiguration configuration, VideoEffectsLibrary library, ILoggerFacade loggerFacade) : base(library)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException(nameof(configuration));
            }

            // Initialize Logger
            if (loggerFacade == null)
            {
                Logger = new LazyLogger<VideoEffectsAdminInstallationManager>();
            }
            else
            {
                Logger = new LazyLogger<VideoEffectsAdminInstallationManager>(loggerFacade);
            }

            // Runs before this.configuration is assigned, which works because CheckInstalled reads
            // only the registry and PathToVersion; reading PathToBackup at this point would
            // dereference a null configuration.
            CheckInstalled(false);

            this.configuration = configuration;
        }

        public override bool IsInstalled { get; protected set; }
        /// <summary>
        /// Same value as IsInstalled; the update manager reads it to skip downloads when forceAdmin
        /// is set and no machine-wide module exists.
        /// </summary>
        public bool IsInstalledPerMachine => IsInstalled;
        public override Version Version { get; protected set; }

        protected override string PathToBinaries => pathToBinaries;

        protected override string PathToVersion => System.IO.Path.Combine(PathToBinaries, VersionFile);

        protected override string PathToBackup => System.IO.Path.Combine(configuration.BaseDataFolder, BackupDirectory);

        /// <summary>
        /// Throws unconditionally; the update manager's forced uninstall calls Uninstall below, and
        /// UninstallVideoEffectsModule catches and logs the resulting NotSupportedException.
        /// </summary>
        public Task InstallAsync(Uri uri, Version version)
        {
            Logger.Error($"InstallAsync failed - Video Effects is already installed by administrator");
            throw new NotSupportedException();
        }

        public Task InstallAsync(string zipFile, Version version)
        {
            Logger.Error($"InstallAsync failed - Video Effects can only be installed by administrator");
            throw new NotSupportedException();
        }

        public void CancelInstallation()
        {
            Logger.Error($"CancelInstallation failed - Video Effects is already installed by administrator");
            throw new NotSupportedException();
        }

        public void Uninstall()
        {
            Logger.Error($"Uninstall failed - Video Effects is already installed by administrator");
            throw new NotSupportedException();
        }

        public Task UninstallAsync()
        {
            Logger.Error($"UninstallAsync failed - Video Effects is already installed by administrator");
            throw new NotSupportedException();
        }

        /// <summary>
        /// The isExpected argument is not used here. A missing key makes Registry.GetValue return
        /// null, and a non-string value becomes null through the as cast, so both take the
        /// not-installed branch.
        /// </summary>
        protected override void CheckInstalled(bool isExpected)
        {
            try
            {
                pathToBinaries = Registry.GetValue(ModuleRegistryKey, ModuleRegistryName, null) as string;
                if (string.IsNullOrWhiteSpace(PathToBinaries))
                {
                    IsInstalled = false;
                    pathToBinaries = null;
                    Version = null;
                    return;
                }
                else
                {
                    // The path is kept even when the version file cannot be read, but IsInstalled
                    // is then false, so the base class InstallPath still returns null.
                    IsInstalled = VideoEffectsVersionHelper.ReadVersion(PathToVersion, out var version);
                    Version = version;
                }
            }
            catch (Exception)
            {
                IsInstalled = false;
                pathToBinaries = null;
                Version = null;
            }

            // Not reached after the early return for a blank path, so that case logs nothing; the
            // catch branch does fall through and logs "not installed".
            Logger.Info(IsInstalled
                ? $"Video effects module is installed by administrator. Version: {Version}, Path: {PathToBinaries}"
                : $"Video effects module is not installed by administrator");
        }
    }
}
