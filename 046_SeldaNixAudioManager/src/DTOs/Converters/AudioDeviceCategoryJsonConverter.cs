/*
 * Converts AudioDeviceCategory values to and from JSON by passing both directions to
 * DataConverters.ConvertDeviceCategory overloads.
 */
using System;
using Newtonsoft.Json;

namespace SeldaNix.AudioManager.DTOs.Converters {

	/// <summary>
	/// Custom JsonConverter to convert Audio Device Category
	/// </summary>
	/// <seealso cref="Newtonsoft.Json.JsonConverter" />
	internal sealed class AudioDeviceCategoryJsonConverter : JsonConverter {

		public override void WriteJson (JsonWriter writer, Object value, JsonSerializer serializer) {
			
			if (writer == null)
				throw new ArgumentNullException ("writer", "Failed to write json");
			var convert = DataConverters.ConvertDeviceCategory ((AudioDeviceCategory)value);
			writer.WriteValue (convert);
		}

		public override Object ReadJson (JsonReader reader, Type objectType, Object existingValue, JsonSerializer serializer) {

			if (reader == null)
				throw new ArgumentNullException ("reader", "Failed to read json");
			// A non-string token, such as a number, makes this cast throw InvalidCastException. A
			// JSON null passes null on to the conversion.
			return DataConverters.ConvertDeviceCategory ((String)reader.Value);
		}

		public override Boolean CanConvert (Type objectType) {
			// Reports support only for string target types, so type-based lookup in a serializer's
			// converter list does not pick it for the enum.
			return objectType == typeof (String);
		}
	}
}
