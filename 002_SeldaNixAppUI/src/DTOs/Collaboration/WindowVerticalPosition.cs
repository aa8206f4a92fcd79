/*
 * Vertical window placement, written by Json.NET as camel-case strings such as "center" or
 * "bottom".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.AppUI.DTOs.Collaboration
{
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum WindowVerticalPosition
    {
        Center,
        Top,
        Bottom
    }
}
