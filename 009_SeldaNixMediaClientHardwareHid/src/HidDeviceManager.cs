/*
 * Keeps at most one HID microphone device active for the selected audio-input media device and
 * relays its hardware mute and off-hook events. The call order is SelectDeviceAsync, then
 * ActivateDeviceAsync, then DeactivateDeviceAsync or Dispose. SelectDeviceAsync stores a copy of
 * the media device and tears down the active device when the selection changes.
 * ActivateDeviceAsync creates the device from that copy, matches it against the whitelist, opens
 * it and subscribes to it. Every public async method does nothing when settings.EnableHid is false
 * and otherwise runs its work inside Task.Run. Assigning IsMuted or ActiveMicrophoneDevice raises
 * HidDeviceManagerStateChangedEvent, so listeners hear about activation, deactivation, unplugging
 * and every mute change.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Hardware.Hid
{
    /// <summary>
    ///     Maintains the HID devices state (one active HID device at a time).
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Unicode)]
    public class HidDeviceManager : Disposable, IHidDeviceManager
    {
        #region Fields

        private readonly ILogger logger;
        private readonly HidDeviceManagerSettings settings;

        /// <summary>
        /// Backing field that is written only through ActiveMicrophoneDevice, so that each change
        /// raises the state-changed event.
        /// </summary>
        private HidMicrophoneDevice activeMicrophoneDevice;
        /// <summary>
        /// The copy stored by the last SelectDeviceAsync call. New selections are compared against
        /// it, and ActivateDeviceAsync builds the HID device from it.
        /// </summary>
        private MediaDevice selectedMediaDevice;

        /// <summary>
        /// Mirrors the last requested or hardware-reported mute state, even while no device is
        /// active.
        /// </summary>
        private bool isMuted;

        #endregion

        #region Properties

        public bool IsActivated => ActiveMicrophoneDevice != null;

        public bool IsMuted
        {
            get => isMuted;
            // Raises the state event on every assignment, even when the value is unchanged.
            private set
            {
                isMuted = value;
                OnHidDeviceManagerStateChanged();
            }
        }
        
        private HidMicrophoneDevice ActiveMicrophoneDevice
        {
            get => activeMicrophoneDevice;
            set
            {
                activeMicrophoneDevice = value;
                OnHidDeviceManagerStateChanged();
            }
        }
        
        #endregion

        #region Events

        /// <summary>Event is raised at hardware change mute.</summary>
        public event EventHandler<HardwareAudioMuteEventArgs> HardwareAudioMuteEvent;

        /// <summary>Event is raised at hardware change off hook.</summary>
        public event EventHandler<HardwareAudioOffHookEventArgs> HardwareAudioOffHookEvent;

        /// <summary>Event is raised when HID device manager state changed.</summary>
        public event EventHandler<HidDeviceManagerStateChangedEventArgs> HidDeviceManagerStateChangedEvent;

        #endregion

        #region Constructors and Destructors

        public HidDeviceManager()
            : this(null, null)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="HidDeviceManager"/> class.
        /// </summary>
        /// <param name="settings">Optional. HID device manager settings.</param>
        /// <param name="loggerFacade">Optional. Logger facade. If not set errors won't be logged, just reported by exceptions.</param>
        public HidDeviceManager(HidDeviceManagerSettings settings, ILoggerFacade loggerFacade)
        {
            // The manager keeps its own settings object built from the argument, or a default one
            // when the argument is null.
            this.settings = settings != null ? new HidDeviceManagerSettings(settings) : new HidDeviceManagerSettings();
            this.logger = loggerFacade != null ? new LazyLogger<HidDeviceManager>(loggerFacade) : new LazyLogger<HidDeviceManager>();
        }

        protected override void Dispose(bool disposing)
        {
            // On a repeated Dispose, only the base class is called and no device teardown is
            // attempted.
            if (CheckDisposed())
            {
                base.Dispose(disposing);
                return;
            }

            try
            {
                IsDisposing = true;

                logger?.Trace("Disposing");

                // DeactivateHidDevice ignores null. Any teardown exception is logged rather than
                // rethrown, and the finally block still runs base.Dispose.
                DeactivateHidDevice(ActiveMicrophoneDevice);
            }
            catch (Exception ex)
            {
                logger?.Error($@"An exception occurred while disposing component - {ex}");
            }
            finally
            {
                base.Dispose(disposing);
                logger?.Trace("Disposed");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds a HidMicrophoneDevice only to read its DeviceInfo, without whitelisting, opening
        /// or activating it. Media devices that are not AudioIn yield null.
        /// </summary>
        public async Task<HidDeviceInfo> GetDeviceInfoAsync(MediaDevice mediaDevice)
        {
            if (!settings.EnableHid || mediaDevice == null)
            {
                return null;
            }

            return await Task.Run(() => 
                mediaDevice.DeviceType == MediaDeviceType.AudioIn ? HidMicrophoneDevice.CreateDevice(mediaDevice)?.DeviceInfo : null)
                .ConfigureAwait(false);
        }

        /// <summary>Select HID device based on media device.</summary>
        /// <param name="mediaDevice">Media device for which corresponding HID device should be found.</param>
        /// <returns>Task that should be awaited.</returns>
        public async Task SelectDeviceAsync(MediaDevice mediaDevice)
        {
            if (!settings.EnableHid)
            {
                return;
            }

            await Task.Run(() =>
            {
                logger.Info($@"Select device: {mediaDevice?.DeviceName}");

                // Equality means the same DeviceType and HardwareId, so selecting the same
                // microphone again leaves the active device running. Selecting null while null is
                // already stored also returns here.
                if (AreMediaDevicesEqual(mediaDevice))
                {
                    // Don't reactivate same device
                    return;
                }

                // Deactivate current HID device
                DeactivateHidDevice(ActiveMicrophoneDevice);
                // Setting null raises the state event with IsActivated false. A null selection is
                // stored as null, so a later activation creates nothing.
                ActiveMicrophoneDevice = null;

                // Update selected media device
                selectedMediaDevice = mediaDevice?.DeepCopy();
            }).ConfigureAwait(false);
        }

        /// <summary>Activate HID device based on last selected media device and set initial mute state.</summary>
        /// <param name="muteState">Mute state.</param>
        /// <returns>Task that should be awaited.</returns>
        public async Task ActivateDeviceAsync(bool muteState)
        {
            if (!settings.EnableHid)
            {
                return;
            }

            await Task.Run(() =>
            {
                // CreateHidDevice returns null for a missing or non-audio-input selection, or for
                // a device that is not whitelisted. If nothing is active in that case, both sides
                // are null and the first branch is taken, where SetState is skipped by the null
                // check.
                var hidDevice = CreateHidDevice(selectedMediaDevice);
                if (hidDevice == ActiveMicrophoneDevice)
                {
                    // Device already active, just update state
                    ActiveMicrophoneDevice?.SetState(true, muteState);
                }
                else
                {
                    // Deactivate current device
                    DeactivateHidDevice(ActiveMicrophoneDevice);

                    // Activate new device
                    ActivateHidDevice(hidDevice, muteState);
                    ActiveMicrophoneDevice = hidDevice;
                }

                // Recorded even when no device is active, so the state event carries the requested
                // mute state.
                IsMuted = muteState;
            }).ConfigureAwait(false);
        }

        /// <summary>Deactivate HID device.</summary>
        /// <returns>Task that should be awaited.</returns>
        public async Task DeactivateDeviceAsync()
        {
            if (!settings.EnableHid)
            {
                return;
            }

            await Task.Run(() =>
            {
                // The selection is kept, so a later ActivateDeviceAsync can recreate the device
                // for the same media device.
                DeactivateHidDevice(ActiveMicrophoneDevice);
                ActiveMicrophoneDevice = null;
            }).ConfigureAwait(false);
        }

        public async Task MuteAudioAsync(bool muteState)
        {
            if (!settings.EnableHid)
            {
                return;
            }

            await Task.Run(() =>
            {
                // IsActivated already implies a non-null device. Without a device, only the stored
                // mute state changes.
                if (IsActivated && ActiveMicrophoneDevice != null)
                {
                    logger.Info($"Mute HID device: {muteState}");
                    ActiveMicrophoneDevice.SetMute(muteState);
                }

                IsMuted = muteState;
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Null-aware comparison: two nulls are equal, and a null against a non-null is unequal.
        /// Otherwise only DeviceType and HardwareId are compared, so devices that differ only in
        /// name count as equal.
        /// </summary>
        private bool AreMediaDevicesEqual(MediaDevice other)
        {
            if (selectedMediaDevice == null && other == null)
            {
                return true;
            }

            if (selectedMediaDevice == null && other != null)
            {
                return false;
            }

            if (selectedMediaDevice != null && other == null)
            {
                return false;
            }

            return selectedMediaDevice.DeviceType == other.DeviceType && selectedMediaDevice.HardwareId == other.HardwareId;
        }

        /// <summary>
        /// Returns either null or a new, not yet opened device that carries its whitelist data
        /// format. A device with an unlisted vendor or product is disposed here, so the caller
        /// never has to release it.
        /// </summary>
        private HidMicrophoneDevice CreateHidDevice(MediaDevice mediaDevice)
        {
            if (mediaDevice == null || mediaDevice.DeviceType != MediaDeviceType.AudioIn)
            {
                return null;
            }

            var hidDevice = HidMicrophoneDevice.CreateDevice(mediaDevice);
            if (hidDevice == null)
            {
                return null;
            }

            var hidDataFormat = HidDeviceWhitelist.Find(hidDevice.DeviceInfo);
            if (hidDataFormat == null)
            {
                hidDevice.Dispose();
                return null;
            }

            hidDevice.HidDeviceDataFormat = hidDataFormat;
            
            logger.Info($"Found HID device {hidDevice.DeviceInfo?.DevicePath} for {mediaDevice.DeviceName}");
            return hidDevice;
        }

        /// <summary>
        /// The order is open, then subscribe, then SetState(true, muteState), which pushes the
        /// initial mute state to hardware once handlers are in place.
        /// </summary>
        private void ActivateHidDevice(HidMicrophoneDevice hidDevice, bool muteState)
        {
            if (hidDevice == null)
            {
                return;
            }

            logger.Info($"Activate HID device {hidDevice.DeviceInfo?.DevicePath}");

            hidDevice.Open();

            hidDevice.HardwareAudioMuteEvent += OnHardwareAudioMuteEvent;
            hidDevice.HardwareAudioOffHookEvent += OnHardwareAudioOffHookEvent;
            hidDevice.HardwareUnpluggedEvent += OnHardwareUnpluggedEvent;

            hidDevice.SetState(true, muteState);
        }

        /// <summary>
        /// Teardown runs in reverse. Handlers are removed first so that no hardware event reaches
        /// the manager during teardown. SetState(false, false) then clears the device state before
        /// Close and Dispose. The caller must clear ActiveMicrophoneDevice itself.
        /// </summary>
        private void DeactivateHidDevice(HidMicrophoneDevice hidDevice)
        {
            if (hidDevice == null)
            {
                return;
            }

            logger.Info($"Deactivate HID device {hidDevice.DeviceInfo?.DevicePath}");

            hidDevice.HardwareAudioMuteEvent -= OnHardwareAudioMuteEvent;
            hidDevice.HardwareAudioOffHookEvent -= OnHardwareAudioOffHookEvent;
            hidDevice.HardwareUnpluggedEvent -= OnHardwareUnpluggedEvent;

            hidDevice.SetState(false, false);
            hidDevice.Close();
            hidDevice.Dispose();
        }

        private void OnHardwareUnpluggedEvent(object sender, EventArgs e)
        {
            logger.Info("HID device unplugged");

            // Tears down the active device rather than the sender. The selection stays, so
            // ActivateDeviceAsync can try again after the device is replugged.
            DeactivateHidDevice(ActiveMicrophoneDevice);

            ActiveMicrophoneDevice = null;
        }

        private void OnHardwareAudioMuteEvent(object sender, HardwareAudioMuteEventArgs e)
        {
            logger.Info($"HID device changed mute state: {e.IsMuted}");

            // The stored state is updated first, so HidDeviceManagerStateChangedEvent fires before
            // the forwarded mute event.
            IsMuted = e.IsMuted;

            HardwareAudioMuteEvent?.Invoke(sender, e);
        }

        private void OnHardwareAudioOffHookEvent(object sender, HardwareAudioOffHookEventArgs e)
        {
            logger.Info($"HID device changed off hook state: {e.IsOffHook}");

            // Off-hook changes are forwarded unchanged and do not touch manager state.
            HardwareAudioOffHookEvent?.Invoke(sender, e);
        }

        private void OnHidDeviceManagerStateChanged()
        {
            logger.Info($"HID device manager state changed: IsActivate = {IsActivated}, IsMuted = {IsMuted}");

            // The event args hold the values of IsActivated and IsMuted at the moment the event is
            // raised.
            HidDeviceManagerStateChangedEvent?.Invoke(this, new HidDeviceManagerStateChangedEventArgs(IsActivated, IsMuted));
        }
        
        #endregion
    }
}
