using System;
using Newtonsoft.Json;

namespace SeldaNix.AudioManager.DTOs {

	/// <summary>
	/// Request/response DTO for reporting audio recorder details.
	/// </summary>
	public sealed class AudioRecorderInfo	{

		#region public props

		/// <summary>
		/// Recorder instance Id.
		/// </summary>
		[JsonProperty("key")]
		public String Key {
			get;
			set;
		}

		/// <summary>
		/// Device identifier.
		/// </summary>
		[JsonProperty("deviceId")]
		public String DeviceId {
			get;
			set;
		}

		/// <summary>
		/// Device name.
		/// </summary>
		[JsonProperty("deviceName")]
		public String DeviceName {
			get;
			set;
		}

		/// <summary>
		/// Device volumes.
		/// </summary>
		[JsonProperty("deviceVolume")]
		public AudioDeviceVolume DeviceVolume {
			get;
			set;
		}

		/// <summary>
		/// State of the audio capture (ie, recording/not recording).
		/// </summary>
		[JsonProperty("captureState")]
		public AudioCaptureState CaptureState {
			get;
			set;
		}
		#endregion //public props
	}
}
