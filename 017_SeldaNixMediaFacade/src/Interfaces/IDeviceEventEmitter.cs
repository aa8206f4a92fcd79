/*
 * Contract for raising five kinds of device notifications: media devices, displays, hardware audio
 * mute, hardware audio off-hook and HID device manager state. Each kind has a one-argument method
 * and a second one that also takes raiseAsync. The argument types match those of the events in
 * IDeviceEventSource.
 */
using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaFacade.Interfaces {
    public interface IDeviceEventEmitter {

        void RaiseMediaDeviceEvent(MediaDeviceEventArgs args);

        void RaiseMediaDeviceEvent(MediaDeviceEventArgs args, bool raiseAsync);

        void RaiseDisplayDeviceEvent(DisplayDeviceEventArgs args);

        void RaiseDisplayDeviceEvent(DisplayDeviceEventArgs args, bool raiseAsync);

        void RaiseHardwareAudioMuteEvent(HardwareAudioMuteEventArgs args);

        void RaiseHardwareAudioMuteEvent(HardwareAudioMuteEventArgs args, bool raiseAsync);

        void RaiseHardwareAudioOffHookEvent(HardwareAudioOffHookEventArgs args);

        void RaiseHardwareAudioOffHookEvent(HardwareAudioOffHookEventArgs args, bool raiseAsync);

        void RaiseHidDeviceManagerStateChangedEvent(HidDeviceManagerStateChangedEventArgs args);

        void RaiseHidDeviceManagerStateChangedEvent(HidDeviceManagerStateChangedEventArgs args, bool raiseAsync);
    }
}
