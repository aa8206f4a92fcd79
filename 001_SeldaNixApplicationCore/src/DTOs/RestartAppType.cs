/*
 * Restart modes; Normal is the declared default, and JSON uses camel-case names.
 */
using System.ComponentModel;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.ApplicationCore.DTOs
{
    [DefaultValue(Normal)]
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum RestartAppType
    {
        Normal,
        Custom
    }
}
