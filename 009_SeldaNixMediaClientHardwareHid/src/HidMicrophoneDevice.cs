/*
 * The code binds one headset's HID interface to hook and mute events. CreateDevice parses the
 * vendor and product ids from a hardware id, finds a matching device and wraps it. Open starts a
 * background thread that reads input reports and decodes them through HidDeviceDataFormat; the
 * off-hook and mute events are raised on that thread. isOffHook and isMuted are shared between
 * input decoding, SetState/SetMute and the output reports that light the indicators. A null stream
 * field means the device is closed, and HidDeviceDataFormat must be set before any report is
 * decoded or written.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using HidSharp;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaClient.Hardware.Hid
{
    /// <summary>
    /// The HID telephony interface of a headset's microphone: reads its hook and mute buttons and lights its
    /// hook and mute indicators. The device layer is the HidSharp package.
    /// </summary>
    public class HidMicrophoneDevice : Disposable
    {
        #region Fields

        /// <summary>
        /// Four hex digits after "vid_" in any case are captured. "VID_1A2B&amp;PID_3C4D" yields
        /// vendor 6699 and product 15437, and only the first match is used.
        /// </summary>
        private static readonly Regex VendorIdPattern = new Regex("vid_([0-9a-f]{4})", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex ProductIdPattern = new Regex("pid_([0-9a-f]{4})", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// This may be null, as the constructor does not check it; Open then does nothing.
        /// </summary>
        private readonly HidDevice hidDevice;
        /// <summary>
        /// Close sets this to null, and the read loop stops once it sees null.
        /// </summary>
        private HidStream stream;
        private Thread readThread;
        private bool isOffHook;
        private bool isMuted;
        /// <summary>
        /// The mute button bit of the previous report, so that a held button toggles mute only
        /// once.
        /// </summary>
        private bool lastMuteButton;

        #endregion

        #region Properties

        public HidDeviceInfo DeviceInfo { get; }

        /// <summary>
        /// While null, input reports are ignored and no output report is written.
        /// </summary>
        public HidDeviceDataFormat HidDeviceDataFormat { get; set; }

        /// <summary>
        /// The device list that is searched for headsets; null means HidSharp's list of this machine's devices.
        /// </summary>
        internal static DeviceList Devices { get; set; }

        #endregion

        #region Events

        public event EventHandler<HardwareAudioMuteEventArgs> HardwareAudioMuteEvent;

        public event EventHandler<HardwareAudioOffHookEventArgs> HardwareAudioOffHookEvent;

        public event EventHandler HardwareUnpluggedEvent;

        #endregion

        #region Constructors

        internal HidMicrophoneDevice(HidDeviceInfo deviceInfo, HidDevice hidDevice)
        {
            DeviceInfo = deviceInfo ?? throw new ArgumentNullException(nameof(deviceInfo));
            this.hidDevice = hidDevice;
        }

        /// <summary>
        /// Finds the telephony HID interface of the device whose hardware id names the vendor and product
        /// ("vid_XXXX&amp;pid_XXXX"); null when the id names none or no such device is attached.
        /// </summary>
        public static HidMicrophoneDevice CreateDevice(MediaDevice mediaDevice)
        {
            if (mediaDevice == null || !TryParseIds(mediaDevice.HardwareId, out int vendorId, out int productId))
            {
                return null;
            }

            // Only the first device listed for the vendor and product pair is taken.
            var device = (Devices ?? DeviceList.Local).GetHidDevices(vendorId, productId).FirstOrDefault();
            if (device == null)
            {
                return null;
            }

            // The hex strings are four uppercase digits, so 6699 becomes "1A2B".
            var info = new HidDeviceInfo
            {
                VendorId = vendorId,
                VendorIdHexString = vendorId.ToString("X4", CultureInfo.InvariantCulture),
                ProductId = productId,
                ProductIdHexString = productId.ToString("X4", CultureInfo.InvariantCulture),
                DevicePath = device.DevicePath,
                Version = device.ReleaseNumberBcd
            };

            return new HidMicrophoneDevice(info, device);
        }

        internal static bool TryParseIds(string hardwareId, out int vendorId, out int productId)
        {
            // The out values are zeroed first, so a false result always leaves them at 0.
            vendorId = productId = 0;
            var vid = VendorIdPattern.Match(hardwareId ?? string.Empty);
            var pid = ProductIdPattern.Match(hardwareId ?? string.Empty);
            if (!vid.Success || !pid.Success)
            {
                return false;
            }

            // Parsing cannot fail here, because each group holds exactly four hex digits.
            vendorId = int.Parse(vid.Groups[1].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            productId = int.Parse(pid.Groups[1].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Opens the device and starts reading its input reports.
        /// </summary>
        public void Open()
        {
            // Returns quietly when the device is already open, has no HID device, or cannot be
            // opened.
            if (stream != null || hidDevice == null || !hidDevice.TryOpen(out stream))
            {
                return;
            }

            // Read blocks until a report arrives or Close disposes the stream, which makes Read
            // throw.
            stream.ReadTimeout = Timeout.Infinite;
            // As a background thread it does not keep the process alive.
            readThread = new Thread(ReadLoop) { IsBackground = true, Name = "HidMicrophoneDevice" };
            readThread.Start();
        }

        public void Close()
        {
            var current = stream;
            // The field is cleared before disposing, so the read loop's exception filter sees null
            // and treats the error as a close, not an unplug.
            stream = null;
            current?.Dispose();
        }

        /// <summary>
        /// Lights the hook and mute indicators.
        /// </summary>
        public void SetState(bool offHook, bool mute)
        {
            // Later mute-button presses toggle from the mute value set here.
            isOffHook = offHook;
            isMuted = mute;
            WriteOutputReports();
        }

        public void SetMute(bool mute)
        {
            isMuted = mute;
            WriteOutputReports();
        }

        /// <summary>
        /// Reads one input report (report id first): a change of the hook bit raises the off-hook event, a press
        /// of the mute button toggles the mute state and raises the mute event.
        /// </summary>
        internal void OnInputReport(byte[] report)
        {
            var format = HidDeviceDataFormat;
            if (format == null || report == null || report.Length < 2)
            {
                return;
            }

            // The bits are read from the byte after the report id.
            bool offHook = (report[1] & format.InputOffHookBitMask) != 0;
            bool muteButton = (report[1] & format.InputMuteBitMask) != 0;

            // The event fires only on a change; isOffHook starts false, so the first report with
            // the hook bit set raises it.
            if (offHook != isOffHook)
            {
                isOffHook = offHook;
                HardwareAudioOffHookEvent?.Invoke(this, new HardwareAudioOffHookEventArgs(offHook));
            }

            // Only a rising edge toggles mute. Button bits 0,1,1,0,1 toggle it twice.
            if (muteButton && !lastMuteButton)
            {
                isMuted = !isMuted;
                HardwareAudioMuteEvent?.Invoke(this, new HardwareAudioMuteEventArgs(isMuted));
            }

            lastMuteButton = muteButton;

            // This echoes the updated state to the indicators straight away.
            if (format.SynchronizeInputOutput)
            {
                WriteOutputReports();
            }
        }

        private void ReadLoop()
        {
            // The buffer is at least two bytes. A shorter read is dropped by OnInputReport's
            // length check.
            var buffer = new byte[Math.Max(2, hidDevice.GetMaxInputReportLength())];
            try
            {
                while (stream != null)
                {
                    int count = stream.Read(buffer, 0, buffer.Length);
                    if (count > 0)
                    {
                        // Only the bytes actually read are passed on.
                        OnInputReport(buffer.Take(count).ToArray());
                    }
                }
            }
            catch (Exception) when (stream == null)
            {
                // closed on purpose
            }
            catch (Exception)
            {
                // Any other read error is treated as an unplug, and the loop ends.
                HardwareUnpluggedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        private void WriteOutputReports()
        {
            var format = HidDeviceDataFormat;
            var current = stream;
            if (format == null || current == null)
            {
                return;
            }

            try
            {
                // With a shared report id both bits are OR-ed into one report. Otherwise each
                // indicator gets its own two-byte report.
                if (format.OutputOffHookReportId == format.OutputMuteReportId)
                {
                    current.Write(new byte[] { format.OutputOffHookReportId, (byte)((isOffHook ? format.OutputOffHookBitMask : 0) | (isMuted ? format.OutputMuteBitMask : 0)) });
                }
                else
                {
                    current.Write(new byte[] { format.OutputOffHookReportId, isOffHook ? format.OutputOffHookBitMask : (byte)0 });
                    current.Write(new byte[] { format.OutputMuteReportId, isMuted ? format.OutputMuteBitMask : (byte)0 });
                }
            }
            catch (Exception)
            {
                // A failed write raises the unplugged event but leaves the stream open.
                HardwareUnpluggedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Closing here stops the read loop before the base disposal runs.
            Close();
            base.Dispose(disposing);
        }

        #endregion
    }
}
