using SeldaNix.AudioManager.Utilities;
using NAudio.CoreAudioApi;
using System;

namespace SeldaNix.AudioManager.Impl
{
    /// <summary>
    /// Wraps MMDevice lookups. Every overload returns null rather than an AudioDevice when the
    /// lookup yields no device.
    /// </summary>
    internal sealed class AudioDeviceFactory
    {
	/// <summary>
        /// Create the audio device for the given 'deviceId' identifier.
        /// </summary>
        /// <param name="deviceId">The device identifier</param>
        /// <returns>The 'AudioDevice' instances if matches the 'deviceId', otherwise null.</returns>
	public static AudioDevice Create(string deviceId)
	{
	    var device = MMDeviceHelpers.GetDeviceById(deviceId);
	    if (device != null)
	    {
                return new AudioDevice(device);
            }

            return null;
	}

        /// <summary>
        /// Create the audio device for the given 'guid' identifier part.
        /// </summary>
        /// <param name="guid">The device identifier part</param>
        /// <returns>The 'AudioDevice' instances if matches the 'guid', otherwise null.</returns>
        public static AudioDevice Create(Guid guid)
        {
            // Looks up by the GUID part of an identifier rather than by the full device ID string.
            var device = MMDeviceHelpers.GetDeviceByGuid(guid);
            if (device != null)
            {
                return new AudioDevice(device);
            }

            return null;
        }

        /// <summary>
        /// Create the audio device out of the given MMDevice instance.
        /// </summary>
        /// <param name="mmDevice">The device</param>
        /// <returns>The 'AudioDevice' instance if 'mmDevice' is not null, otherwise null.</returns>
        public static AudioDevice Create(MMDevice mmDevice)
        {
            // A null device gives null, so callers need only one null check for every overload.
            return mmDevice != null ? new AudioDevice(mmDevice) : null;
        }
    }
}
