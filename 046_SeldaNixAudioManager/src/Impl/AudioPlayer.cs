/*
 * Plays one audio source on one render endpoint and reports its state. Samples flow from the
 * reader chosen by OpenSource through a volume stage and a metering stage into a WASAPI output,
 * which is made on the first Play. Playback control, PlayerInfo and Dispose share one lock, so the
 * output and the reader position are not changed under one another. The end of playback is passed
 * on through PlaybackStopped.
 */
using System;
using System.IO;
using NAudio.CoreAudioApi;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using SeldaNix.AudioManager.DTOs;
using SeldaNix.AudioManager.DTOs.Converters;
using SeldaNix.AudioManager.Exceptions;

namespace SeldaNix.AudioManager.Impl
{
    /// <summary>
    /// Plays one source (a file or a URL) on one playback device. The source is opened when the
    /// player is made; the device output is opened on the first <see cref="Play"/>.
    /// </summary>
    internal sealed class AudioPlayer : IDisposable
    {
        private readonly object locker = new object();
        private readonly AudioPlayerSettings settings;
        private readonly AudioDevice device;
        private readonly WaveStream reader;
        private readonly VolumeSampleProvider volumeProvider;
        private readonly MeteringSampleProvider meteringProvider;
        /// <summary>
        /// Null until the first Play; while it is null the state is reported as stopped.
        /// </summary>
        private IWavePlayer output;
        /// <summary>
        /// Each metering callback replaces this as a whole, so a reader gets the three peaks of one
        /// block together.
        /// </summary>
        private AudioMeterInfo meterInfo = new AudioMeterInfo();

        /// <exception cref="InvalidAudioSourceException">The source can't be opened.</exception>
        /// <exception cref="DeviceNotFoundException">The named playback device is not found.</exception>
        public AudioPlayer(string key, AudioPlayerSettings settings)
        {
            Key = key;
            this.settings = new AudioPlayerSettings(settings);

            // An empty device id means the system default render device for the multimedia role.
            if (string.IsNullOrEmpty(this.settings.AudioDeviceId))
            {
                device = AudioDeviceFactory.Create(Utilities.MMDeviceHelpers.GetDefaultDevice(DataFlow.Render, Role.Multimedia));
            }
            else
            {
                device = AudioDeviceFactory.Create(this.settings.AudioDeviceId);
                // An id that names no device, or names a capture device, is rejected; a capture
                // device that was opened is disposed first.
                if (device == null || device.DeviceType != AudioDeviceType.Render)
                {
                    device?.Dispose();
                    throw new DeviceNotFoundException($"Playback device [{this.settings.AudioDeviceId}] not found");
                }
            }

            reader = OpenSource(this.settings.Source);
            // The chain is reader, then float samples, then volume, then metering; when no volume
            // is given the gain starts at 1, full level.
            volumeProvider = new VolumeSampleProvider(reader.ToSampleProvider())
            {
                Volume = this.settings.IsVolumeSpecified ? this.settings.Volume : 1f
            };
            meteringProvider = new MeteringSampleProvider(volumeProvider);
            meteringProvider.StreamVolume += OnStreamVolume;
        }

        public string Key { get; }

        /// <summary>
        /// Raised when playback ends, by the end of the source, by <see cref="Stop"/> or by an error.
        /// </summary>
        public event EventHandler<AudioPlayer> PlaybackStopped;

        /// <summary>
        /// Whether the player is to be deleted when playback ends.
        /// </summary>
        public bool AutoDelete => settings.AutoDelete;

        public bool AutoPlay => settings.AutoPlay;

        /// <summary>
        /// The playback position in milliseconds.
        /// </summary>
        public long Position => (long)reader.CurrentTime.TotalMilliseconds;

        /// <summary>
        /// The player volume, 0.0 (muted) to 1.0.
        /// </summary>
        public float Volume => volumeProvider.Volume;

        public AudioMeterInfo AudioMeterInfo => meterInfo;

        public AudioPlayerInfo PlayerInfo
        {
            get
            {
                lock (locker)
                {
                    // Position and Length are byte counts of the reader, while the Position
                    // property above is in milliseconds; CurrentTime and TotalTime give the same
                    // place as time.
                    return new AudioPlayerInfo
                    {
                        Key = Key,
                        Source = settings.Source,
                        DeviceId = device?.Id,
                        DeviceName = device?.Name,
                        DeviceVolume = device?.GetVolume(),
                        PlayerVolume = Volume,
                        PlaybackState = DataConverters.Convert(output?.PlaybackState ?? PlaybackState.Stopped),
                        Length = reader.Length,
                        Position = reader.Position,
                        TotalTime = reader.TotalTime,
                        CurrentTime = reader.CurrentTime
                    };
                }
            }
        }

