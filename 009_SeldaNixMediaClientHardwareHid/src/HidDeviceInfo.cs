/*
 * Describes one HID device by vendor and product ID (as numbers and as hex strings), device path,
 * version and usage values. HidDeviceWhitelist.Find matches on VendorId and ProductId, while the
 * hex strings and the path only feed log messages here. String properties start as empty strings,
 * not null.
 */
using System.Runtime.InteropServices;

namespace SeldaNix.MediaClient.Hardware.Hid
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Unicode)]
    public class HidDeviceInfo
    {
        #region Properties

        public string VendorIdHexString { get; internal set; } = string.Empty;

        public int VendorId { get; internal set; }

        public string ProductIdHexString { get; internal set; } = string.Empty;

        public int ProductId { get; internal set; }

        public string DevicePath { get; internal set; } = string.Empty;

        public int Version { get; internal set; }

        public short Usage { get; internal set; }

        public short UsagePage { get; internal set; }

        #endregion
    }
}
