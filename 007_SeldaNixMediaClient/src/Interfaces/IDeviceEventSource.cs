/*
 * Extends the subscribable event source with separate events for media device changes and display
 * device changes.
 */
using System;
using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaClient.Interfaces
{
    public interface IDeviceEventSource : IEventSource
    {
        event EventHandler<MediaDeviceEventArgs> MediaDeviceEvent;
        event EventHandler<DisplayDeviceEventArgs> DisplayDeviceEvent;
    }
}
