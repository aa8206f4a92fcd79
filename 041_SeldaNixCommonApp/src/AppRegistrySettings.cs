/*
 * Stores bool, int and string settings in the current user's registry. Each public overload
 * rejects a null name, then gets the settings key from GetSettingsKey inside a using block. Reads
 * check the stored value kind before converting. bool is stored as DWORD, int as QWORD and string
 * as REG_SZ, so a value can be read back only by the overload of the type that wrote it; any other
 * overload throws ArgumentException.
 */
using Microsoft.Win32;
using System;

namespace SeldaNix.Common.App
{
    /// <summary>
    /// Reads and writes typed values under HKCU\Software\Classes\seldador\settings. Getters return
    /// the default when the seldador key is missing, but setters throw ArgumentException. Each call
    /// opens and disposes its own key.
    /// </summary>
    public static class AppRegistrySettings
    {
        const string SeldadorKeyName   = @"Software\Classes\seldador";
        /// <summary>
        /// Subkey name under the seldador key; GetSettingsKey joins it to SeldadorKeyName with a
        /// backslash to open the full path.
        /// </summary>
        const string SettingsKeyName = "settings";

        /// <summary>
        /// Message for the ArgumentException that every setter throws when GetSettingsKey returns
        /// null.
        /// </summary>
        private static string GetKeyNotFoundMessage(string settingName)
        {
            return $"Can't save {settingName} to registry. seldador registry key doesn't exist";
        }

        /// <summary>
        /// Returns null when the seldador key is absent and never creates it. The settings subkey
        /// is created on demand, so even a read can create it. The caller disposes the returned
        /// key.
        /// </summary>
        private static RegistryKey GetSettingsKey()
        {
            // Used only to test that the parent exists and to act as the parent for CreateSubKey
            // below.
            var seldadorKey = Registry.CurrentUser.OpenSubKey(SeldadorKeyName, true);
            if(seldadorKey == null)
            {
                return null;
            }
            // Opened by its full path from HKCU rather than through seldadorKey, and writable so
            // the setters can use the same key.
            var settingsKey = Registry.CurrentUser.OpenSubKey(SeldadorKeyName + @"\" + SettingsKeyName, true);
            if(settingsKey == null)
            {
                // The first access creates the subkey with read-write access to its subtree, so
                // later calls find it at the previous step.
                settingsKey = seldadorKey.CreateSubKey(SettingsKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            return settingsKey;
        }

        public static bool Get(string settingName, bool defaultValue)
        {
            if (settingName == null)
            {
                throw new ArgumentNullException(nameof(settingName));
            }
            using (var registryKey = GetSettingsKey())
            {
                // The missing-value check comes first because GetValueKind throws IOException for
                // a value that doesn't exist.
                if (registryKey == null || registryKey.GetValue(settingName) == null)
                {
                    return defaultValue;
                }

                // A value of another kind stored under this name makes reading it as bool throw
                // rather than fall back to the default.
                if (registryKey.GetValueKind(settingName) != RegistryValueKind.DWord)
                {
                    throw new ArgumentException($"{settingName} isn't a DWORD type");
                }

                // GetValue returns the DWORD as an int, and Convert.ToBoolean maps 0 to false and
                // any other number to true, e.g. 2 reads back as true.
                return Convert.ToBoolean(registryKey.GetValue(settingName, defaultValue));
            }
        }

        public static void Set(string settingName, bool value)
        {
            if (settingName == null)
            {
                throw new ArgumentNullException(nameof(settingName));
            }
            using (var registryKey = GetSettingsKey())
            {
                if (registryKey == null)
                {
                    throw new ArgumentException(GetKeyNotFoundMessage(settingName));
                }
                // Stores true as 1 and false as 0 in a DWORD, the form the bool Get expects.
                registryKey.SetValue(settingName, Convert.ToInt16(value), RegistryValueKind.DWord);
            }
        }

        public static int Get(string settingName, int defaultValue)
        {
            if(settingName == null)
            {
                throw new ArgumentNullException(nameof(settingName));
            }
            using(var registryKey = GetSettingsKey())
            {
                if (registryKey == null || registryKey.GetValue(settingName) == null)
                {
                    return defaultValue;
                }

                // int settings use QWORD, not DWORD, so this overload can't read a value written
                // by the bool Set, and the bool Get can't read one written here.
                if (registryKey.GetValueKind(settingName) != RegistryValueKind.QWord)
                {
                    throw new ArgumentException($"{settingName} isn't a QWORD type");
                }

                // A QWORD comes back as a long, and Convert.ToInt32 throws OverflowException when
                // it lies outside the int range.
                return Convert.ToInt32(registryKey.GetValue(settingName, defaultValue));
            }
        }


        public static void Set(string settingName, int value)
        {
            if (settingName == null)
            {
                throw new ArgumentNullException(nameof(settingName));
            }
            using (var registryKey = GetSettingsKey())
            {
                if (registryKey == null)
                {
                    throw new ArgumentException(GetKeyNotFoundMessage(settingName));
                }
                registryKey.SetValue(settingName, Convert.ToInt32(value), RegistryValueKind.QWord);
            }
        }

        public static string Get(string settingName, string defaultValue)
        {
            if (settingName == null)
            {
                throw new ArgumentNullException(nameof(settingName));
            }
            using(var registryKey = GetSettingsKey())
            {
                if (registryKey == null || registryKey.GetValue(settingName) == null)
                {
                    return defaultValue;
                }

                if (registryKey.GetValueKind(settingName) != RegistryValueKind.String)
                {
                    throw new ArgumentException(settingName + " isn't a REG_SZ type");
                }

                return registryKey.GetValue(settingName, defaultValue).ToString();
            }
        }

        public static void Set(string settingName, string value)
        {
            if (settingName == null)
            {
                throw new ArgumentNullException(nameof(settingName));
            }
            using (var registryKey = GetSettingsKey())
            {
                if (registryKey == null)
                {
                    throw new ArgumentException(GetKeyNotFoundMessage(settingName));
                }
                // RegistryKey.SetValue throws ArgumentNullException for a null value, so null
                // can't be stored to mean absent.
                registryKey.SetValue(settingName, value, RegistryValueKind.String);
            }
        }
    }
}
