/*
 * Event side of the device contract: five events whose argument types pair with the Raise methods
 * of IDeviceEventEmitter, plus the close and subscribe lifecycle of IEventSource.
 */
using System;
using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaFacade.Interfaces {
    public interface IDeviceEventSource : IEventSource {

        event EventHandler<MediaDeviceEventArgs> MediaDeviceEvent;

        event EventHandler<HardwareAudioMuteEventArgs> HardwareAudioMuteEvent;

        event EventHandler<HardwareAudioOffHookEventArgs> HardwareAudioOffHookEvent;

        event EventHandler<HidDeviceManagerStateChangedEventArgs> HidDeviceManagerStateChangedEvent;

        event EventHandler<DisplayDeviceEventArgs> DisplayDeviceEvent;
    }
}
