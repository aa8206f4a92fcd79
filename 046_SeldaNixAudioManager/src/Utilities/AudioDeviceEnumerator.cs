/*
 * Turns Core Audio endpoints into AudioDeviceInfo objects. Each lookup runs on the thread pool and
 * opens fresh endpoint objects. Each endpoint passes through CreateDeviceInfo and is disposed as
 * soon as its info is built, so Dispose has nothing to release. The roles of a device come from
 * asking for the default endpoint of its own data flow once for each role in Roles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NAudio.CoreAudioApi;
using SeldaNix.AudioManager.DTOs;
using SeldaNix.AudioManager.DTOs.Converters;

namespace SeldaNix.AudioManager.Utilities
{
    /// <summary>
    /// Builds <see cref="AudioDeviceInfo"/> from the Core Audio endpoints. Lookups run on the
    /// thread pool; a device that can't be found gives null.
    /// </summary>
    internal sealed class AudioDeviceEnumerator : IDisposable
    {
        /// <summary>
        /// Each device costs one default-endpoint lookup per role. FindAllAsync over 4 devices
        /// therefore makes 12 extra lookups.
        /// </summary>
        static readonly Role[] Roles = { Role.Console, Role.Multimedia, Role.Communications };

        public Task<AudioDeviceInfo> GetDeviceInfoAsync(string deviceId)
        {
            return Task.Run(() =>
            {
                // GetDeviceById returns null for a null, empty or unknown id. A using on null is
                // allowed, so this returns null.
                using (var device = MMDeviceHelpers.GetDeviceById(deviceId))
                {
                    return device != null ? CreateDeviceInfo(device) : null;
                }
            });
        }

        public Task<AudioDeviceInfoCollection> FindAllAsync(AudioDeviceType audioDeviceType, AudioDeviceStates deviceStates)
        {
            return Task.Run(() =>
            {
                var collection = new AudioDeviceInfoCollection();
                // GetDevices returns an empty list when enumeration fails, giving an empty
                // collection rather than an exception.
                foreach (var device in MMDeviceHelpers.GetDevices(DataConverters.Convert(audioDeviceType), DataConverters.Convert(deviceStates)))
                {
                    using (device)
                    {
                        collection.Add(CreateDeviceInfo(device));
                    }
                }
                return collection;
            });
        }

        /// <summary>
        /// The default device of the type for the console role; null when there is none.
        /// </summary>
        public static Task<AudioDeviceInfo> GetDefaultDeviceInfo(AudioDeviceType audioDeviceType)
        {
            return Task.Run(() =>
            {
                // Only the Console role is asked. A type with no default endpoint yields null.
                using (var device = MMDeviceHelpers.GetDefaultDevice(DataConverters.Convert(audioDeviceType), Role.Console))
                {
                    return device != null ? CreateDeviceInfo(device) : null;
                }
            });
        }

        public void Dispose()
        {
        }

        static AudioDeviceInfo CreateDeviceInfo(MMDevice device)
        {
            // Endpoints without a form factor property get UnknownFormFactor. Convert.ToUInt32
            // accepts the boxed numeric value the property store returns.
            var formFactor = device.Properties.Contains(PropertyKeys.PKEY_AudioEndpoint_FormFactor)
                ? Convert.ToUInt32(device.Properties[PropertyKeys.PKEY_AudioEndpoint_FormFactor].Value)
                : (uint)AudioDevicePhysicalAttribute.UnknownFormFactor;

            // A device holds every role for which it is the default endpoint of its data flow.
            var roles = new HashSet<AudioDeviceRole>(Roles
                .Where(role => IsDefault(device, role))
                .Select(DataConverters.Convert));

            // A missing string property becomes null. Guid is Guid.Empty when the id has no braced
            // part that parses: "{0.0.1.00000000}.{guid}" uses the text from the last '{'.
            return new AudioDeviceInfo
            {
                Id = device.ID,
                HardwareId = MMDeviceHelpers.GetStringProperty(device, ExtendedPropertyKeys.PKEY_Device_HardwareId),
                Guid = MMDeviceHelpers.GetDeviceGuid(device.ID),
                FullName = device.FriendlyName,
                ShortName = device.DeviceFriendlyName,
                Description = MMDeviceHelpers.GetStringProperty(device, ExtendedPropertyKeys.PKEY_Device_DeviceDesc),
                DeviceType = DataConverters.Convert(device.DataFlow),
                DeviceStates = DataConverters.Convert(device.State),
                DeviceCategory = DataConverters.ConvertDeviceCategory(MMDeviceHelpers.GetStringProperty(device, ExtendedPropertyKeys.PKEY_Device_EnumeratorName)),
                PhysicalAttribute = DataConverters.ConvertFormFactor(formFactor),
                JackSubType = MMDeviceHelpers.GetStringProperty(device, PropertyKeys.PKEY_AudioEndpoint_JackSubType),
                DeviceRoleCollection = roles
            };
        }

        static bool IsDefault(MMDevice device, Role role)
        {
            // The IDs are compared because each lookup returns a new MMDevice object. For example,
            // a device that is default for Console and Multimedia but not Communications gets two
            // roles.
            using (var defaultDevice = MMDeviceHelpers.GetDefaultDevice(device.DataFlow, role))
            {
                return defaultDevice != null && defaultDevice.ID == device.ID;
            }
        }
    }
}
