/*
 * Maps AudioDevicePhysicalAttribute values to fixed strings when writing JSON, and maps those
 * strings back to the enum case-insensitively when reading.
 */
using System;
using Newtonsoft.Json;

namespace SeldaNix.AudioManager.DTOs.Converters {

	/// <summary>
	/// Custom JsonConverter to convert Audio Device Physical Attribute
	/// </summary>
	internal sealed class AudioDevicePhysicalAttributeJsonConverter : JsonConverter	{

		public override void WriteJson (JsonWriter writer, Object value, JsonSerializer serializer) {
			
			if (writer == null)
				throw new ArgumentNullException ("writer", "Failed to write json");

			// Ten members get their own strings, and any other value is written as "unknown".
			switch ((AudioDevicePhysicalAttribute)value) {
			case AudioDevicePhysicalAttribute.RemoteNetworkDevice:
				writer.WriteValue ("remoteNetworkDevice");
				return;
			case AudioDevicePhysicalAttribute.Speakers:
				writer.WriteValue ("speakers");
				return;
			case AudioDevicePhysicalAttribute.LineLevel:
				writer.WriteValue ("lineLevel");
				return;
			case AudioDevicePhysicalAttribute.Headphones:
				writer.WriteValue ("headphones");
				return;
			case AudioDevicePhysicalAttribute.Microphone:
				writer.WriteValue ("microphone");
				return;
			case AudioDevicePhysicalAttribute.Headset:
				writer.WriteValue ("headset");
				return;
			case AudioDevicePhysicalAttribute.Handset:
				writer.WriteValue ("handset");
				return;
			case AudioDevicePhysicalAttribute.UnknownDigitalPassThrough:
				writer.WriteValue ("unknownDigitalPassthrough");
				return;
			case AudioDevicePhysicalAttribute.SPDIF:
				writer.WriteValue ("SPDIF");
				return;
			case AudioDevicePhysicalAttribute.HDMI:
				writer.WriteValue ("HDMI");
				return;
			// No read branch matches "unknown", so a value written through this default reads back
			// as UnknownFormFactor rather than as itself.
			default:
				writer.WriteValue ("unknown");
				break;
			}
		}

		public override Object ReadJson (JsonReader reader, Type objectType, Object existingValue, JsonSerializer serializer) {

			if (reader == null)
				throw new ArgumentNullException ("reader", "Failed to read json");
			
			// The cast throws InvalidCastException for a non-string token. A JSON null gives a
			// null string, which String.Compare orders before every string, so it falls through to
			// UnknownFormFactor.
			var value = (String)reader.Value;
			// OrdinalIgnoreCase means "HEADSET" and "hdmi" read as Headset and HDMI.
			// "unknownDigitalPassthrough" also matches despite the capital T in the member name.
			if (String.Compare (value, "remoteNetworkDevice", StringComparison.OrdinalIgnoreCase) == 0)
				return AudioDevicePhysicalAttribute.RemoteNetworkDevice;
			if (String.Compare (value, "speakers", StringComparison.OrdinalIgnoreCase) == 0)
				return AudioDevicePhysicalAttribute.Speakers;
			if (String.Compare (value, "lineLevel", StringComparison.OrdinalIgnoreCase) == 0)
				return AudioDevicePhysicalAttribute.LineLevel;
			if (String.Compare (value, "headphones", StringComparison.OrdinalIgnoreCase) == 0)
				return AudioDevicePhysicalAttribute.Headphones;
			if (String.Compare (value, "microphone", StringComparison.OrdinalIgnoreCase) == 0)
				return AudioDevicePhysicalAttribute.Microphone;
			if (String.Compare (value, "headset", StringComparison.OrdinalIgnoreCase) == 0)
				return AudioDevicePhysicalAttribute.Headset;
			if (String.Compare (value, "handset", StringComparison.OrdinalIgnoreCase) == 0)
				return AudioDevicePhysicalAttribute.Handset;
			if (String.Compare (value, "unknownDigitalPassthrough", StringComparison.OrdinalIgnoreCase) == 0)
				return AudioDevicePhysicalAttribute.UnknownDigitalPassThrough;
			if (String.Compare (value, "SPDIF", StringComparison.OrdinalIgnoreCase) == 0)
				return AudioDevicePhysicalAttribute.SPDIF;
			if (String.Compare (value, "HDMI", StringComparison.OrdinalIgnoreCase) == 0)
				return AudioDevicePhysicalAttribute.HDMI;
			// Any unmatched text, including an empty string, yields UnknownFormFactor rather than
			// an exception.
			return AudioDevicePhysicalAttribute.UnknownFormFactor;
		}

		public override Boolean CanConvert (Type objectType) {
			// Matches only string target types, so type-based lookup does not select it for the
			// enum.
			return objectType == typeof (String);
		}
	}
}
