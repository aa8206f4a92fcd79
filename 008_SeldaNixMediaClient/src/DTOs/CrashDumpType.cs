/*
 * Crash dump sizes that can be requested, serialized as camel-case names; Default is 0.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The CrashDumpType
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum CrashDumpType
    {
        Default = 0,
        Mini = 1,
        Full = 2
    }
}
