/*
 * Maps AudioDeviceType values to "render", "capture" or "all" in JSON and back,
 * case-insensitively, falling back to "none" and None.
 */
using System;
using Newtonsoft.Json;

namespace SeldaNix.AudioManager.DTOs.Converters {

	/// <summary>
	/// Custom JsonConverter to convert Audio Device type
	/// </summary>
	internal sealed class AudioDeviceTypeJsonConverter : JsonConverter {

		public override void WriteJson (JsonWriter writer, Object value, JsonSerializer serializer) {
			
			if (writer == null)
				throw new ArgumentNullException ("writer", "Failed to write json");

			switch ((AudioDeviceType)value) {
			case AudioDeviceType.Render:
				writer.WriteValue ("render");
				return;
			case AudioDeviceType.Capture:
				writer.WriteValue ("capture");
				return;
			case AudioDeviceType.All:
				writer.WriteValue ("all");
				return;
			// Any other value, including None, is written as "none".
			default:
				writer.WriteValue ("none");
				break;
			}
		}

		public override Object ReadJson (JsonReader reader, Type objectType, Object existingValue, JsonSerializer serializer) {

			if (reader == null)
				throw new ArgumentNullException ("reader", "Failed to read json");
			
			// A non-string token makes the cast throw InvalidCastException, and null text fails
			// every comparison below.
			var value = (String)reader.Value;
			if (String.Compare (value, "render", StringComparison.OrdinalIgnoreCase) == 0)
				return AudioDeviceType.Render;
			if (String.Compare (value, "capture", StringComparison.OrdinalIgnoreCase) == 0)
				return AudioDeviceType.Capture;
			if (String.Compare (value, "all", StringComparison.OrdinalIgnoreCase) == 0)
				return AudioDeviceType.All;
			// Unmatched or null text, such as "none" or "speaker", maps to None instead of raising
			// an error.
			return AudioDeviceType.None;
		}

		public override Boolean CanConvert (Type objectType) {
			// Matches only string target types, not AudioDeviceType itself.
			return objectType == typeof (String);
		}
	}
}
