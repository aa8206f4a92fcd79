/*
 * Converts the saved media device preferences in a storage folder into a version-2 media devices
 * file. Migrate reads the preferences JSON and copies its linkDeviceSetting across. It passes each
 * entry of mediaPreferredCollection to CreateVdo. CreateVdo parses the entry into a MediaDevice
 * through a MediaDeviceObject, which rebuilds it as a flat JObject with a derived idName,
 * pairedId, blacklist flag and priority. An error on a single device is logged and gives null
 * without stopping the run, while a file error ends it with false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SeldaNix.Managers.StorageMigrationActions
{
    internal static class MediaDevicesMigration1to2
    {
        private static readonly ILogger Logger = new LazyLogger(nameof(MediaDevicesMigration1to2));

        /// <summary>
        /// Shape of one device entry in the preferences JSON. Of the PairedDevice list, only the
        /// first element is ever read.
        /// </summary>
        private class MediaDevice
        {
            [JsonProperty("id")] 
            public string Id;
            [JsonProperty("name")]
            public string Name;
            [JsonProperty("deviceName")]
            public string DeviceName;
            [JsonProperty("type")]
            public string Type;
            [JsonProperty("connectionType")]
            public string ConnectionType;
            [JsonProperty("builtIn")]
            public bool BuiltIn;
            [JsonProperty("isBlacklisted")]
            public bool IsBlaclisted;
            [JsonProperty("isJackAvailable")]
            public bool IsJackAvailable;
            [JsonProperty("pairedDevice")]
            public List<MediaDevice> PairedDevice;
        }
        
        private class MediaDeviceObject
        {
            private const string BuilIn = "builtIn";
            private const string VideoInType = "video_in";
            /// <summary>
            /// Null when parsing failed. ToJObject then returns null, and none of the other members
            /// touch it.
            /// </summary>
            private readonly MediaDevice device;

            /// <summary>
            /// A token that can't be converted to MediaDevice is logged and leaves device null
            /// instead of throwing.
            /// </summary>
            public MediaDeviceObject(JToken hwDevice)
            {
                try
                {
                    device = hwDevice.ToObject<MediaDevice>();
                }
                catch (Exception e)
                {
                    Logger.Error($"Cannot parse device: {e}");
                    device = null;
                }
            }

            /// <summary>
            /// Builds the version-2 device shape. An exception from any helper, such as GetIdName
            /// on a null Name, is logged and turns the whole result into null.
            /// </summary>
            public JObject ToJObject()
            {
                if (device == null)
                {
                    return null;
                }

                try
                {
                    return new JObject
                    {
                        ["displayName"] = device.Name,
                        ["deviceName"] = device.DeviceName,
                        ["idName"] = GetIdName(),
                        ["id"] = device.Id,
                        ["type"] = device.Type,
                        [BuilIn] = device.BuiltIn,
                        ["isBlacklisted"] = IsBlacklisted(),
                        ["pairedId"] = GetPairedId(),
                        ["priority"] = GetPriority()                        
                    };
                }
                catch (Exception e)
                {
                    Logger.Error($"Cannot create MDO: {e}");
                    return null;
                }
            }

            /// <summary>
            /// For example "Mic (2- USB Audio)" becomes "Mic (USB Audio)". A null Name makes
            /// Regex.Replace throw, which ToJObject catches.
            /// </summary>
            private string GetIdName()
            {
                // Strips a numbered prefix such as "(2- " inside parentheses.
                return Regex.Replace(device.Name, "\\(\\d+-\\s+", "(");
            }

            /// <summary>
            /// A device counts as blacklisted if its own flag is set or if its first paired device
            /// has type video_in.
            /// </summary>
            private bool IsBlacklisted()
            {
                try
                {
                    if (device.IsBlaclisted)
                    {
                        return true;
                    }

                    if (device.PairedDevice == null)
                    {
                        return false;
                    }

                    // An empty PairedDevice list makes this index throw, and the catch turns that
                    // into false.
                    return device.PairedDevice[0].Type == VideoInType;
                }
                catch (Exception e)
                {
                    Logger.Error($"Cannot get property [isBlacklisted] set false as default: {e}");
                    return false;
                }
            }

            private string GetPairedId()
            {
                try
                {
                    if (device.PairedDevice == null)
                    {
                        return null;
                    }

                    // Only the first paired device's id is kept. An empty list ends in the catch
                    // and yields null.
                    return device.PairedDevice[0].Id;
                }
                catch (Exception e)
                {
                    Logger.Error($"Cannot get property [pairedId] set null as default: {e}");
                    return null;
                }
            }

            /// <summary>
            /// Priority bands: 10 for blacklisted, 20 for a built-in connection, 30 for any other
            /// single device and 40 for any other paired device. 0 means the calculation threw.
            /// </summary>
            private int GetPriority()
            {
                if (device.PairedDevice != null)
                {
                    return GetPriorityForPairedDevice();
                }

                return GetPriorityForSingleDevice();
            }

            private int GetPriorityForSingleDevice()
            {
                try
                {
                    if (IsBlacklisted())
                    {
                        return 10;
                    }

                    if (device.ConnectionType == BuilIn)
                    {
                        return 20;
                    }

                    return 30;
                }
                catch (Exception e)
                {
                    Logger.Error($"Cannot get property [priority] for single device set 0 as default: {e}");
                    return 0;
                }
            }

            private int GetPriorityForPairedDevice()
            {
                try
                {
                    if (IsBlacklisted())
                    {
                        return 10;
                    }

                    // Jack availability is tested before the built-in check, so a paired built-in
                    // device with a jack gets 40 instead of 20.
                    if (device.IsJackAvailable)
                    {
                        return 40;
                    }

                    if (device.ConnectionType == BuilIn)
                    {
                        return 20;
                    }

                    return 40;
                }
                catch (Exception e)
                {
                    Logger.Error($"Cannot get property [priority] for paired device set 0 as default: {e}");
                    return 0;
                }
            }
        }

        /// <summary>
        /// Returns true both when the version-2 file already exists and after a full conversion.
        /// Returns false only when reading, writing or deleting threw.
        /// </summary>
        public static bool Migrate(string storagePath)
        {
            Logger.Info("[Migration v1 -> v2 started.");
            var mediaDevices1FilePath = Path.Combine(storagePath, "reduxPersist{col}mediaDevices.data");
            var mediaDevicesPreferencesFilePath = Path.Combine(storagePath, "reduxPersist{col}mediaDevicesPreferences.data");

            // If the output file is present, the folder counts as already migrated, so repeated
            // calls don't reread or overwrite it.
            if (File.Exists(mediaDevices1FilePath))
            {
                Logger.Info("Migration is not required.");
                return true;
            }

            try
            {
                var mediaDevices2Json = new JObject
                {
                    ["version"] = 2,
                    ["vdoList"] = new JArray()
                };

                // A missing preferences file makes OpenText throw, which reaches the outer catch
                // and returns false.
                using (var file = File.OpenText(mediaDevicesPreferencesFilePath))
                using (var reader = new JsonTextReader(file))
                {
                    var serializer = new JsonSerializer();
                    var mediaDevicesPreferencesJson = (JObject) serializer.Deserialize(reader);
                    mediaDevices2Json["linkDeviceSetting"] = mediaDevicesPreferencesJson["linkDeviceSetting"];

                    var vdoList = mediaDevices2Json["vdoList"] as JArray;

                    // If mediaPreferredCollection is absent, the loop throws on null and the
                    // migration fails before anything is written.
                    foreach (var hwDevice in mediaDevicesPreferencesJson["mediaPreferredCollection"])
                    {
                        vdoList.Add(CreateVdo(hwDevice));
                    }
                }

                using (var file = File.CreateText(mediaDevices1FilePath))
                using (var writer = new JsonTextWriter(file))
                {
                    mediaDevices2Json.WriteTo(writer);
                }

                Logger.Info("Data transfer completed. Clean up..");
                // The preferences file is removed only after the new file has been written and
                // closed.
                File.Delete(mediaDevicesPreferencesFilePath);
                Logger.Info("Migration completed.");
                return true;
            }
            catch (Exception e)
            {
                Logger.Error($" Migration v1 -> v2 failed: {e}");
                return false;
            }
        }

        /// <summary>
        /// Wraps one device as d1 of an inactive, notifying entry with no d2. d1 is null when the
        /// device couldn't be parsed or converted.
        /// </summary>
        private static JObject CreateVdo(JToken hwDevice)
        {
            var mdo = new MediaDeviceObject(hwDevice);
            var vdo = new JObject
            {
                ["active"] = false,
                ["notify"] = true,
                ["d1"] = mdo.ToJObject(),
                ["d2"] = null
            };
            return vdo;
        }
    }
}