        public void Play()
        {
            lock (locker)
            {
                if (output == null)
                {
                    if (device == null)
                    {
                        throw new DeviceNotFoundException("No playback device");
                    }
                    // The output uses shared mode with event sync and 200 ms latency. Init is
                    // given the metering stage, so every sample passes the volume and meter stages
                    // on its way out.
                    output = new WasapiOut(device.Device, AudioClientShareMode.Shared, true, 200);
                    output.PlaybackStopped += OnPlaybackStopped;
                    output.Init(meteringProvider);
                }
                output.Play();
            }
        }

        public void Pause()
        {
            lock (locker)
            {
                output?.Pause();
            }
        }

        /// <summary>
        /// Stops playback and rewinds to the start.
        /// </summary>
        public void Stop()
        {
            lock (locker)
            {
                output?.Stop();
                // The reader is rewound after stopping, so the next Play starts from the beginning
                // on the same output.
                reader.Position = 0;
            }
        }

        /// <summary>
        /// Rewinds to the start; a player that was playing goes on playing when asked to.
        /// </summary>
        public void Reset(bool resumePlayback)
        {
            lock (locker)
            {
                // Before the first Play there is no output, so wasPlaying is false and the Play
                // call below is never reached.
                var wasPlaying = output?.PlaybackState == PlaybackState.Playing;
                // Pausing rather than stopping keeps the output ready to continue from the rewound
                // position.
                output?.Pause();
                reader.Position = 0;
                if (wasPlaying && resumePlayback)
                {
                    output.Play();
                }
            }
        }

        /// <summary>
        /// Moves to a position in milliseconds, kept within the source.
        /// </summary>
        public void SetPosition(long position)
        {
            lock (locker)
            {
                var time = TimeSpan.FromMilliseconds(Math.Max(0, position));
                // The position is clamped: -50 gives 0, and 90000 on a 60-second source gives 60
                // seconds.
                reader.CurrentTime = time < reader.TotalTime ? time : reader.TotalTime;
            }
        }

        public void SetVolume(float volume)
        {
            // No lock is taken here; the volume stage reads this value as it scales later samples.
            volumeProvider.Volume = volume;
        }

        public void Dispose()
        {
            lock (locker)
            {
                if (output != null)
                {
                    // The output is unhooked before it is disposed, so listeners to
                    // PlaybackStopped hear nothing from it afterwards.
                    output.PlaybackStopped -= OnPlaybackStopped;
                    output.Dispose();
                    output = null;
                }
                meteringProvider.StreamVolume -= OnStreamVolume;
                reader.Dispose();
                device?.Dispose();
            }
        }

        static WaveStream OpenSource(string source)
        {
            try
            {
                var path = Uri.TryCreate(source, UriKind.Absolute, out var uri) && uri.IsFile ? uri.LocalPath : source;
                // Only an existing .wav file uses the WAV reader; other files and network URLs go
                // to Media Foundation.
                if (File.Exists(path) && string.Equals(Path.GetExtension(path), ".wav", StringComparison.OrdinalIgnoreCase))
                {
                    return new WaveFileReader(path);
                }
                return new MediaFoundationReader(path);
            }
            catch (Exception e)
            {
                throw new InvalidAudioSourceException($"Failed to open audio source [{source}]", e);
            }
        }

        void OnStreamVolume(object sender, StreamVolumeEventArgs e)
        {
            var peaks = e.MaxSampleValues;
            meterInfo = new AudioMeterInfo
            {
                LeftPeakValue = peaks.Length > 0 ? peaks[0] : 0,
                RightPeakValue = peaks.Length > 1 ? peaks[1] : (peaks.Length > 0 ? peaks[0] : 0),
                MasterPeakValue = peaks.Length > 1 ? Math.Max(peaks[0], peaks[1]) : (peaks.Length > 0 ? peaks[0] : 0)
            };
        }

        void OnPlaybackStopped(object sender, StoppedEventArgs e)
        {
            // The player is passed as the event data as well as the sender, which matches the
            // handler signature the manager uses.
            PlaybackStopped?.Invoke(this, this);
        }
    }
}
