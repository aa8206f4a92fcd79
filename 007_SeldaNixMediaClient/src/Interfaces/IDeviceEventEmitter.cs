/*
 * Lets code raise media and display device events; each kind has an overload with a raiseAsync
 * flag, so the caller can choose asynchronous raising.
 */
using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaClient.Interfaces
{
    public interface IDeviceEventEmitter
    {
        void RaiseMediaDeviceEvent(MediaDeviceEventArgs args);
        void RaiseMediaDeviceEvent(MediaDeviceEventArgs args, bool raiseAsync);
        void RaiseDisplayDeviceEvent(DisplayDeviceEventArgs args);
        void RaiseDisplayDeviceEvent(DisplayDeviceEventArgs args, bool raiseAsync);
    }
}
