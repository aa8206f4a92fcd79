using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Threading.Tasks;
using SeldaNix.AudioDriver.Utilities;
using SeldaNix.AudioManager.Impl;

namespace SeldaNix.AudioDriver
{
    /// <summary>
    /// Installs, updates, enables and disables the audio share driver.
    /// </summary>
    public class AudioDriverManager
    {
        /// <summary>
        /// The outcome of an installation.
        /// </summary>
        public enum InstallationResult
        {
            OK,
            CANCEL,
            FAILED
        }

        // The error the system gives when the user declines the elevation prompt.
        private const int ErrorCancelled = 1223;

        public static Task<bool> EnableDeviceAsync() => Task.Run(() => AudioShareManager.EnableDevice());

        public static Task<bool> DisableDeviceAsync() => Task.Run(() => AudioShareManager.DisableDevice());

        public static Task<bool> IsInstalledAsync() => Task.Run(() => SeldaNixAudioDriverHelper.IsInstalled());

        /// <summary>
        /// True when the installed driver is older than the one shipped with the program.
        /// </summary>
        public Task<bool> IsUpdateRequiredAsync()
        {
            return Task.Run(() =>
            {
                var packaged = SeldaNixAudioDriverHelper.GetPackagedDriverVersion();
                var installed = GetInstalledDriverVersion();
                return packaged != null && installed != null && installed < packaged;
            });
        }

        /// <summary>
        /// Runs the installer program elevated: "update" when the driver is installed, else "install".
        /// </summary>
        public Task<InstallationResult> InstallAsync()
        {
            return Task.Run(() =>
            {
                var command = SeldaNixAudioDriverHelper.IsInstalled() ? "update" : "install";
                var startInfo = new ProcessStartInfo(SeldaNixAudioDriverHelper.GetProgramPath(SeldaNixAudioDriverHelper.InstallerProgramFileName), command)
                {
                    UseShellExecute = true,
                    Verb = "runas",
                    WindowStyle = ProcessWindowStyle.Hidden
                };

                try
                {
                    using (var process = Process.Start(startInfo))
                    {
                        process?.WaitForExit();
                    }
                }
                catch (Win32Exception e) when (e.NativeErrorCode == ErrorCancelled)
                {
                    return InstallationResult.CANCEL;
                }

                return SeldaNixAudioDriverHelper.IsInstalled() ? InstallationResult.OK : InstallationResult.FAILED;
            });
        }

        /// <summary>
        /// The version of the installed driver's signed device; null when it is not installed.
        /// </summary>
        static Version GetInstalledDriverVersion()
        {
            using (var searcher = new ManagementObjectSearcher("SELECT HardWareID, DriverVersion FROM Win32_PnPSignedDriver"))
            using (var results = searcher.Get())
            {
                var version = results.Cast<ManagementObject>()
                    .Where(driver => string.Equals(driver["HardWareID"] as string, SeldaNixAudioDriverHelper.DWID, StringComparison.OrdinalIgnoreCase))
                    .Select(driver => driver["DriverVersion"] as string)
                    .FirstOrDefault();
                return Version.TryParse(version, out var result) ? result : null;
            }
        }
    }
}
