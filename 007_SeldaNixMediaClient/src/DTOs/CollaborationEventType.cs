/*
 * Lists mouse and key input event kinds, which Newtonsoft.Json writes as camel-case names, so
 * MouseDoubleClick becomes "mouseDoubleClick".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum CollaborationEventType
    {
        MouseDown,
        MouseUp,
        MouseDoubleClick,
        MouseMove,
        MouseDragged,
        KeyDown,
        KeyUp,
        MouseScroll,
    }

}
