/*
 * Defines how a content share token was granted, serialized by Newtonsoft.Json as camel-cased
 * names such as "solicited".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum ContentShareTokenGrantType
    {
        Unknown,      
        Solicited,
        UnSolicited,
    }

}
