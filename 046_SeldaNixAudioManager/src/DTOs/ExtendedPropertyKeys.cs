/*
 * Defines NAudio PropertyKey values for device property lookups, each made of a format GUID plus a
 * property id. The first two share one format GUID and differ only in id, 24 versus 2.
 */
using NAudio.CoreAudioApi;

namespace SeldaNix.AudioManager.DTOs {

	public static class ExtendedPropertyKeys {

		public static readonly PropertyKey PKEY_Device_EnumeratorName =
			new PropertyKey (new System.Guid (0xa45c254e, 0xdf1c, 0x4efd, 0x80, 0x20, 0x67, 0xd1, 0x46, 0xa8, 0x50, 0xe0), 24);

		public static readonly PropertyKey PKEY_Device_DeviceDesc = new PropertyKey (
			 new System.Guid (0xa45c254e, 0xdf1c, 0x4efd, 0x80, 0x20, 0x67, 0xd1, 0x46, 0xa8, 0x50, 0xe0), 2);

		public static readonly PropertyKey PKEY_Device_HardwareId = new PropertyKey (
			new System.Guid (0x233164c8, 0x1b2c, 0x4c7d, 0xbc, 0x68, 0xb6, 0x71, 0x68, 0x7a, 0x25, 0x67), 1);
	}
}
