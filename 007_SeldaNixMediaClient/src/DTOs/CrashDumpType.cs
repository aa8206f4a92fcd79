/*
 * Selects a crash dump kind, serialized by Newtonsoft.Json as camel-cased names; Default is zero.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    [JsonConverter(typeof(StringEnumConverter), true)]

    public enum CrashDumpType
    {
        Default,
        Mini,
        Full
    }
}
