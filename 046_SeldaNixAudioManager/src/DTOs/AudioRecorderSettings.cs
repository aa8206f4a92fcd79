using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace SeldaNix.AudioManager.DTOs {

	/// <summary>
	/// Request DTO for creating or updating an audio recorder instance.
	/// </summary>
	public sealed class AudioRecorderSettings {

		#region public props

		/// <summary>
		/// Identifier for the specific audio device for this recording.
		/// </summary>
		[JsonProperty("audioDeviceId")]
		public String AudioDeviceId {
			get;
			set;
		}

		/// <summary>
		/// Indicating whether recording will automatically or manually started. Default false.
		/// </summary>
		[JsonProperty("autoRecord")]
		[DefaultValue (false)]
		public Boolean AutoRecord {
			get;
			set;
		}

		/// <summary>
		/// Indicating whether the destination recording location is automaticaly or manually deleted. Default false.
		/// </summary>
		[JsonProperty("autoDelete")]
		[DefaultValue (false)]
		public Boolean AutoDelete {
			get;
			set;
		}

		/// <summary>
		/// Audio buffer length. Default 100 ms.
		/// </summary>
		[JsonProperty("audioBufferLength")]
		[DefaultValue (100)]
		public int AudioBufferLength {
			get;
			set;
		} = 100;
		#endregion //public props

		#region ctors

		/// <summary>
		/// Deserialization.
		/// </summary>
		public AudioRecorderSettings () {
		}

		/// <summary>
		/// Copy ctor.
		/// </summary>
		/// <param name="other">Source to copy from</param>
		public AudioRecorderSettings (AudioRecorderSettings other) {
			// A null source leaves the defaults in place, so AudioBufferLength stays 100.
			if (other == null)
				return;
			// A null device id becomes String.Empty in the copy.
			AudioDeviceId = (other.AudioDeviceId != null ? String.Copy (other.AudioDeviceId) : String.Empty);
			AutoRecord = other.AutoRecord;
			AutoDelete = other.AutoDelete;
			AudioBufferLength = other.AudioBufferLength;
		}
		#endregion //ctors
	}
}
