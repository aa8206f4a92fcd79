using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    // VariantObjectType describes the object type
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum VariantObjectType
    {
        // Null type
        Null = 0,

        // Boolean type
        Boolean = 1,

        // Integer type
        Integer = 2,

        // String type
        String = 3,

        // Json type
        Json = 4,
        // Color type (a color string)
        Color = 5
    }
}
