/*
 * Translates between NAudio's Core Audio and wave enums and the project's own DTO enums, and
 * serializes the capture state as lowercase JSON strings. The JSON converter writes one of four
 * fixed names and reads them back ignoring case, falling back to Stopped for anything it does not
 * recognise. The static helpers mostly come in pairs, one per direction, built on switches. Device
 * states and form factors are plain numeric casts, so those pairs depend on both enums sharing
 * numeric values. Several directions disagree on what unlisted or None values become, so round
 * trips are not symmetric for those inputs. No fields or shared state exist, so the methods can be
 * called in any order.
 */
using Newtonsoft.Json;
using System;

namespace SeldaNix.AudioManager.DTOs.Converters
{
	using System;

	using NAudio.CoreAudioApi;
	using NAudio.CoreAudioApi.Interfaces;
	using NAudio.Wave;

	/// <summary>
	///     This class handles convert of json to <see cref="AudioCaptureState" />
	///     value or convertions of <see cref="AudioCaptureState" /> to string value and
	///     add these to jsonWriter.
	/// </summary>
	internal sealed class AudioCaptureStateJsonConverter : JsonConverter
	{
		/// <summary>
		/// The value must be a boxed AudioCaptureState; a null or differently typed value fails at
		/// the unboxing cast below before anything is written.
		/// </summary>
		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			
			if (writer == null)
			{
				throw new ArgumentNullException(nameof(writer), "Failed to write json");
			}

			switch ((AudioCaptureState)value)
			{
				case AudioCaptureState.Stopped:
					{
						writer.WriteValue("stopped");
					}
					break;
				case AudioCaptureState.Starting:
					{
						writer.WriteValue("starting");
					}
					break;
				case AudioCaptureState.Capturing:
					{
						writer.WriteValue("capturing");
					}
					break;
				case AudioCaptureState.Stopping:
					{
						writer.WriteValue("stopping");
					}
					break;
				// Catches numeric values outside the four named members, such as
				// (AudioCaptureState)99, and writes them as "stopped", so the output is always one
				// of four strings.
				default:
					{
						writer.WriteValue("stopped");
					}
					break;
			}
		}

		/// <summary>
		/// Matching ignores case and never throws on unknown text: "CAPTURING" gives Capturing,
		/// while "paused", an empty string or a null token value gives Stopped.
		/// </summary>
		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			if (reader == null)
			{
				throw new ArgumentNullException(nameof(reader), "Failed to read json");
			}

			// A non-string token such as a JSON number makes this cast throw InvalidCastException.
			// A null token yields a null string, which string.Compare treats as unequal to every
			// literal, so it falls through to Stopped.
			var audioCaptureState = (string)reader.Value;
			if (string.Compare(audioCaptureState, "stopped", StringComparison.OrdinalIgnoreCase) == 0)
			{
				return AudioCaptureState.Stopped;
			}

			if (string.Compare(audioCaptureState, "starting", StringComparison.OrdinalIgnoreCase) == 0)
			{
				return AudioCaptureState.Starting;
			}

			if (string.Compare(audioCaptureState, "capturing", StringComparison.OrdinalIgnoreCase) == 0)
			{
				return AudioCaptureState.Capturing;
			}

			if (string.Compare(audioCaptureState, "stopping", StringComparison.OrdinalIgnoreCase) == 0)
			{
				return AudioCaptureState.Stopping;
			}

