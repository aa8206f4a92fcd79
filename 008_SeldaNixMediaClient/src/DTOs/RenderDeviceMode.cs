using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    // render device mode, specified when a window becomes activated
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum RenderDeviceMode
    {
        // "default" is an app built with the default value of the render device mode.
        // When it activates a window, it will choose the device mode as "software for 
        // a separate dedicated share window" and "hardware otherwise".
        Default = 0,

        // "hardware" for a web share
        Hardware = 1,

        // "software" for software rendering
        Software = 2,

        // "reference" for a dedicated share window
        Reference = 3,
    }
}
