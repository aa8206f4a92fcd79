/*
 * Exposes the facade's media and HID device operations and tracks two flags: whether a hardware
 * device is active and whether it is muted. The flags are updated from two sides: after each
 * activate, deactivate or mute call to the facade completes, and from the facade's device events.
 * They therefore hold whichever of these came last. Device change and off-hook events are only
 * re-raised, while mute and HID state events first update the flags. All of them are re-raised
 * with this manager as sender.
 */
using System;
using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.Strategy.Interfaces;
using IMediaFacade = SeldaNix.MediaFacade.Interfaces.IMediaFacade;

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// The media client's device manager: media and hardware (HID) devices, through the media facade.
    /// </summary>
    internal sealed class MediaDeviceManager : MediaFacadeHost, IMediaDeviceManager
    {
        private readonly ILogger logger;

        public event EventHandler<MediaDeviceEventArgs> DeviceChangeEvent;
        public event EventHandler<HardwareAudioMuteEventArgs> HardwareAudioMuteEvent;
        public event EventHandler<HardwareAudioOffHookEventArgs> HardwareAudioOffHookEvent;
        public event EventHandler<HidDeviceManagerStateChangedEventArgs> HidDeviceManagerStateChangedEvent;

        public MediaDeviceManager(IMediaFacade mediaFacade, ILoggerFacade loggerFacade) : base(mediaFacade)
        {
            logger = new LazyLogger<MediaDeviceManager>(loggerFacade);
            var source = mediaFacade.DeviceEventSource;
            source.MediaDeviceEvent += (s, e) => DeviceChangeEvent?.Invoke(this, e);
            source.HardwareAudioMuteEvent += OnHardwareAudioMute;
            source.HardwareAudioOffHookEvent += (s, e) => HardwareAudioOffHookEvent?.Invoke(this, e);
            source.HidDeviceManagerStateChangedEvent += OnHidDeviceManagerStateChanged;
            // Set only after every facade event subscription above is in place; nothing in this
            // class clears it.
            IsInitialized = true;
        }

        public bool IsInitialized { get; private set; }

        public IBlacklistSelectionStrategy BlacklistStrategy { get; set; }

        public bool IsHardwareDeviceActive { get; private set; }

        public bool IsHardwareDeviceMuted { get; private set; }

        public Task<MediaDeviceCollection> GetMediaDevicesAsync()
        {
            AssertDisposed();
            AssertMediaFacade();
            return MediaFacade.GetMediaDevicesAsync();
        }

        public Task SelectMediaDevicesAsync(MediaDeviceSelection mediaDeviceSelection)
        {
            AssertDisposed();
            AssertMediaFacade();
            // The null check comes after the disposal and facade checks, so a disposed manager
            // given a null selection reports the disposal rather than ArgumentNullException.
            if (mediaDeviceSelection == null)
            {
                throw new ArgumentNullException(nameof(mediaDeviceSelection));
            }

            return MediaFacade.SelectMediaDevicesAsync(mediaDeviceSelection);
        }

        public async Task ActivateHardwareDeviceAsync(bool muteState)
        {
            AssertDisposed();
            AssertMediaFacade();
            // The flags change only after the facade call completes. If the call throws, both keep
            // their previous values.
            await MediaFacade.ActivateHardwareDeviceAsync(muteState).ConfigureAwait(false);
            IsHardwareDeviceActive = true;
            IsHardwareDeviceMuted = muteState;
        }

        public async Task DeactivateHardwareDeviceAsync()
        {
            AssertDisposed();
            AssertMediaFacade();
            await MediaFacade.DeactivateHardwareDeviceAsync().ConfigureAwait(false);
            // The muted flag is left as it was.
            IsHardwareDeviceActive = false;
        }

        public async Task MuteHardwareDeviceAsync(bool muteState)
        {
            AssertDisposed();
            AssertMediaFacade();
            await MediaFacade.MuteHardwareDeviceAsync(muteState).ConfigureAwait(false);
            IsHardwareDeviceMuted = muteState;
        }

        private void OnHardwareAudioMute(object sender, HardwareAudioMuteEventArgs e)
        {
            // Updates the flag before re-raising, so HardwareAudioMuteEvent handlers already read
            // the new IsHardwareDeviceMuted.
            IsHardwareDeviceMuted = e.IsMuted;
            HardwareAudioMuteEvent?.Invoke(this, e);
        }

        private void OnHidDeviceManagerStateChanged(object sender, HidDeviceManagerStateChangedEventArgs e)
        {
            // Both flags are taken from the event before it is re-raised, overriding the values
            // set by earlier activate and mute calls.
            IsHardwareDeviceActive = e.IsActivated;
            IsHardwareDeviceMuted = e.IsMuted;
            HidDeviceManagerStateChangedEvent?.Invoke(this, e);
        }
    }
}
