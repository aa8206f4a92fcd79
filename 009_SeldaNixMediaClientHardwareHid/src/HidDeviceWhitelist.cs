/*
 * Maps a HID device's vendor ID, then its product ID, to the report IDs and bit masks used to
 * drive it. The table is a static readonly nested dictionary built once at type initialization and
 * only read afterwards. HidDeviceManager.CreateHidDevice calls Find and disposes the device when
 * Find returns null, so a vendor or product missing here means the device is never activated.
 * Within a vendor, an exact product entry wins over the entry under key 0, which applies to all of
 * that vendor's other products.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.MediaClient.Hardware.Hid
{
    /// <summary>
    ///     Contains compiled list of supported devices.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Unicode)]
    public static class HidDeviceWhitelist
    {
        #region Constants

        // ReSharper disable InconsistentNaming

        private const int JabraVendorId = 0x0B0E;
        private const int PolycomVendorId = 0x047F;
        public const int OwlVendorId = 0x2E43;

        /// <summary>
        /// Product key that serves as the vendor-wide fallback in Find. It is tried only after the
        /// exact product ID misses. For example, vendor 0x0B0E with product 0x245D gets its own
        /// entry (input off-hook mask 0b00000010, mute 0b00001000), while any other 0x0B0E product
        /// falls back to the key-0 entry (0b00000001 and 0b00000100).
        /// </summary>
        private const int AllProductIds = 0;

        // ReSharper restore InconsistentNaming

        #endregion

        #region Fields

        private static readonly IDictionary<int, IDictionary<int, HidDeviceDataFormat>> Whitelist = new Dictionary<int, IDictionary<int, HidDeviceDataFormat>>
        {
            {
                JabraVendorId,
                new Dictionary<int, HidDeviceDataFormat>
                {
                    {
                        AllProductIds,
                        new HidDeviceDataFormat
                        {
                            OutputOffHookReportId = 0x02,
                            OutputOffHookBitMask = 0b00000001,
                            OutputMuteReportId = 0x02,
                            OutputMuteBitMask = 0b00000010,
                            InputOffHookBitMask = 0b00000001,
                            InputMuteBitMask = 0b00000100,
                            SynchronizeInputOutput = true
                        }
                    },
                    {
                        0x245D,
                        new HidDeviceDataFormat
                        {
                            OutputOffHookReportId = 0x02,
                            OutputOffHookBitMask = 0b00000001,
                            OutputMuteReportId = 0x02,
                            OutputMuteBitMask = 0b00000010,
                            InputOffHookBitMask = 0b00000010,
                            InputMuteBitMask = 0b00001000,
                            SynchronizeInputOutput = true
                        }
                    }
                }
            },
            {
                OwlVendorId,
                new Dictionary<int, HidDeviceDataFormat>
                {
                    {
                        0x0220,
                        new HidDeviceDataFormat
                        {
                            OutputOffHookReportId = 0x03,
                            OutputOffHookBitMask = 0b11111110,
                            OutputMuteReportId = 0x03,
                            OutputMuteBitMask = 0b00000001,
                            InputOffHookBitMask = 0b00000001,
                            InputMuteBitMask =  0b00000000,
                            SynchronizeInputOutput = false
                        }
                    },
                    {
                        0x0230,
                        new HidDeviceDataFormat
                        {
                            OutputOffHookReportId = 0x03,
                            OutputOffHookBitMask = 0b11111110,
                            OutputMuteReportId = 0x04,
                            OutputMuteBitMask = 0b00000001,
                            InputOffHookBitMask = 0b00000001,
                            InputMuteBitMask =  0b00000000,
                            SynchronizeInputOutput = false
                        }
                    }
                }
            },
            {
                PolycomVendorId,
                new Dictionary<int, HidDeviceDataFormat>
                {
                    {
                        0x015C,
                        new HidDeviceDataFormat
                        {
                            OutputOffHookReportId = 0x24,
                            OutputOffHookBitMask = 0b00000001,
                            OutputMuteReportId = 0x23,
                            OutputMuteBitMask = 0b00000001,
                            InputOffHookBitMask = 0b00000001,
                            InputMuteBitMask =  0b00000010,
                            SynchronizeInputOutput = false
                        }
                    },
                    {
                        0x430C,
                        new HidDeviceDataFormat
                        {
                            OutputOffHookReportId = 0x17,
                            OutputOffHookBitMask = 0b00000001,
                            OutputMuteReportId = 0x09,
                            OutputMuteBitMask = 0b00000001,
                            InputOffHookBitMask = 0b00000001,
                            InputMuteBitMask =  0b00000100,
                            SynchronizeInputOutput = false
                        }
                    },
                    {
                        0xC055,
                        new HidDeviceDataFormat
                        {
                            OutputOffHookReportId = 0x17,
                            OutputOffHookBitMask = 0b00000001,
                            OutputMuteReportId = 0x09,
                            OutputMuteBitMask = 0b00000001,
                            InputOffHookBitMask = 0b00000010,
                            InputMuteBitMask =  0b00000001,
                            SynchronizeInputOutput = false
                        }
                    }
                }
            },
        };

        /// <summary>
        /// A single logger shared by every Find call, since the class is static.
        /// </summary>
        private static ILogger logger = new LazyLogger(nameof(HidDeviceWhitelist));

        #endregion

        #region Methods

        /// <summary>
        /// Two-level lookup: vendor, then exact product, then the vendor's key-0 entry, otherwise
        /// null. Examples: vendor 0x047F with product 0x430C returns its own entry. Vendor 0x047F
        /// with product 0x1234 has no exact entry and no key-0 entry, so it returns null. Vendor
        /// 0x2E43 with product 0x0230 returns the entry whose mute report ID is 0x04.
        /// </summary>
        public static HidDeviceDataFormat Find(HidDeviceInfo hidDeviceInfo)
        {
            // A null argument returns null without logging.
            if (hidDeviceInfo == null)
            {
                return null;
            }

            // Any exception during lookup is logged and turned into null, so callers treat it the
            // same as an unsupported device.
            try
            {
                if (!Whitelist.TryGetValue(hidDeviceInfo.VendorId, out var productIds))
                {
                    // We don't support vendor
                    logger.Info($"HID device vendor {hidDeviceInfo.VendorIdHexString} is not whitelisted");
                    return null;
                }

                // The exact product match is checked before the key-0 fallback, so a
                // model-specific entry always overrides the vendor default.
                if (productIds.TryGetValue(hidDeviceInfo.ProductId, out var hidDataFormat))
                {
                    // We support this device (vendor + product)
                    logger.Info($"HID device (vendor: {hidDeviceInfo.VendorIdHexString}, product: {hidDeviceInfo.ProductIdHexString}) is whitelisted");
                    // The shared table instance itself is returned, not a new object. The same
                    // reference is therefore handed to every matching device.
                    return hidDataFormat;
                }

                // Reached only when the vendor is listed but the product is not. Vendors without a
                // key-0 entry fall through to null.
                if (productIds.TryGetValue(AllProductIds, out var hidDataFormatDefault))
                {
                    // We support this device (vendor and all products from that vendor)
                    logger.Info($"HID device (vendor: {hidDeviceInfo.VendorIdHexString}, product: {hidDeviceInfo.ProductIdHexString}) is whitelisted");
                    return hidDataFormatDefault;
                }

                // We don't support this device
                logger.Info($"HID device (vendor: {hidDeviceInfo.VendorIdHexString}, product: {hidDeviceInfo.ProductIdHexString}) is not whitelisted");
                return null;
            }
            catch (Exception ex)
            {
                logger.Error($"Error while searching HID device in whitelist - {ex}");
                return null;
            }
        }

        #endregion
    }
}
