/*
 * Follows the levels of one recording device without keeping the captured samples. The constructor
 * chooses the device: the one whose id is in the settings, or else the default communications
 * capture endpoint. StartMonitoring creates the WASAPI capture on its first call and reuses it
 * afterwards, and Stop only pauses it. All changes to the capture happen under one lock, and
 * RecorderInfo reads under the same lock. Dispose releases the capture and then the device.
 */
using System;
using NAudio.CoreAudioApi;
using SeldaNix.AudioManager.DTOs;
using SeldaNix.AudioManager.DTOs.Converters;
using SeldaNix.AudioManager.Exceptions;

namespace SeldaNix.AudioManager.Impl
{
    /// <summary>
    /// Captures from one recording device to follow its levels (monitoring); the captured
    /// samples are not kept.
    /// </summary>
    internal sealed class AudioRecorder : IDisposable
    {
        private readonly object locker = new object();
        private readonly AudioRecorderSettings settings;
        private readonly AudioDevice device;
        private WasapiCapture capture;

        /// <exception cref="DeviceNotFoundException">The recording device is not found.</exception>
        public AudioRecorder(string key, AudioRecorderSettings settings)
        {
            Key = key;
            this.settings = new AudioRecorderSettings(settings);

            device = string.IsNullOrEmpty(this.settings.AudioDeviceId)
                ? AudioDeviceFactory.Create(Utilities.MMDeviceHelpers.GetDefaultDevice(DataFlow.Capture, Role.Communications))
                : AudioDeviceFactory.Create(this.settings.AudioDeviceId);
            // A missing endpoint, or an id that names a playback endpoint, is rejected. The device
            // opened for a wrong type is disposed before the throw, so a failed constructor leaves
            // nothing open.
            if (device == null || device.DeviceType != AudioDeviceType.Capture)
            {
                device?.Dispose();
                throw new DeviceNotFoundException($"Recording device [{this.settings.AudioDeviceId}] not found");
            }
        }

        public string Key { get; }

        public bool AutoRecord => settings.AutoRecord;

        public AudioDevice Device => device;

        public AudioMeterInfo AudioMeterInfo => device.GetMeterInfo();

        public AudioRecorderInfo RecorderInfo
        {
            get
            {
                lock (locker)
                {
                    // CaptureState reads Stopped when no capture exists, either before the first
                    // StartMonitoring or after Dispose.
                    return new AudioRecorderInfo
                    {
                        Key = Key,
                        DeviceId = device.Id,
                        DeviceName = device.Name,
                        DeviceVolume = device.GetVolume(),
                        CaptureState = DataConverters.Convert(capture?.CaptureState ?? CaptureState.Stopped)
                    };
                }
            }
        }

        /// <summary>
        /// Starts capturing; false when the device can't be opened.
        /// </summary>
        public bool StartMonitoring()
        {
            lock (locker)
            {
                try
                {
                    if (capture == null)
                    {
                        // In NAudio the second argument selects event-driven capture and the third
                        // is the buffer length in milliseconds.
                        capture = new WasapiCapture(device.Device, true, settings.AudioBufferLength);
                    }
                    // A second call while already recording returns true without restarting the
                    // capture.
                    if (capture.CaptureState == CaptureState.Stopped)
                    {
                        capture.StartRecording();
                    }
                    return true;
                }
                catch (Exception)
                {
                    // A failure to open or to start the device returns false instead of throwing.
                    return false;
                }
            }
        }

        public void Stop()
        {
            lock (locker)
            {
                // This check lets Stop be called any number of times, and before any capture
                // exists.
                if (capture != null && capture.CaptureState != CaptureState.Stopped)
                {
                    capture.StopRecording();
                }
            }
        }

        public void Dispose()
        {
            lock (locker)
            {
                // The capture is released before the device it was built on. Clearing the field
                // makes RecorderInfo report Stopped afterwards.
                capture?.Dispose();
                capture = null;
                device.Dispose();
            }
        }
    }
}
