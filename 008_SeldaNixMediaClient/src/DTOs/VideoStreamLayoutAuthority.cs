using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Serialized by name, but numbering still follows declaration order.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum VideoStreamLayoutAuthority
    {
        //Fields are set automatically to numbers starting from zero. Never remove members from
        //enums, as the underlying integers won't change, messing everything up.
        Server,
        /// <summary>
        /// Server is zero, so an unset value defaults to server authority.
        /// </summary>
        Client
    }
}
