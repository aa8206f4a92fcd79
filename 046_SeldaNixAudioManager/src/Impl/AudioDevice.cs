/*
 * Wraps one Core Audio endpoint so callers can read and change its volumes and meter through plain
 * data objects. The wrapper owns the endpoint it is given and disposes it. The system's volume
 * notifications are passed on through a single VolumeChanged event. The endpoint subscription
 * behind that event exists only while at least one handler is attached, and Dispose removes it.
 */
using System;
using NAudio.CoreAudioApi;
using SeldaNix.AudioManager.DTOs;
using SeldaNix.AudioManager.DTOs.Converters;

namespace SeldaNix.AudioManager.Impl
{
    /// <summary>
    /// An audio endpoint with its master volume, the volume of this process's session on it and
    /// its peak meter. Volumes are reported and set as percentages (0 to 100).
    /// </summary>
    internal sealed class AudioDevice : IDisposable
    {
        public AudioDevice(MMDevice device)
        {
            // A null endpoint fails here, so every member below can use Device without a check.
            Device = device ?? throw new ArgumentNullException(nameof(device));
        }

        public MMDevice Device { get; }

        public string Id => Device.ID;

        public string Name => Device.FriendlyName;

        public AudioDeviceType DeviceType => DataConverters.Convert(Device.DataFlow);

        /// <summary>
        /// Raised on the system's notification thread when the master volume or mute changes.
        /// </summary>
        public event Action<AudioDevice> VolumeChanged
        {
            add
            {
                // The endpoint notification is hooked once, on the first handler; later handlers
                // only join the delegate.
                if (volumeChanged == null)
                {
                    Device.AudioEndpointVolume.OnVolumeNotification += OnVolumeNotification;
                }
                volumeChanged += value;
            }
            remove
            {
                volumeChanged -= value;
                // When the last handler is removed the delegate becomes null, and the endpoint
                // hook is taken off as well, mirroring the add path.
                if (volumeChanged == null)
                {
                    Device.AudioEndpointVolume.OnVolumeNotification -= OnVolumeNotification;
                }
            }
        }

        private Action<AudioDevice> volumeChanged;

        public AudioMeterInfo GetMeterInfo()
        {
            var meter = Device.AudioMeterInformation;
            var peaks = meter.PeakValues;
            // A mono endpoint has one peak, which also serves as the right value: peaks [0.4] give
            // left 0.4 and right 0.4, and no peaks give zeros.
            return new AudioMeterInfo
            {
                MasterPeakValue = meter.MasterPeakValue,
                LeftPeakValue = peaks.Count > 0 ? peaks[0] : 0,
                RightPeakValue = peaks.Count > 1 ? peaks[1] : (peaks.Count > 0 ? peaks[0] : 0)
            };
        }

        public AudioDeviceVolume GetVolume()
        {
            var endpointVolume = Device.AudioEndpointVolume;
            var session = Device.AudioSessionManager;
            return new AudioDeviceVolume
            {
                DeviceId = Id,
                DeviceType = DeviceType,
                DeviceName = Name,
                MasterVolume = new AudioVolume { IsMuted = endpointVolume.Mute, Volume = ToPercent(endpointVolume.MasterVolumeLevelScalar) },
                SessionVolume = new AudioVolume { IsMuted = session.SimpleAudioVolume.Mute, Volume = ToPercent(session.SimpleAudioVolume.Volume) },
                MeterInfo = GetMeterInfo(),
                AudioDeviceSessionState = DataConverters.Convert(session.AudioSessionControl.State)
            };
        }

        /// <summary>
        /// Applies only the values that the settings give; a volume is clamped to 0..100.
        /// </summary>
        public void SetVolume(AudioDeviceVolumeSettings settings)
        {
            // A null settings object or a null part changes nothing. Each value is applied on its
            // own, so a mute can change without touching the level.
            var master = settings?.MasterVolumeSettings;
            if (master?.IsMuted != null)
            {
                Device.AudioEndpointVolume.Mute = master.IsMuted.Value;
            }
            if (master?.Volume != null)
            {
                Device.AudioEndpointVolume.MasterVolumeLevelScalar = ToScalar(master.Volume.Value);
            }

            var session = settings?.SessionVolumeSettings;
            if (session?.IsMuted != null)
            {
                Device.AudioSessionManager.SimpleAudioVolume.Mute = session.IsMuted.Value;
            }
            if (session?.Volume != null)
            {
                Device.AudioSessionManager.SimpleAudioVolume.Volume = ToScalar(session.Volume.Value);
            }
        }

        public void Dispose()
        {
            // The endpoint hook exists only while handlers are attached, so it is removed only
            // then; clearing the delegate stops any later relay.
            if (volumeChanged != null)
            {
                Device.AudioEndpointVolume.OnVolumeNotification -= OnVolumeNotification;
                volumeChanged = null;
            }
            Device.Dispose();
        }

        /// <summary>
        /// A scalar of 0.456 becomes 45.6, which rounds to 46; Math.Round rounds halves to even, so
        /// 0.125 gives 12.
        /// </summary>
        static float ToPercent(float scalar) => (float)Math.Round(scalar * 100);

        /// <summary>
        /// Out-of-range percentages are clamped before scaling: 150 gives 1.0, -5 gives 0 and 40
        /// gives 0.4.
        /// </summary>
        static float ToScalar(float percent) => Math.Max(0, Math.Min(100, percent)) / 100f;

        void OnVolumeNotification(AudioVolumeNotificationData data)
        {
            volumeChanged?.Invoke(this);
        }
    }
}
