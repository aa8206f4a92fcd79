using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using NAudio.CoreAudioApi;
using SeldaNix.AudioDriver.Utilities;
using SeldaNix.AudioManager.Utilities;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.AudioManager.Impl
{
    /// <summary>
    /// Enables and disables the audio share driver's endpoints. While the driver is enabled the
    /// watcher program watches this process, so the driver is disabled again if it ends abnormally.
    /// </summary>
    public static class AudioShareManager
    {
        private static readonly ILogger logger = new LazyLogger("AudioShareManager");

        /// <summary>
        /// Enables every endpoint of the driver; false when there is none or one fails.
        /// </summary>
        public static bool EnableDevice()
        {
            var result = SetDriverEndpointsEnabled(true);
            if (result)
            {
                StartWatcher();
            }
            return result;
        }

        /// <summary>
        /// Disables every endpoint of the driver; false when there is none or one fails.
        /// </summary>
        public static bool DisableDevice()
        {
            return SetDriverEndpointsEnabled(false);
        }

        /// <summary>
        /// Disables the driver, logging instead of throwing on failure.
        /// </summary>
        public static void DisableDeviceSafe()
        {
            try
            {
                if (!DisableDevice())
                {
                    logger.Warn("Audio share driver was not disabled");
                }
            }
            catch (Exception e)
            {
                logger.Error($"Failed to disable audio share driver: {e}");
            }
        }

        static bool SetDriverEndpointsEnabled(bool enabled)
        {
            var ids = MMDeviceHelpers.GetDevices(DataFlow.All, DeviceState.All)
                .Select(device =>
                {
                    using (device)
                    {
                        return SeldaNixAudioDriverHelper.IsDriverDevice(device) ? device.ID : null;
                    }
                })
                .Where(id => id != null)
                .ToList();

            logger.Info($"Audio share driver: {(enabled ? "enable" : "disable")} {ids.Count} endpoint(s)");

            var result = ids.Count > 0;
            foreach (var id in ids)
            {
                result &= AudioDeviceManager.SetDeviceVisibilityAsync(id, enabled).GetAwaiter().GetResult();
            }
            return result;
        }

        static void StartWatcher()
        {
            var watcher = SeldaNixAudioDriverHelper.GetProgramPath(SeldaNixAudioDriverHelper.WatcherProgramFileName);
            if (!File.Exists(watcher))
            {
                logger.Warn($"Audio driver watcher not found: {watcher}");
                return;
            }

            using (var process = Process.GetCurrentProcess())
            {
                Process.Start(new ProcessStartInfo(watcher, $"-pid: {process.Id}") { UseShellExecute = false, CreateNoWindow = true })?.Dispose();
            }
        }
    }
}
