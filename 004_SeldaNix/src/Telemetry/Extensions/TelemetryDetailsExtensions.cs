/*
 * Moves a TelemetryDetails id between the object and the registry through one private helper per
 * operation, each taking the root hive as an argument. Writes skip a null object or an empty id.
 * Reads overwrite the id with whatever the value holds. Deletes act on the subkey without using
 * the object.
 */
using SeldaNix.Telemetry.DTOs;
using Microsoft.Win32;

namespace SeldaNix.Telemetry.Extensions
{
    /// <summary>
    /// Stores the telemetry id as the value Id under SOFTWARE\SeldaNix\Telemetry, in HKLM or HKCU.
    /// </summary>
    public static class TelemetryDetailsExtensions
    {
        private const string RegistrySubKey = @"SOFTWARE\SeldaNix\Telemetry";
        private const string RegistryName = "Id";

        public static void WriteToHKLM(this TelemetryDetails telemetryDetails)
        {
            // Nothing is written for a null object or an empty id, so this method never clears an
            // existing registry value.
            if (telemetryDetails == null || string.IsNullOrEmpty(telemetryDetails.TelemetryId))
            {
                return;
            }

            WriteToRegistry(Registry.LocalMachine, RegistrySubKey, RegistryName, telemetryDetails.TelemetryId);
        }

        public static void WriteToHKCU(this TelemetryDetails telemetryDetails)
        {
            if (telemetryDetails == null || string.IsNullOrEmpty(telemetryDetails.TelemetryId))
            {
                return;
            }

            WriteToRegistry(Registry.CurrentUser, RegistrySubKey, RegistryName, telemetryDetails.TelemetryId);
        }

        public static void ReadFromHKLM(this TelemetryDetails telemetryDetails)
        {
            if (telemetryDetails == null)
            {
                return;
            }

            // Overwrites the id even when the subkey or value is missing, leaving it null.
            telemetryDetails.TelemetryId = ReadFromRegistry(Registry.LocalMachine, RegistrySubKey, RegistryName);
        }

        public static void ReadFromHKCU(this TelemetryDetails telemetryDetails)
        {
            if (telemetryDetails == null)
            {
                return;
            }

            telemetryDetails.TelemetryId = ReadFromRegistry(Registry.CurrentUser, RegistrySubKey, RegistryName);
        }

        /// <summary>
        /// Removes the whole Telemetry subkey, not just Id; a missing subkey is ignored.
        /// </summary>
        public static void DeleteFromHKLM(this TelemetryDetails telemetryDetails)
        {
            DeleteFromRegistry(Registry.LocalMachine, RegistrySubKey);
        }

        public static void DeleteFromHKCU(this TelemetryDetails telemetryDetails)
        {
            DeleteFromRegistry(Registry.CurrentUser, RegistrySubKey);
        }

        #region private.

        private static void WriteToRegistry(RegistryKey key, string subKey, string name, string id)
        {
            // CreateSubKey opens the key if it already exists, so repeated writes replace the
            // value in place.
            key?.CreateSubKey(subKey)?.SetValue(name, id);
        }

        private static string ReadFromRegistry(RegistryKey key, string subKey, string name)
        {
            // A value that is not a string, such as a DWORD, also reads as null through the as
            // cast.
            return key?.OpenSubKey(subKey)?.GetValue(name) as string;
        }

        private static void DeleteFromRegistry(RegistryKey key, string subKey)
        {
            key?.DeleteSubKeyTree(subKey, false);
        }

        #endregion
    }
}
