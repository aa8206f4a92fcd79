using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Provides device management capabilities.
    /// </summary>
    public interface IMediaDeviceManager
    {
        /// <summary>
        /// Occurs when a device change event is raised on the underlying system.
        /// </summary>
        event EventHandler<MediaDeviceEventArgs> DeviceChangeEvent;

        /// <summary>
        /// Occurs when the audio mute status of the physical device changes.
        /// </summary>
        event EventHandler<HardwareAudioMuteEventArgs> HardwareAudioMuteEvent;

        /// <summary>
        /// Occurs when the audio off hook status of the physical device changes.
        /// </summary>
        event EventHandler<HardwareAudioOffHookEventArgs> HardwareAudioOffHookEvent;

        /// <summary>
        /// Occurs when the Hid Device Manager state changes.
        /// </summary>
        event EventHandler<HidDeviceManagerStateChangedEventArgs> HidDeviceManagerStateChangedEvent;

        /// <summary>
        /// Gets whether the device manager has been initialized.
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// Provides a strategy used to exclude devices from being selected.
        /// </summary>
        IBlacklistSelectionStrategy BlacklistStrategy { get; set; }

        /// <summary>
        /// Gets whether the hardware device is active.
        /// </summary>
        bool IsHardwareDeviceActive { get; }

        /// <summary>
        /// Gets whether the hardware device is muted.
        /// </summary>
        bool IsHardwareDeviceMuted { get; }

        /// <summary>
        /// Gets the audio input, video input, and output video devices asynchronously.
        /// </summary>
        /// <returns>A Task containing a MediaDeviceCollection object.</returns>
        Task<MediaDeviceCollection> GetMediaDevicesAsync();

        /// <summary>
        /// Selects the media devices asynchronously.
        /// </summary>
        /// <param name="mediaDeviceSelection">A MediaDeviceSelection object that contains a list of audio input, video input, and output video devices.</param>
        /// <returns>A Task.</returns>
        Task SelectMediaDevicesAsync(MediaDeviceSelection mediaDeviceSelection);

        /// <summary>
        /// Activates the hardware device asynchronously (change from the inactive state to the active state).
        /// </summary>
        /// <param name="muteState">The mute state.</param>
        /// <returns>A Task.</returns>
        Task ActivateHardwareDeviceAsync(bool muteState);

        /// <summary>
        /// Deactivates the hardware device asynchronously (change from the active state to the inactive state).
        /// </summary>
        /// <returns>A Task.</returns>
        Task DeactivateHardwareDeviceAsync();

        /// <summary>
        /// Mutes the hardware device asynchronously.
        /// </summary>
        /// <param name="muteState">The mute state.</param>
        /// <returns>A Task.</returns>
        Task MuteHardwareDeviceAsync(bool muteState);
    }
}
