/*
 * Tags the type held by a variant value, serialized as camel-cased names; Null is explicitly zero
 * and the default.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace SeldaNix.MediaClient.DTOs
{
    [JsonConverter(typeof(StringEnumConverter), true)]

    public enum VariantObjectType
    {
        Null = 0,
        Boolean,
        Integer,
        String,
        Json,
    }
}
