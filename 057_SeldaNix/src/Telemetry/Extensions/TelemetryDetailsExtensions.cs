namespace SeldaNix.Telemetry.Extensions
{
  using DTOs;
  using Microsoft.Win32;

  /// <summary>
  /// Extension methods for <see cref="TelemetryDetails"/>
  /// </summary>
  public static class TelemetryDetailsExtensions
  {
    /// <summary>
    /// SubKey to use during registry operations
    /// </summary>
    private const string RegistrySubKey = @"SOFTWARE\SeldaNix\Telemetry";

    /// <summary>
    /// Name to use for reading/writing our id from the registry
    /// </summary>
    private const string RegistryName = "Id";

    /// <summary>
    /// Write the <see cref="TelemetryDetails"/> to Local Machine hive of registry
    /// </summary>
    /// <param name="telemetryDetails"><see cref="TelemetryDetails"/></param>
    public static void WriteToHKLM(this TelemetryDetails telemetryDetails)
    {
      // A null or empty id is never written, so a stored id is not replaced by an empty one.
      if (telemetryDetails == null || string.IsNullOrEmpty(telemetryDetails.TelemetryId))
      {
        return;
      }

      WriteToRegistry(
        key: Registry.LocalMachine,
        subKey: RegistrySubKey,
        name: RegistryName,
        id: telemetryDetails.TelemetryId);
    }

    /// <summary>
    /// Write the <see cref="TelemetryDetails"/> to Current User hive of registry
    /// </summary>
    /// <param name="telemetryDetails"><see cref="TelemetryDetails"/></param>
    public static void WriteToHKCU(this TelemetryDetails telemetryDetails)
    {
      if (telemetryDetails == null || string.IsNullOrEmpty(telemetryDetails.TelemetryId))
      {
        return;
      }

      WriteToRegistry(
        key: Registry.CurrentUser,
        subKey: RegistrySubKey,
        name: RegistryName,
        id: telemetryDetails.TelemetryId);
    }

    /// <summary>
    /// Read <see cref="TelemetryDetails"/> from the Local Machine hive of registry
    /// </summary>
    /// <param name="telemetryDetails"><see cref="TelemetryDetails"/></param>
    public static void ReadFromHKLM(this TelemetryDetails telemetryDetails)
    {
      if (telemetryDetails == null)
      {
        return;
      }

      telemetryDetails.TelemetryId = ReadFromRegistry(
        key: Registry.LocalMachine,
        subKey: RegistrySubKey,
        name: RegistryName);
    }

    /// <summary>
    /// Read <see cref="TelemetryDetails"/> from the Current User hive of registry
    /// </summary>
    /// <param name="telemetryDetails"><see cref="TelemetryDetails"/></param>
    public static void ReadFromHKCU(this TelemetryDetails telemetryDetails)
    {
      if (telemetryDetails == null)
      {
        return;
      }

      telemetryDetails.TelemetryId = ReadFromRegistry(
        key: Registry.CurrentUser,
        subKey: RegistrySubKey,
        name: RegistryName);
    }

    /// <summary>
    /// Delete <see cref="TelemetryDetails"/> from the Local Machine hive of registry
    /// </summary>
    /// <param name="telemetryDetails"><see cref="TelemetryDetails"/></param>
    public static void DeleteFromHKLM(this TelemetryDetails telemetryDetails)
    {
      // The instance is not read, so this works even when it is null.
      DeleteFromRegistry(
        key: Registry.LocalMachine,
        subKey: RegistrySubKey);
    }

    /// <summary>
    /// Delete <see cref="TelemetryDetails"/> from the Current User hive of registry
    /// </summary>
    /// <param name="telemetryDetails"><see cref="TelemetryDetails"/></param>
    public static void DeleteFromHKCU(this TelemetryDetails telemetryDetails)
    {
      DeleteFromRegistry(
        key: Registry.CurrentUser,
        subKey: RegistrySubKey);
    }

    /// <summary>
    /// Method to write the <see cref="TelemetryDetails"/> to registry
    /// </summary>
    /// <param name="key">Registry key to use</param>
    /// <param name="subKey">SubKey to use</param>
    /// <param name="name">Name to use</param>
    /// <param name="id">Telemetry id</param>
    private static void WriteToRegistry(RegistryKey key, string subKey, string name, string id)
    {
      // CreateSubKey opens the subkey, or creates it if absent. Access or IO errors propagate to
      // the caller. Writing under Local Machine generally needs elevated rights.
      key?.CreateSubKey(subKey)?.SetValue(name, id);
    }

    /// <summary>
    /// Method to read the <see cref="TelemetryDetails"/> from registry
    /// </summary>
    /// <param name="key">Registry key to use</param>
    /// <param name="subKey">SubKey to use</param>
    /// <param name="name">Name to use</param>
    private static string ReadFromRegistry(RegistryKey key, string subKey, string name)
    {
      // Returns null when the subkey or value is missing or the value is not a string. The Read
      // methods then overwrite TelemetryId with that null.
      return key?.OpenSubKey(subKey)?.GetValue(name) as string;
    }

    /// <summary>
    /// Method to delete the <see cref="TelemetryDetails"/> from registry
    /// </summary>
    /// <param name="key">Registry key to use</param>
    /// <param name="subKey">SubKey to use</param>
    private static void DeleteFromRegistry(RegistryKey key, string subKey)
    {
      // Passing false makes a missing subkey a no-op. Otherwise the whole Telemetry subkey and
      // everything beneath it is removed.
      key?.DeleteSubKeyTree(subKey, false);
    }
  }
}
