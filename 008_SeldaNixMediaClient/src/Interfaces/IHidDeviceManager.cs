/*
 * Declares a HID device manager with members to select a device, activate it with a mute flag,
 * deactivate it and set mute, plus IsActivated and IsMuted and events for mute, off-hook and
 * manager state changes.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using System;
using System.Threading.Tasks;


namespace SeldaNix.MediaClient.Interfaces
{
    public interface IHidDeviceManager
    {
        bool IsActivated { get; }
        bool IsMuted { get; }
        event EventHandler<HardwareAudioMuteEventArgs> HardwareAudioMuteEvent;
        event EventHandler<HardwareAudioOffHookEventArgs> HardwareAudioOffHookEvent;
        event EventHandler<HidDeviceManagerStateChangedEventArgs> HidDeviceManagerStateChangedEvent;
        Task SelectDeviceAsync(MediaDevice mediaDevice);
        Task ActivateDeviceAsync(bool muteState);
        Task DeactivateDeviceAsync();
        Task MuteAudioAsync(bool muteState);
    }
}
