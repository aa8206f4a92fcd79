using System;
using Newtonsoft.Json;

namespace SeldaNix.AudioManager.DTOs {

	/// <summary>
	/// Request/response DTO for reporting audio device volume settings.
	/// </summary>
	public class AudioDeviceVolume {

		#region public props

		/// <summary>
		/// Device identifier.
		/// </summary>
		[JsonProperty("deviceId")]
		public String DeviceId {
			get;
			set;
		}

		/// <summary>
		/// Audio Device Type.
		/// </summary>
		[JsonProperty("deviceType")]
		public AudioDeviceType DeviceType {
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
		/// Audio master volume settings (volume and muted).
		/// </summary>
		[JsonProperty("masterVolume")]
		public AudioVolume MasterVolume {
			get;
			set;
		}

		/// <summary>
		/// Audio session volume settings (volume and muted).
		/// </summary>
		[JsonProperty("sessionVolume")]
		public AudioVolume SessionVolume {
			get;
			set;
		}

		/// <summary>
		/// AudioMeterInfo
		/// </summary>
		[JsonProperty("meterInfo")]
		public AudioMeterInfo MeterInfo {
			get;
			set;
		}

		/// <summary>
		/// Audio device session state.
		/// </summary>
		[JsonProperty("audioDeviceSessionState")]
		public AudioDeviceSessionState AudioDeviceSessionState {
			get;
			set;
		}
		#endregion // public props
	}

	/// <summary>
	/// Request/response DTO for reporting audio device volume settings.
	/// </summary>
	public class AudioDeviceVolumeSettings {

		#region public props

		/// <summary>
		/// Audio master volume settings (volume and muted).
		/// </summary>
		[JsonProperty("masterVolumeSettings")]
		public AudioVolumeSettings MasterVolumeSettings {
			get;
			set;
		}


		/// <summary>
		/// Audio session volume settings (volume and muted).
		/// </summary>
		[JsonProperty("sessionVolumeSettings")]
		public AudioVolumeSettings SessionVolumeSettings {
			get;
			set;
		}
		#endregion // public props
	}

	/// <summary>
	/// Request/response DTO for reporting audio device specific volume settings.
	/// </summary>
	public class AudioVolumeSettings {

		#region public props

		/// <summary>
		/// Indicates if the audio device should be muted.
		/// </summary>
		[JsonProperty("isMuted")]
		public Boolean? IsMuted {
			get;
			set;
		}


		/// <summary>
		/// Volume level in terms of an integer percentage range between 0 and 100.
		/// </summary>
		[JsonProperty("volume")]
		public float? Volume {
			get;
			set;
		}
		#endregion // public props
	}

	/// <summary>
	/// Request/response DTO for reporting audio (master or session) level volume.
	/// </summary>
	public class AudioVolume {

		#region public props

		/// <summary>
		/// Indicates if the audio device is muted.
		/// </summary>
		[JsonProperty("isMuted")]
		public Boolean IsMuted {
			get;
			set;
		}

		/// <summary>
		/// Volume level in terms of an integer percentage range between 0 and 100.
		/// </summary>
		[JsonProperty("volume")]
		public float Volume {
			get;
			set;
		}
		#endregion // public props
	}

	/// <summary>
	/// Audio peak meter levels.
	/// </summary>
	public class AudioMeterInfo {

		#region public props

		/// <summary>
		/// Master volume peak level.
		/// </summary>
		[JsonProperty("masterPeak")]
		public float MasterPeakValue {
			get;
			set;
		}

		/// <summary>
		/// Get the left speaker's peak volume level
		/// for the device on its current value.It is a value
		/// between 0.0 and 1.0 (silence to clipping).
		/// </summary>
		[JsonProperty("leftPeak")]
		public float LeftPeakValue {
			get;
			set;
		}

		/// <summary>
		/// Get the right speaker's peak volume level.
		/// for the edevice on its current value. It is a value
		/// between 0.0 and 1.0 (silence to clipping).
		/// </summary>
		[JsonProperty("rightPeak")]
		public float RightPeakValue {
			get;
			set;
		}
		#endregion //public props
	}
}
