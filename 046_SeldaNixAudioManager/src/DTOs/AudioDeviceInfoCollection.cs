using System.Collections.Generic;

namespace SeldaNix.AudioManager.DTOs {

	/// <summary>
	/// Collection of audio device details.
	/// </summary>
	public sealed class AudioDeviceInfoCollection : List<AudioDeviceInfo> {
	}
}
