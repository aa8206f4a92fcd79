/*
 * Maps AudioPlaybackState values to "stopped", "playing" or "paused" in JSON and back, treating
 * Stopped as the fallback in both directions.
 */
using System;
using Newtonsoft.Json;

namespace SeldaNix.AudioManager.DTOs.Converters {

	/// <summary>
	/// Custom JsonConverter to convert Audio Playback State
	/// </summary>
	internal sealed class AudioPlaybackStateJsonConverter : JsonConverter {

		public override void WriteJson (JsonWriter writer, Object value, JsonSerializer serializer) {

			if (writer == null)
				throw new ArgumentNullException ("writer", "Failed to write json");

			// Stopped shares its label with default, so any unlisted value is written as
			// "stopped".
			switch ((AudioPlaybackState)value) {
			case AudioPlaybackState.Stopped:
			default:
				writer.WriteValue ("stopped");
				break;

			case AudioPlaybackState.Playing:
				writer.WriteValue ("playing");
				break;

			case AudioPlaybackState.Paused:
				writer.WriteValue ("paused");
				break;
			}
		}

		public override Object ReadJson (JsonReader reader, Type objectType, Object existingValue, JsonSerializer serializer) {

			if (reader == null)
				throw new ArgumentNullException ("reader", "Failed to read json");

			// A non-string token makes the cast throw, and null text fails each comparison.
			var value = (String)reader.Value;
			if (String.Compare (value, "stopped", StringComparison.OrdinalIgnoreCase) == 0)
				return AudioPlaybackState.Stopped;
			if (String.Compare (value, "playing", StringComparison.OrdinalIgnoreCase) == 0)
				return AudioPlaybackState.Playing;
			if (String.Compare (value, "paused", StringComparison.OrdinalIgnoreCase) == 0)
				return AudioPlaybackState.Paused;
			// Unmatched text, such as "buffering", reads as Stopped and cannot be told apart from
			// an explicit "stopped".
			return AudioPlaybackState.Stopped;
		}

		public override Boolean CanConvert (Type objectType) {
			// Matches only string target types, not AudioPlaybackState.
			return objectType == typeof (String);
		}
	}
}
