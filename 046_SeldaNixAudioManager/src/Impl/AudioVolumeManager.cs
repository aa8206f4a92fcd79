using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NAudio.CoreAudioApi;
using SeldaNix.AudioManager.DTOs;
using SeldaNix.AudioManager.Exceptions;
using SeldaNix.AudioManager.Utilities;

namespace SeldaNix.AudioManager.Impl
{
    /// <summary>
    /// Reads and sets device volumes and keeps one volume watcher per device. It is shared by
    /// every module instance; <see cref="Reset"/> drops all watchers.
    /// </summary>
    internal static class AudioVolumeManager
    {
        static readonly ConcurrentDictionary<string, AudioDevice> watchedDevices = new ConcurrentDictionary<string, AudioDevice>();

        /// <summary>
        /// Calls the callback with the device's volume on every change. A second registration
        /// for the same device replaces the first.
        /// </summary>
        /// <exception cref="DeviceNotFoundException">The device was not found.</exception>
        public static Task RegisterVolumeWatcherAsync(string deviceId, Action<AudioDeviceVolume> callback)
        {
            return Task.Run(() =>
            {
                var device = AudioDeviceFactory.Create(deviceId) ?? throw new DeviceNotFoundException($"Audio device [{deviceId}] not found");
                device.VolumeChanged += changed => callback(changed.GetVolume());

                UnregisterVolumeWatcher(deviceId);
                watchedDevices[deviceId] = device;
            });
        }

        public static void UnregisterVolumeWatcher(string deviceId)
        {
            if (watchedDevices.TryRemove(deviceId, out var device))
            {
                device.Dispose();
            }
        }

        public static void Reset()
        {
            foreach (var deviceId in watchedDevices.Keys.ToList())
            {
                UnregisterVolumeWatcher(deviceId);
            }
        }

        /// <summary>
        /// The volumes of every active playback and recording device; null when the system
        /// can't be asked.
        /// </summary>
        public static Task<IList<AudioDeviceVolume>> GetSystemVolumeSnapshot()
        {
            return Task.Run<IList<AudioDeviceVolume>>(() =>
            {
                try
                {
                    using (var enumerator = new MMDeviceEnumerator())
                    {
                        return enumerator.EnumerateAudioEndPoints(DataFlow.All, DeviceState.Active)
                            .Select(mmDevice =>
                            {
                                using (var device = new AudioDevice(mmDevice))
                                {
                                    return device.GetVolume();
                                }
                            })
                            .ToList();
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            });
        }

        /// <summary>
        /// The device's volume; null when the device is not found.
        /// </summary>
        public static Task<AudioDeviceVolume> GetVolumeAsync(string deviceId)
        {
            return Task.Run(() =>
            {
                using (var device = AudioDeviceFactory.Create(deviceId))
                {
                    return device?.GetVolume();
                }
            });
        }

        /// <summary>
        /// Applies the settings and gives the device's volume afterwards; null when the device
        /// is not found.
        /// </summary>
        public static Task<AudioDeviceVolume> SetVolumeAsync(string deviceId, AudioDeviceVolumeSettings settings)
        {
            return Task.Run(() =>
            {
                using (var device = AudioDeviceFactory.Create(deviceId))
                {
                    device?.SetVolume(settings);
                    return device?.GetVolume();
                }
            });
        }
    }
}
