using System;
using Newtonsoft.Json;

namespace SeldaNix.AudioManager.DTOs {

	/// <summary>
	/// Request/response DTO for reporting audio player details.
	/// </summary>
	public sealed class AudioPlayerInfo {

		#region public props

		/// <summary>
		/// Player instance Id.
		/// </summary>
		[JsonProperty("key")]
		public String Key {
			get;
			set;
		}

		/// <summary>
		/// Has no summary. It is the player's source, matching AudioPlayerSettings.Source.
		/// </summary>
		[JsonProperty("source")]
		public String Source {
			get;
			set;
		}

		/// <summary>
		/// Target device Id.
		/// </summary>
		[JsonProperty("deviceId")]
		public String DeviceId {
			get;
			set;
		}

		/// <summary>
		/// Target device FullName.
		/// </summary>
		[JsonProperty("deviceName")]
		public String DeviceName {
			get;
			set;
		}

		/// <summary>
		/// Device volumes (see <see cref="AudioDeviceVolume"/>.
		/// </summary>
		[JsonProperty("deviceVolume")]
		public AudioDeviceVolume DeviceVolume {
			get;
			set;
		}

		/// <summary>
		/// Audio playback volume. Optional.
		/// </summary>
		[JsonProperty("playerVolume")]
		[System.ComponentModel.DefaultValue (1d)]
		public float PlayerVolume {
			get;
			set;
		}

		/// <summary>
		/// Playback state.
		/// </summary>
		[JsonProperty("playbackState")]
		public AudioPlaybackState PlaybackState {
			get;
			set;
		}

		/// <summary>
		/// Source media length, in byte.
		/// </summary>
		[JsonProperty("length")]
		public Int64 Length {
			get;
			set;
		}

		/// <summary>
		/// Current position, in byte.
		/// </summary>
		[JsonProperty("position")]
		public Int64 Position {
			get;
			set;
		}

		/// <summary>
		/// MediaFile total play time.
		/// </summary>
		[JsonProperty("totalTime")]
		public TimeSpan TotalTime {
			get;
			set;
		}

		/// <summary>
		/// Current MediaFile play time.
		/// </summary>
		[JsonProperty("positionTime")]
		public TimeSpan CurrentTime {
			get;
			set;
		}
		#endregion //public props
	}
}
