/*
 * Installer kinds, written to JSON as camel-case names such as userMsi by StringEnumConverter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// AppInstallerType enum.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum AppInstallerType
    {
        Unknown,
        UserExe,
        UserMsi,
        MachineMsi,
    }
}
