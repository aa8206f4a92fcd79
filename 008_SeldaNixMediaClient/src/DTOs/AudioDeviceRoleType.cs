using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The roles that can be asserted.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum AudioDeviceRoleType
    {
        /// <summary>
        /// None means no role is set. The other members are serialized as camel-case strings.
        /// </summary>
        None = 0,
        Communication = 1,
        Console = 2,
        Multimedia = 3
    }
}
