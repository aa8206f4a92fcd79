 /*
  * Contract for enumerating media devices, applying a device selection asynchronously, and
  * reporting device changes through an event; the blacklist selection strategy is a settable,
  * swappable dependency.
  */
 using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Strategy.Interfaces;
using SeldaNix.MediaClient.Events;
using System;
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Interfaces
{
    public interface IMediaDeviceManager
    {
        event EventHandler<MediaDeviceEventArgs> DeviceChangeEvent;

        bool IsInitialized { get; }

        Task<MediaDeviceCollection> GetMediaDevicesAsync();

        Task SelectMediaDevicesAsync(MediaDeviceSelection mediaDeviceSelection);

        IBlacklistSelectionStrategy BlacklistStrategy { get; set; }
    }
}
