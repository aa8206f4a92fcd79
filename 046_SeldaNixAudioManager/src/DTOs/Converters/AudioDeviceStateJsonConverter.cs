/*
 * Maps AudioDeviceStates values to lower camel-case JSON strings and back, with "none" and None as
 * the fallback in both directions.
 */
using System;
using Newtonsoft.Json;

namespace SeldaNix.AudioManager.DTOs.Converters {

	/// <summary>
	/// Custom JsonConverter to convert Audio Device State
	/// </summary>
	internal sealed class AudioDeviceStateJsonConverter : JsonConverter {

		public override void WriteJson (JsonWriter writer, Object value, JsonSerializer serializer) {
			
			if (writer == null)
				throw new ArgumentNullException ("writer", "Failed to write json");

			switch ((AudioDeviceStates)value) {
			case AudioDeviceStates.Active:
				writer.WriteValue ("active");
				return;
			case AudioDeviceStates.Disabled:
				writer.WriteValue ("disabled");
				return;
			case AudioDeviceStates.NotPresent:
				writer.WriteValue ("notPresent");
				return;
			case AudioDeviceStates.Unplugged:
				writer.WriteValue ("unplugged");
				return;
			case AudioDeviceStates.All:
				writer.WriteValue ("all");
				return;
			// Any value other than the five listed, including None, is written as "none".
			default:
				writer.WriteValue ("none");
				break;
			}
		}

		public override Object ReadJson (JsonReader reader, Type objectType, Object existingValue, JsonSerializer serializer) {

			if (reader == null)
				throw new ArgumentNullException ("reader", "Failed to read json");
			
			// A non-string token makes this cast throw. Null or unmatched text falls through every
			// comparison.
			var value = (String)reader.Value;
			// Comparisons ignore case, so "Active" and "ACTIVE" both read as Active.
			if (String.Compare (value, "active", StringComparison.OrdinalIgnoreCase) == 0)
				return AudioDeviceStates.Active;
			if (String.Compare (value, "disabled", StringComparison.OrdinalIgnoreCase) == 0)
				return AudioDeviceStates.Disabled;
			if (String.Compare (value, "notPresent", StringComparison.OrdinalIgnoreCase) == 0)
				return AudioDeviceStates.NotPresent;
			if (String.Compare (value, "unplugged", StringComparison.OrdinalIgnoreCase) == 0)
				return AudioDeviceStates.Unplugged;
			if (String.Compare (value, "all", StringComparison.OrdinalIgnoreCase) == 0)
				return AudioDeviceStates.All;
			// Unmatched text, including "none", maps to None, so a value written through the
			// default reads back as None.
			return AudioDeviceStates.None;
		}

		public override Boolean CanConvert (Type objectType) {
			// Matches only string target types, so type-based lookup will not select it for the
			// enum.
			return objectType == typeof (String);
		}
	}
}
