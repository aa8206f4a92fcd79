/*
 * Static entry point over Windows Core Audio for querying audio devices and changing the default
 * and visibility settings. Reads create an AudioDeviceEnumerator for one call and dispose it
 * afterwards. Writes go through the IPolicyConfig COM interface from CPolicyConfigClient, run on
 * the thread pool through Task.Run, and turn any exception into false. Every await uses
 * ConfigureAwait(false), so continuations do not resume on the caller's synchronization context.
 */
using SeldaNix.AudioManager.DTOs;
using SeldaNix.AudioManager.DTOs.Converters;
using SeldaNix.AudioManager.Interop;
using SeldaNix.AudioManager.Utilities;
using NAudio.CoreAudioApi;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SeldaNix.AudioManager.Impl
{
    internal static class AudioDeviceManager
    {
        #region Public Methods

        public static bool IsPlaybackDevice(string deviceId)
        {
            return MMDeviceHelpers.IsValidAudioRenderDevice(deviceId);
        }


        public static bool IsRecordingDevice(string deviceId)
        {
            return MMDeviceHelpers.IsValidAudioCaptureDevice(deviceId);
        }


        public static async Task<AudioDeviceInfo> GetDeviceInfoAsync(string deviceId)
        {
            // The await sits inside the using block, so the enumerator is disposed only after the
            // lookup finishes; returning the task without awaiting it would dispose the enumerator
            // while the lookup still runs.
            using (AudioDeviceEnumerator deviceEnumerator = new AudioDeviceEnumerator())
            {
                return await deviceEnumerator.GetDeviceInfoAsync(deviceId).ConfigureAwait(false);
            }
        }


        /// <summary>
        /// Looks up the ids one at a time, in array order, so the result has exactly one entry per
        /// input id, duplicates included; a null array throws when the loop starts.
        /// </summary>
        public static async Task<IEnumerable<ShortAudioDeviceInfo>> GetDeviceInfoListAsync(string[] deviceIdList)
        {
            List<ShortAudioDeviceInfo> devices = new List<ShortAudioDeviceInfo>();
            foreach (string deviceId in deviceIdList)
            {
                // A null lookup result is replaced by an AudioDeviceInfo holding only the id, so
                // unknown ids still appear in the list instead of being dropped.
                AudioDeviceInfo device = await GetDeviceInfoAsync(deviceId).ConfigureAwait(false) ??
                    new AudioDeviceInfo { Id = deviceId };

                devices.Add(new ShortAudioDeviceInfo(device));
            }
            return devices;
        }


        #region Playback Devices


        public static async Task<AudioDeviceInfo> GetDefaultPlaybackDeviceAsync()
        {
            return await GetDefaultAudioDeviceAsync(AudioDeviceType.Render).ConfigureAwait(false);
        }


        public static async Task<bool> SetDefaultPlaybackDeviceAsync(string deviceId, AudioDeviceRole deviceRole)
        {
            // Checks the id and role before any COM work, so a capture id or an Unknown role
            // returns false without calling SetDefaultAudioDevice, which does no checks of its
            // own.
            if (!MMDeviceHelpers.IsValidAudioRenderDevice(deviceId) || deviceRole == AudioDeviceRole.Unknown)
            {
                return false;
            }

            return await SetDefaultAudioDeviceAsync(deviceId, deviceRole).ConfigureAwait(false);
        }


        public static async Task<bool> SetDeviceVisibilityAsync(string deviceId, bool visible)
        {
            return await Task.Run(() => SetDeviceVisibility(deviceId, visible)).ConfigureAwait(false);
        }


        static bool SetDeviceVisibility(string deviceId, bool visible)
        {
            try
            {
                // Visibility can be changed for both kinds of endpoint, so the id only has to be a
                // valid capture or render device.
                if (!MMDeviceHelpers.IsValidAudioCaptureDevice(deviceId) &&
                    !MMDeviceHelpers.IsValidAudioRenderDevice(deviceId))
                {
                    return false;
                }

                // The as cast gives null instead of throwing when the COM object does not expose
                // IPolicyConfig; that case also returns false.
                IPolicyConfig policyConfig = new CPolicyConfigClient() as IPolicyConfig;
                if (policyConfig == null)
                {
                    return false;
                }

                policyConfig.SetEndpointVisibility(deviceId, visible);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }


        public static async Task<AudioDeviceInfoCollection> GetPlaybackDevicesAsync(AudioDeviceStates filter)
        {
            return await GetAudioDevicesAsync(AudioDeviceType.Render, filter).ConfigureAwait(false);
        }


        #endregion // Playback Devices


        #region Recording Devices


        public static async Task<AudioDeviceInfo> GetDefaultRecordingDeviceAsync()
        {
            return await GetDefaultAudioDeviceAsync(AudioDeviceType.Capture).ConfigureAwait(false);
        }


        public static async Task<AudioDeviceInfoCollection> GetRecordingDevicesAsync(AudioDeviceStates filter)
        {
            return await GetAudioDevicesAsync(AudioDeviceType.Capture, filter).ConfigureAwait(false);
        }


        #endregion // Recording Devices

        #endregion // Public Methods


        #region Private Methods

        static async Task<AudioDeviceInfo> GetDefaultAudioDeviceAsync(AudioDeviceType audioDeviceType)
        {
            using (AudioDeviceEnumerator deviceEnumerator = new AudioDeviceEnumerator())
            {
                return await AudioDeviceEnumerator.GetDefaultDeviceInfo(audioDeviceType).ConfigureAwait(false);
            }
        }


        static async Task<bool> SetDefaultAudioDeviceAsync(string deviceId, AudioDeviceRole deviceRole)
        {
            return await Task.Run( () => SetDefaultAudioDevice(deviceId, deviceRole)).ConfigureAwait(false);
        }


        static bool SetDefaultAudioDevice(string deviceId, AudioDeviceRole deviceRole)
        {
            try
            {
                // The conversion runs inside the try, so a role that DataConverters cannot map
                // ends as false rather than as an exception.
                Role role = DataConverters.Convert(deviceRole);

                IPolicyConfig policyConfig = new CPolicyConfigClient() as IPolicyConfig;
                if (policyConfig == null)
                {
                    return false;
                }

                policyConfig.SetDefaultEndpoint(deviceId, role);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }


        static async Task<AudioDeviceInfoCollection> GetAudioDevicesAsync(AudioDeviceType audioDeviceType,
            AudioDeviceStates deviceStates)
        {
            // As with the single-device lookup, the enumerator is disposed only after FindAllAsync
            // has finished, because the await is inside the using block.
            using (AudioDeviceEnumerator deviceEnumerator = new AudioDeviceEnumerator())
            {
                return await deviceEnumerator.FindAllAsync(audioDeviceType, deviceStates).ConfigureAwait(false);
            }
        }

        #endregion // Private Methods
    }
}
