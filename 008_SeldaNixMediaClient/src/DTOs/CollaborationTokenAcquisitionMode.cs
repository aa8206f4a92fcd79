using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Indicates whether a token acquisition request is to be an immediate request or a passive/waiting request.
    /// A passive/waiting request takes effect when an existing holder of a specific token releases it,
    /// or when an existing holder of a specific token that has been assigned by the bridge automatically, is
    /// revoked, and this effectively becomes the token holder.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum CollaborationTokenAcquisitionMode
    {
        /// <summary>
        /// Values are implicit (0, 1, 2), so reordering the members changes their numbers. On the
        /// wire these are camel-case names.
        /// </summary>
        None,
        Solicited,
        Unsolicited
    }
}
