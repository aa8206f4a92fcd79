/*
 * Content share commands sent as camel-case JSON strings; None is the zero default.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.AppUI.DTOs.TeleHealth
{
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum ContentShareCommandType
    {
        None,
        Start,
        Stop,
        Pause
    }
}
