using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Serialized by name with camel casing, so renaming a member changes the JSON text and breaks
    /// peers that still send the old name.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum RenderCreateMode
    {
        /// <summary>
        /// Current design of Browser.
        /// </summary>
        Default = 0,

        /// <summary>
        /// The legacy CefRenderObject.
        /// </summary>
        Legacy = 1,

        /// <summary>
        /// The extended CefRenderObject, under EnableExtendedOverlay feature flag.
        /// </summary>
        Extended = 2,
    }
}
