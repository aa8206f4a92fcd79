using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The MediaSessionAttributeValueType.
    /// Specifies whether the attribute is a plain attribute or JSON attribute.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), typeof(DefaultNamingStrategy))]
    public enum MediaSessionAttributeValueType
    {
        /// <summary>
        /// DefaultNamingStrategy keeps the names as written, so the wire values are "NONE",
        /// "ATTRIBUTE" and "JSON_ATTR" exactly.
        /// </summary>
        NONE = 0,
        ATTRIBUTE = 1,
        JSON_ATTR = 2
    }
}
