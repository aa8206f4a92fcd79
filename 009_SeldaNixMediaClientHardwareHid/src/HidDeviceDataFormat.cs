/*
 * Holds the HID report IDs and bit masks one device model needs: which output report and bits
 * drive off-hook and mute, which input bits report them, and a synchronization flag.
 * HidDeviceWhitelist builds the instances and HidDeviceManager attaches one to each device it
 * creates.
 */
using System.Runtime.InteropServices;

namespace SeldaNix.MediaClient.Hardware.Hid
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Unicode)]
    public class HidDeviceDataFormat
    {
        #region Properties

        public byte OutputOffHookReportId { get; internal set; }

        public byte OutputOffHookBitMask { get; internal set; }

        public byte OutputMuteReportId { get; internal set; }

        public byte OutputMuteBitMask { get; internal set; }

        public byte InputOffHookBitMask { get; internal set; }

        public byte InputMuteBitMask { get; internal set; }

        public bool SynchronizeInputOutput { get; internal set; }

        #endregion
    }
}