			return AudioCaptureState.Stopped;
		}

		/// <summary>
		/// Newtonsoft calls this only for converters in the serializer's Converters collection. A
		/// converter applied through a JsonConverter attribute is used without it.
		/// </summary>
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(string);
		}
	}

	/// <summary>Helper converters class to convert audio data.</summary>
	internal static class DataConverters
	{
		#region Internal Methods

		/// <summary>Converts the specified value.</summary>
		/// <param name="value">The value.</param>
		/// <returns>Audio device type value.</returns>
		internal static AudioDeviceType Convert(DataFlow value)
		{
			// Any value outside the three listed members becomes None rather than throwing.
			switch (value)
			{
				case DataFlow.Render:
					{
						return AudioDeviceType.Render;
					}

				case DataFlow.Capture:
					{
						return AudioDeviceType.Capture;
					}

				case DataFlow.All:
					{
						return AudioDeviceType.All;
					}

				default:
					{
						return AudioDeviceType.None;
					}
			}
		}

		/// <summary>Converts the specified value.</summary>
		/// <param name="value">The value.</param>
		/// <returns>Data flow value.</returns>
		internal static DataFlow Convert(AudioDeviceType value)
		{
			switch (value)
			{
				case AudioDeviceType.Render:
					{
						return DataFlow.Render;
					}

				case AudioDeviceType.Capture:
					{
						return DataFlow.Capture;
					}

				case AudioDeviceType.All:
					{
						return DataFlow.All;
					}

				// None and every unlisted value throw. A None produced by the forward conversion
				// cannot be passed back, so callers must filter it out first.
				case AudioDeviceType.None:
				default:
					throw new ArgumentOutOfRangeException(nameof(value), value, null);
			}
		}

		/// <summary>Converts the specified value.</summary>
		/// <param name="value">The value.</param>
		/// <returns>Audio device state value.</returns>
		internal static AudioDeviceStates Convert(DeviceState value)
		{
			// A straight numeric cast with no validation, so every bit combination passes through
			// unchanged. It relies on both enums using identical values.
			return (AudioDeviceStates)value;
		}

		/// <summary>Converts the specified value.</summary>
		/// <param name="value">The value.</param>
		/// <returns>Device state value.</returns>
		internal static DeviceState Convert(AudioDeviceStates value)
		{
			return (DeviceState)value;
		}

		/// <summary>Converts the specified value.</summary>
		/// <param name="value">The value.</param>
		/// <returns>Audio device role value.</returns>
		internal static AudioDeviceRole Convert(Role value)
		{
			// Unlisted roles map to None, matching the forward device-type conversion.
			switch (value)
			{
				case Role.Console:
					{
						return AudioDeviceRole.Console;
					}

				case Role.Multimedia:
					{
						return AudioDeviceRole.Multimedia;
					}

				case Role.Communications:
					{
						return AudioDeviceRole.Communications;
					}

				default:
					{
						return AudioDeviceRole.None;
					}
			}
		}

		/// <summary>Converts the specified value.</summary>
		/// <param name="value">The value.</param>
		/// <returns>Device role value.</returns>
		internal static Role Convert(AudioDeviceRole value)
		{
			switch (value)
			{
				case AudioDeviceRole.Console:
					{
						return Role.Console;
					}

				case AudioDeviceRole.Multimedia:
					{
						return Role.Multimedia;
					}

				case AudioDeviceRole.Communications:
					{
						return Role.Communications;
					}

				// As with device types, None throws here even though the forward conversion can
				// produce it.
				case AudioDeviceRole.None:
				default:
					throw new ArgumentOutOfRangeException(nameof(value), value, null);
			}
		}

		/// <summary>Converts form factor to AudioDevicePhysicalAttribute.</summary>
		/// <param name="value">The value.</param>
		/// <returns>Audio device physical attribute.</returns>
		internal static AudioDevicePhysicalAttribute ConvertFormFactor(uint value)
		{
			// No range check is made. A form factor with no matching member becomes an unnamed
			// enum value that still casts back to the same uint.
			return (AudioDevicePhysicalAttribute)value;
		}

		/// <summary>Converts to form factor.</summary>
		/// <param name="value">The value.</param>
		/// <returns>Form factor</returns>
		internal static uint ConvertFormFactor(AudioDevicePhysicalAttribute value)
		{
			return (uint)value;
		}

		/// <summary>
		///     Convert to audio device category. As per
		///     https://chromium.googlesource.com/chromium/src/+/46.0.2489.0/media/audio/win/core_audio_util_win.cc#1036
		///     we need to figure out media category based on device id.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>Audio device category.</returns>
		internal static AudioDeviceCategory ConvertDeviceCategory(string value)
		{
			// Compares the whole string, ignoring case, not a prefix: "usb" gives USB, but
			// "USB\VID_1234" gives None. A null value matches none of the typed patterns and also
			// gives None.
			switch (value)
			{
				case string v when string.Compare(v, "HDAUDIO", StringComparison.OrdinalIgnoreCase) == 0:
					{
						return AudioDeviceCategory.HDAUDIO;
					}

				case string v when string.Compare(v, "USB", StringComparison.OrdinalIgnoreCase) == 0:
					{
						return AudioDeviceCategory.USB;
					}

				case string v when string.Compare(v, "BLUETOOTH", StringComparison.OrdinalIgnoreCase) == 0:
					{
						return AudioDeviceCategory.BlueTooth;
					}

				default:
					{
						return AudioDeviceCategory.None;
					}
			}
		}

		/// <summary>Converts to audio device category.</summary>
		/// <param name="value">The value.</param>
		/// <returns>Audio device category string.</returns>
		internal static string ConvertDeviceCategory(AudioDeviceCategory value)
		{
			// Each output parses back through the string overload to the same member. HDAUDIO and
			// USB use their enum names, which are already uppercase. BlueTooth needs the literal
			// because its enum name differs in case. None becomes "none", which the parser's
			// default maps back to None.
			switch (value)
			{
				case AudioDeviceCategory.HDAUDIO:
					{
						return AudioDeviceCategory.HDAUDIO.ToString();
					}

				case AudioDeviceCategory.USB:
					{
						return AudioDeviceCategory.USB.ToString();
					}

				case AudioDeviceCategory.BlueTooth:
					{
						return "BLUETOOTH";
					}

				case AudioDeviceCategory.None:
				default:
					{
						return AudioDeviceCategory.None.ToString().ToLower();
					}
			}
		}

		/// <summary>Converts the specified value.</summary>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		internal static AudioPlaybackState Convert(PlaybackState value)
		{
			// Unlisted playback values fall back to Stopped, and so do those in the reverse method
			// below.
			switch (value)
			{
				case PlaybackState.Stopped:
					{
						return AudioPlaybackState.Stopped;
					}

				case PlaybackState.Playing:
					{
						return AudioPlaybackState.Playing;
					}

				case PlaybackState.Paused:
					{
						return AudioPlaybackState.Paused;
					}

				default:
					{
						return AudioPlaybackState.Stopped;
					}
			}
		}

		/// <summary>Converts the specified value.</summary>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		internal static PlaybackState Convert(AudioPlaybackState value)
		{
			switch (value)
			{
				case AudioPlaybackState.Stopped:
					{
						return PlaybackState.Stopped;
					}

				case AudioPlaybackState.Playing:
					{
						return PlaybackState.Playing;
					}

				case AudioPlaybackState.Paused:
					{
						return PlaybackState.Paused;
					}

				default:
					{
						return PlaybackState.Stopped;
					}
			}
		}

		/// <summary>
		/// The named states map one to one. Anything else becomes Stopped, the same fallback the
		/// JSON converter uses.
		/// </summary>
		internal static AudioCaptureState Convert(CaptureState value)
		{
			switch (value)
			{
				case CaptureState.Capturing:
					{
						return AudioCaptureState.Capturing;
					}

				case CaptureState.Stopped:
					{
						return AudioCaptureState.Stopped;
					}

				case CaptureState.Starting:
					{
						return AudioCaptureState.Starting;
					}

				case CaptureState.Stopping:
					{
						return AudioCaptureState.Stopping;
					}

				default:
					{
						return AudioCaptureState.Stopped;
					}
			}
		}

		/// <summary>
		/// Unlisted capture values become CaptureState.Stopped, mirroring the forward direction.
		/// </summary>
		internal static CaptureState Convert(AudioCaptureState value)
		{
			switch (value)
			{
				case AudioCaptureState.Stopped:
					{
						return CaptureState.Stopped;
					}

				case AudioCaptureState.Starting:
					{
						return CaptureState.Starting;
					}

				case AudioCaptureState.Capturing:
					{
						return CaptureState.Capturing;
					}

				case AudioCaptureState.Stopping:
					{
						return CaptureState.Stopping;
					}

				default:
					{
						return CaptureState.Stopped;
					}
			}
		}

		/// <summary>
		/// Unlisted session states fall back to Inactive.
		/// </summary>
		internal static AudioDeviceSessionState Convert(AudioSessionState value)
		{
			switch (value)
			{
				case AudioSessionState.AudioSessionStateInactive:
					{
						return AudioDeviceSessionState.Inactive;
					}

				case AudioSessionState.AudioSessionStateActive:
					{
						return AudioDeviceSessionState.Active;
					}

				case AudioSessionState.AudioSessionStateExpired:
					{
						return AudioDeviceSessionState.Expired;
					}

				default:
					{
						return AudioDeviceSessionState.Inactive;
					}
			}
		}

		internal static AudioSessionState Convert(AudioDeviceSessionState value)
		{
			switch (value)
			{
				case AudioDeviceSessionState.Inactive:
					{
						return AudioSessionState.AudioSessionStateInactive;
					}

				case AudioDeviceSessionState.Active:
					{
						return AudioSessionState.AudioSessionStateActive;
					}

				case AudioDeviceSessionState.Expired:
					{
						return AudioSessionState.AudioSessionStateExpired;
					}

				// Unlisted values map to Active here, whereas the forward method falls back to
				// Inactive. An out-of-range value therefore does not come back as the same default
				// after a round trip.
				default:
					{
						return AudioSessionState.AudioSessionStateActive;
					}
			}
		}

		#endregion Internal Methods
	}
}
