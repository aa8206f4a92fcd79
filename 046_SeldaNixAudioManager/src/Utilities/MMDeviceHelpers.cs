using System;
using System.Collections.Generic;
using System.Linq;
using NAudio.CoreAudioApi;

namespace SeldaNix.AudioManager.Utilities
{
    /// <summary>
    /// Core Audio endpoint lookups. A lookup that finds no device, or that the system can't
    /// answer, gives null, false or an empty list rather than an exception.
    /// </summary>
    internal static class MMDeviceHelpers
    {
        /// <summary>
        /// Gets the endpoint with the given id, or null.
        /// </summary>
        public static MMDevice GetDeviceById(string deviceId)
        {
            if (string.IsNullOrEmpty(deviceId))
            {
                return null;
            }

            try
            {
                using (var enumerator = new MMDeviceEnumerator())
                {
                    return enumerator.GetDevice(deviceId);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the endpoint whose id holds the given GUID part, or null.
        /// </summary>
        public static MMDevice GetDeviceByGuid(Guid guid)
        {
            return GetDevices(DataFlow.All, DeviceState.All).FirstOrDefault(device => GetDeviceGuid(device.ID) == guid);
        }

        /// <summary>
        /// Gets the endpoints of a data flow in the given states; empty when there are none.
        /// </summary>
        public static IList<MMDevice> GetDevices(DataFlow dataFlow, DeviceState states)
        {
            try
            {
                using (var enumerator = new MMDeviceEnumerator())
                {
                    return enumerator.EnumerateAudioEndPoints(dataFlow, states).ToList();
                }
            }
            catch (Exception)
            {
                return new List<MMDevice>();
            }
        }

        /// <summary>
        /// Gets the default endpoint of a data flow for a role, or null.
        /// </summary>
        public static MMDevice GetDefaultDevice(DataFlow dataFlow, Role role)
        {
            try
            {
                using (var enumerator = new MMDeviceEnumerator())
                {
                    return enumerator.HasDefaultAudioEndpoint(dataFlow, role) ? enumerator.GetDefaultAudioEndpoint(dataFlow, role) : null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static bool IsValidAudioRenderDevice(string deviceId)
        {
            return IsValidDevice(deviceId, DataFlow.Render);
        }

        public static bool IsValidAudioCaptureDevice(string deviceId)
        {
            return IsValidDevice(deviceId, DataFlow.Capture);
        }

        /// <summary>
        /// The GUID part of an endpoint id such as "{0.0.0.00000000}.{guid}"; empty when there is none.
        /// </summary>
        public static Guid GetDeviceGuid(string deviceId)
        {
            var index = deviceId?.LastIndexOf('{') ?? -1;
            return index >= 0 && Guid.TryParse(deviceId.Substring(index), out var guid) ? guid : Guid.Empty;
        }

        /// <summary>
        /// Reads a string (or the first of a string list) property of the endpoint; null when missing.
        /// </summary>
        public static string GetStringProperty(MMDevice device, PropertyKey key)
        {
            try
            {
                var properties = device.Properties;
                if (!properties.Contains(key))
                {
                    return null;
                }

                var value = properties[key].Value;
                return value is string[] list ? list.FirstOrDefault() : value?.ToString();
            }
            catch (Exception)
            {
                return null;
            }
        }

        static bool IsValidDevice(string deviceId, DataFlow dataFlow)
        {
            var device = GetDeviceById(deviceId);
            try
            {
                return device != null && device.DataFlow == dataFlow;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                device?.Dispose();
            }
        }
    }
}
