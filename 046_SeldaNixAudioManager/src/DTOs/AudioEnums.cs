using System;
using Newtonsoft.Json;
using SeldaNix.AudioManager.DTOs.Converters;

namespace SeldaNix.AudioManager.DTOs {

	/// <summary>
	/// Audio device type (data flow of an endpoint).
	/// </summary>
	[JsonConverter (typeof (AudioDeviceTypeJsonConverter))]
	public enum AudioDeviceType {
		None,
		Render,
		Capture,
		All
	}

	/// <summary>
	/// Audio device states; the values are those of the Core Audio device states, so the two cast into each other.
	/// </summary>
	[Flags]
	[JsonConverter (typeof (AudioDeviceStateJsonConverter))]
	public enum AudioDeviceStates {
		None = 0,
		Active = 1,
		Disabled = 2,
		NotPresent = 4,
		Unplugged = 8,
		All = Active | Disabled | NotPresent | Unplugged
	}

	/// <summary>
	/// Audio device role.
	/// </summary>
	[JsonConverter (typeof (AudioDeviceRoleJsonConverter))]
	public enum AudioDeviceRole {
		None,
		Console,
		Multimedia,
		Communications,
		Unknown
	}

	/// <summary>
	/// Audio device category, taken from the enumerator name of the device.
	/// </summary>
	[JsonConverter (typeof (AudioDeviceCategoryJsonConverter))]
	public enum AudioDeviceCategory {
		None,
		HDAUDIO,
		USB,
		BlueTooth
	}

	/// <summary>
	/// Audio device physical attribute; the values are those of the endpoint form factor.
	/// </summary>
	[JsonConverter (typeof (AudioDevicePhysicalAttributeJsonConverter))]
	public enum AudioDevicePhysicalAttribute : uint {
		RemoteNetworkDevice = 0,
		Speakers = 1,
		LineLevel = 2,
		Headphones = 3,
		Microphone = 4,
		Headset = 5,
		Handset = 6,
		UnknownDigitalPassThrough = 7,
		SPDIF = 8,
		HDMI = 9,
		UnknownFormFactor = 10
	}

	/// <summary>
	/// Audio session state of a device.
	/// </summary>
	public enum AudioDeviceSessionState {
		Inactive,
		Active,
		Expired
	}

	/// <summary>
	/// Audio player playback state.
	/// </summary>
	[JsonConverter (typeof (AudioPlaybackStateJsonConverter))]
	public enum AudioPlaybackState {
		Stopped,
		Playing,
		Paused
	}

	/// <summary>
	/// Audio recorder capture state.
	/// </summary>
	[JsonConverter (typeof (AudioCaptureStateJsonConverter))]
	public enum AudioCaptureState {
		Stopped,
		Starting,
		Capturing,
		Stopping
	}
}
