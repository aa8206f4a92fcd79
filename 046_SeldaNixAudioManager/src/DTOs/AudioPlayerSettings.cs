using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace SeldaNix.AudioManager.DTOs {

	/// <summary>
	/// Request DTO for creating or updating an audio player instance.
	/// </summary>
	public sealed class AudioPlayerSettings {

		#region public props

		/// <summary>
		/// The url of the file or stream to play.
		/// </summary>
		[JsonProperty("source")]
		public String Source {
			get;
			set;
		}

		/// <summary>
		/// Identifier for the specific audio device for this player.
		/// </summary>
		[JsonProperty("audioDeviceId")]
		public String AudioDeviceId {
			get;
			set;
		}

		/// <summary>
		/// Indicates whether to use volume specified.
		/// </summary>
		[JsonProperty("volumeSpecified")]
		[DefaultValue (false)]
		public bool IsVolumeSpecified {
			get;
			set;
		}

		/// <summary>
		/// Volume level.
		/// </summary>
		[JsonProperty("volume")]
		[DefaultValue (1.0f)]
		public float Volume {
			get;
			set;
		}

		/// <summary>
		/// Indicating whether playback will be automatically start on source loaded. Default false.
		/// </summary>
		[JsonProperty("autoPlay")]
		[DefaultValue (false)]
		public bool AutoPlay {
			get;
			set;
		}

		/// <summary>
		/// Indicating whether the destination playback location is automaticaly or manually deleted. Default false.
		/// </summary>
		[JsonProperty("autoDelete")]
		[DefaultValue (false)]
		public bool AutoDelete {
			get;
			set;
		}
		#endregion //public props

		#region ctors

		/// <summary>
		/// Deserialization.
		/// </summary>
		public AudioPlayerSettings () {
		}

		/// <summary>
		/// Copy ctor.
		/// </summary>
		/// <param name="other">Source to copy from</param>
		public AudioPlayerSettings (AudioPlayerSettings other) {

			// A null source leaves every property at its C# default.
			if (other == null)
				return;
			// Null strings become String.Empty in the copy.
			Source = (other.Source != null ? String.Copy (other.Source) : String.Empty);
			AudioDeviceId = (other.AudioDeviceId != null ? String.Copy (other.AudioDeviceId) : String.Empty);
			IsVolumeSpecified = other.IsVolumeSpecified;
			Volume = other.Volume;
			AutoPlay = other.AutoPlay;
			AutoDelete = other.AutoDelete;
		}
		#endregion //ctors
	}
}
