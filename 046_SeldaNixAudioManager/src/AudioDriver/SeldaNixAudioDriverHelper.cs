using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using NAudio.CoreAudioApi;
using SeldaNix.AudioManager.DTOs;
using SeldaNix.AudioManager.Utilities;

namespace SeldaNix.AudioDriver.Utilities
{
    /// <summary>
    /// The files and names of the audio share driver. Relative file names are those of the
    /// programs' own folder, where the driver package ships beside the installer program.
    /// </summary>
    public static class SeldaNixAudioDriverHelper
    {
        /// <summary>
        /// The installer program's log, written beside it.
        /// </summary>
        public const string LogFileName = "SeldaNix.AudioDriver.Installer.log";

        /// <summary>
        /// The device installer tool ("install INF hwid", "remove hwid").
        /// </summary>
        public const string InstallerFileName = "devcon.exe";

        /// <summary>
        /// The certificate store tool ("-verifystore", "-addstore").
        /// </summary>
        public const string CertUtilityFileName = "certutil.exe";

        /// <summary>
        /// The driver's setup information file.
        /// </summary>
        public const string InfFileName = "SeldaNixAudioShare.inf";

        /// <summary>
        /// The root certificate that signs the driver.
        /// </summary>
        public const string RootCertFileName = "SeldaNixAudioShare.cer";

        /// <summary>
        /// The driver's device hardware id.
        /// </summary>
        public const string DWID = @"Root\SeldaNixAudioShare";

        /// <summary>
        /// The installer program, started by <see cref="AudioDriverManager"/> with "install" or "update".
        /// </summary>
        public const string InstallerProgramFileName = "SeldaNix.AudioDriver.Installer.exe";

        /// <summary>
        /// The watcher program, started with "-pid: N" while the driver is enabled.
        /// </summary>
        public const string WatcherProgramFileName = "SeldaNix.AudioDriver.Watcher.exe";

        /// <summary>
        /// The thumbprint of the root certificate file.
        /// </summary>
        public static string RootThumbprint => new X509Certificate2(RootCertFileName).Thumbprint;

        /// <summary>
        /// Full path of a file in the programs' folder.
        /// </summary>
        public static string GetProgramPath(string fileName) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);

        /// <summary>
        /// True when the system holds an audio endpoint of the driver, whatever its state.
        /// </summary>
        public static bool IsInstalled()
        {
            return MMDeviceHelpers.GetDevices(DataFlow.All, DeviceState.All)
                .Any(device =>
                {
                    using (device)
                    {
                        return IsDriverDevice(device);
                    }
                });
        }

        /// <summary>
        /// True for an endpoint whose hardware id is the driver's.
        /// </summary>
        internal static bool IsDriverDevice(MMDevice device)
        {
            var hardwareId = MMDeviceHelpers.GetStringProperty(device, ExtendedPropertyKeys.PKEY_Device_HardwareId);
            return hardwareId != null && hardwareId.IndexOf(DWID, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// The driver version that the shipped INF declares ("DriverVer = date,version"); null when unknown.
        /// </summary>
        public static Version GetPackagedDriverVersion()
        {
            var path = GetProgramPath(InfFileName);
            if (!File.Exists(path))
            {
                return null;
            }

            var line = File.ReadLines(path).FirstOrDefault(l => l.TrimStart().StartsWith("DriverVer", StringComparison.OrdinalIgnoreCase));
            var version = line?.Split(',').LastOrDefault()?.Trim();
            return Version.TryParse(version, out var result) ? result : null;
        }
    }
}
