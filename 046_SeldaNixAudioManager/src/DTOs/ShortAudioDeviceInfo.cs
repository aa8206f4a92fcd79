using System;
using Newtonsoft.Json;

namespace SeldaNix.AudioManager.DTOs {
	/// <summary>
	/// Request/response DTO for reporting audio device details.
	/// </summary>
	[Serializable]
	public class ShortAudioDeviceInfo {

		#region public props

		/// <summary>
		/// Device identitifer.
		/// </summary>
		[JsonProperty("id")]
		public String Id {
			get;
			set;
		}

		/// <summary>
		/// Device name.
		/// </summary>
		[JsonProperty("fullName")]
		public String FullName {
			get;
			set;
		}
		#endregion //public props

		#region ctors

		/// <param name="auidoDeviceInfo"></param>
		/// <exception cref="System.ArgumentNullException">Thrown id the instance is null.</exception>
		public ShortAudioDeviceInfo (AudioDeviceInfo auidoDeviceInfo) {

			// Null input throws instead of producing an empty entry.
			if (auidoDeviceInfo == null)
				throw new ArgumentNullException ("auidoDeviceInfo");
			Id = auidoDeviceInfo.Id;
			FullName = auidoDeviceInfo.FullName;
		}
		#endregion //ctors
	}
}
